/*
 * Turns keyboard, mouse and InControl gamepad input into per-frame flags and calls on one
 * HarryController. Start loads the six bound keys for the controller's player number from
 * GameManager.customCtrls. Each Update then picks an InputDevice and runs the move, shoot,
 * powerup, punish and dash handlers in that order. Each handler first checks a can... gate built
 * from the controller's state, the level mode and the UI state machine. It then sets or clears the
 * public flags fireIsDown, leftKeyIsDown, rightKeyIsDown, dashKeyIsDown and powerupIsPressed. A
 * device whose name matches siriRemoteName is read through the Vertical axis and Action1/Action3
 * instead of the D-pad, the stick and the other buttons.
 */
using UnityEngine;
using InControl;



public class InputManagerANS : MonoBehaviour
{

//	****************SETUP VARIABLES**********************


	public string _________SETUP__________ = "-----------------------------------";

	public tk2dUIItem fireButton;
	public tk2dUIItem moveLeftButton;
	public tk2dUIItem moveRightButton;
	public Camera uiCamera;
	/// <summary>
	/// Reset to 0 in Start. In single-player it is refreshed only while the active device is the
	/// remote, and its size decides whether the remote's Action1 dashes (at or above mfiDeadZone)
	/// or triggers the powerup (below it).
	/// </summary>
	public float currentDirection;

	/// <summary>
	/// Pressed-state flags written by the handlers below. callLeftIsDown and callRightIsDown each
	/// clear the opposite flag, so left and right are never both true.
	/// </summary>
	public bool fireIsDown;
	public bool leftKeyIsDown;
	public bool rightKeyIsDown;
	public bool dashKeyIsDown;

	private bool movingLeft;
	private bool movingRight;
	private bool noMovement;

//	****************KEYS VARIABLES**********************
	public KeyCode left;
	/// <summary>
	/// Together with left, these are filled by getKeysFromSettingsManager from customCtrls slots 0
	/// to 5 in the order left, right, fire, powerup, punish, dash.
	/// </summary>
	public KeyCode right;
	public KeyCode fire;
	public KeyCode powerup;
	public KeyCode punish;
	public KeyCode dash;

	/// <summary>
	/// Start reads playerNumber from this controller and every handler calls into it, so it must be
	/// assigned before Start runs.
	/// </summary>
	public HarryController harryCtrlScript;

	/// <summary>
	/// Chosen again each frame in Update. In two-player mode it keeps its previous value, or stays
	/// null, while too few devices are connected.
	/// </summary>
	[HideInInspector]
	public InputDevice inputDevice;

	public string ________SETTINGS________ = "-----------------------------------";

	public int moveSensitivity = 20;
	/// <summary>
	/// Minimum absolute left-stick x for a stick direction to count, and the level below which a
	/// resting stick releases movement. For example, x = -0.05 with the default 0.1 does not move
	/// left and lets the release check run.
	/// </summary>
	public float deadZoneValue = 0.1f;
	/// <summary>
	/// Threshold on the remote's Vertical axis. |axis| ≥ 0.85 moves right when positive and left
	/// when negative, and makes Action1 dash. Below it, Action1 triggers the powerup and movement
	/// is released.
	/// </summary>
	public float mfiDeadZone = 0.85f;

	public bool leftOrRightReleased;
	/// <summary>
	/// Set only when both bound movement keys are held; any single-direction or release call clears
	/// it.
	/// </summary>
	public bool leftAndRightPressed;
	public bool powerupIsPressed;
	/// <summary>
	/// Read by canShoot. State_Level_init sets it back to true for every controller at level start.
	/// </summary>
	public bool canFire = true;

	private float chargeAmount;

	public float movementThreshold = 10.0f; // Threshold to recognise if the finger is going up/down/ or left/right

	/// <summary>
	/// The main camera serves as uiCamera for the raycasts in getButtonHit. If no camera is tagged
	/// main, uiCamera is null and every hit test returns false.
	/// </summary>
	void Awake(){
		uiCamera = Camera.main;

	}

	// Use this for initialization
	void Start ()
	{
		// Bindings are loaded here so they exist before the first Update. A playerNumber other
		// than 0, 1 or 2 leaves the key fields as they were.
		getKeysFromSettingsManager ();
		currentDirection = 0f;
	}
	
	/// <summary>
	/// Picks the column of customCtrls by playerNumber: 0 reads key, 1 reads KeyPlayerOne, 2 reads
	/// keyPlayerTwo. customCtrls needs at least six entries. Because the method is public, it can
	/// be called again to reload the bindings.
	/// </summary>
	public void getKeysFromSettingsManager ()
	{
		if (harryCtrlScript.playerNumber == 0) {	
			left = GameManager.Instance.customCtrls [0].key;
			right = GameManager.Instance.customCtrls [1].key;
			fire = GameManager.Instance.customCtrls [2].key;
			powerup = GameManager.Instance.customCtrls [3].key;
			punish = GameManager.Instance.customCtrls [4].key;
			dash = GameManager.Instance.customCtrls [5].key;
		}

		if (harryCtrlScript.playerNumber == 1) {
			left = GameManager.Instance.customCtrls [0].KeyPlayerOne;
			right = GameManager.Instance.customCtrls [1].KeyPlayerOne;
			fire = GameManager.Instance.customCtrls [2].KeyPlayerOne;
			powerup = GameManager.Instance.customCtrls [3].KeyPlayerOne;
			punish = GameManager.Instance.customCtrls [4].KeyPlayerOne;
			dash = GameManager.Instance.customCtrls [5].KeyPlayerOne;
		}

		if (harryCtrlScript.playerNumber == 2) {
			left = GameManager.Instance.customCtrls [0].keyPlayerTwo;
			right = GameManager.Instance.customCtrls [1].keyPlayerTwo;
			fire = GameManager.Instance.customCtrls [2].keyPlayerTwo;
			powerup = GameManager.Instance.customCtrls [3].keyPlayerTwo;
			punish = GameManager.Instance.customCtrls [4].keyPlayerTwo;
			dash = GameManager.Instance.customCtrls [5].keyPlayerTwo;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Nothing runs without a LevelManager, because the handlers and gates call into it.
		if (LevelManager.Instance != null) {
			// Input is read only on the listed editor, desktop, mobile and tvOS platforms. On any
			// other platform every flag keeps its last value.
			if (Application.platform == RuntimePlatform.WindowsEditor ||
			   Application.platform == RuntimePlatform.WindowsPlayer ||
			   Application.platform == RuntimePlatform.OSXEditor ||
			   Application.platform == RuntimePlatform.OSXPlayer ||
			   Application.platform == RuntimePlatform.LinuxPlayer ||
			   Application.platform == RuntimePlatform.IPhonePlayer ||
			   Application.platform == RuntimePlatform.Android ||
			    Application.platform == RuntimePlatform.tvOS) {
				// Single-player follows whichever device InControl reports as active.
				// currentDirection is updated only for the remote, so with other devices it keeps
				// its last value.
				if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
					inputDevice = InputManager.ActiveDevice;
					if (inputDevice != null){	
						if (inputDevice.Name == NoodleControlsManager.siriRemoteName){
							currentDirection = Input.GetAxis ("Vertical");
						}
					}
				} else {
					// Player 1 takes the first connected device and player 2 the second. Player 0
					// gets no device in this branch.
					if (harryCtrlScript.playerNumber == 1 && InputManager.Devices.Count >= 1) {
						inputDevice = InputManager.Devices [0];	
					}
					
					if (harryCtrlScript.playerNumber == 2 && InputManager.Devices.Count >= 2) {
						inputDevice = InputManager.Devices [1];	
					}
				}
					
				// Shooting runs before dashing, so canDash sees the fireIsDown value set this
				// frame; holding fire therefore blocks a dash.
				moveWithButtons ();
				shootWithButtons ();
				callPowerUpWithButtons ();
				callPunishWithButtons ();
				callDashWithButtons ();
			}
		}	
	}
	
	/// <summary>
	/// Sets dashKeyIsDown and calls callDashState on any frame where the gate passes and a dash
	/// input is down. The gamepad checks use IsPressed, so a held button repeats the call on each
	/// such frame. Release edges clear the flag whether or not the gate is open.
	/// </summary>
	private void callDashWithButtons ()
	{
		if (canDash ()) {
			if (Input.GetKeyDown (dash)) {
				dashKeyIsDown = true;
				harryCtrlScript.callDashState ();
			}
			if (inputDevice != null) {
				if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
					// On the remote, a dash needs Action1 while the axis is past mfiDeadZone. For
					// example, axis 0.9 with Action1 dashes, while 0.5 with Action1 goes to the
					// powerup instead.
					if (Mathf.Abs(currentDirection) >= mfiDeadZone && inputDevice.Action1.IsPressed){
						dashKeyIsDown = true;
						harryCtrlScript.callDashState ();
					}
				}else{
				// Other devices dash on Action2, the right trigger or the right bumper. A right
				// bumper press can also trigger a punish in callPunishWithButtons.
				if (inputDevice.Action2.IsPressed || inputDevice.RightTrigger.IsPressed || inputDevice.RightBumper.IsPressed) {
					dashKeyIsDown = true;
					harryCtrlScript.callDashState ();
				}
				}
			}
		}

		// The release checks sit outside canDash, so a release seen while dashing is blocked still
		// resets the flag.
		if (Input.GetKeyUp (dash)) {
			dashKeyIsDown = false;
		}

		if (inputDevice != null) {
			if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
				if (inputDevice.Action1.WasReleased){
					dashKeyIsDown = false;
				}
			}else{
			if (inputDevice.Action2.WasReleased || inputDevice.RightTrigger.WasReleased || inputDevice.RightBumper.WasReleased) {
				dashKeyIsDown = false;
			}
				
			}
		}


	}

	/// <summary>
	/// The keyboard punish key works only in two-player mode. The gamepad bumpers instead need a
	/// current punish power other than none. Both paths are skipped once the controller is game
	/// over.
	/// </summary>
	private void callPunishWithButtons ()
	{
		if (!harryCtrlScript.harryIsGameOver) {
			if (Input.GetKeyDown (punish) && GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
				harryCtrlScript.callPunishState ();
			}

			if (inputDevice != null) {
				if (inputDevice.LeftBumper.WasPressed || inputDevice.RightBumper.WasPressed) {
					if (harryCtrlScript.currentPunishPower != GameManager.punishPower.none) {
						harryCtrlScript.callPunishState ();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// While canReleasePowerup holds, powerupIsPressed follows the held state of the key or button.
	/// UIManager.callPowerup runs on the press edge of the keyboard key and of gamepad Action3.
	/// </summary>
	private void callPowerUpWithButtons ()
	{
		if (canReleasePowerup ()) {
			if (Input.GetKeyUp (powerup)) {
				powerupIsPressed = false;
			}

			if (Input.GetKey (powerup)) {
				powerupIsPressed = true;
			}

			if (Input.GetKeyDown (powerup) && !harryCtrlScript.harryIsGameOver) {
				UIManager.Instance.callPowerup (harryCtrlScript);
				powerupIsPressed = true;
			}
			if (inputDevice != null) {
				if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
					// On the remote, Action1 with the axis inside mfiDeadZone uses IsPressed, so
					// callPowerup is requested on every frame the button is held.
					if (Mathf.Abs(currentDirection) < mfiDeadZone && inputDevice.Action1.IsPressed) {
						powerupIsPressed = true;
						if (!harryCtrlScript.harryIsGameOver) {
							// Both mode checks make the same call; a player mode that is neither
							// of them skips it.
							if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
								UIManager.Instance.callPowerup (harryCtrlScript);
							}

							if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
								UIManager.Instance.callPowerup (harryCtrlScript);
							}
						}
					} else if (inputDevice.Action1.WasReleased && powerupIsPressed) {
						powerupIsPressed = false;
					}
				}else{

					if (inputDevice.Action3.IsPressed) {
						powerupIsPressed = true;
					}

					if (inputDevice.Action3.WasReleased) {
						powerupIsPressed = false;
					}

					// Press edge of Action3, so the powerup is requested once per press in either
					// player mode.
					if (inputDevice.Action3.WasPressed && !harryCtrlScript.harryIsGameOver) {
						if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
							UIManager.Instance.callPowerup (harryCtrlScript);
						}

						powerupIsPressed = true;

						if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
							UIManager.Instance.callPowerup (harryCtrlScript);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only on a positive combo in two-player mode: it raises the other controller's elevator
	/// and resets this controller's combo counter.
	/// </summary>
	private void callElevatorRaise ()
	{
		if (harryCtrlScript.currentCombo > 0 && GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			harryCtrlScript.raiseElevatorOfOtherHarry ();
			LevelManager.Instance.resetComboCounter (harryCtrlScript, true);
		}
	}

	/// <summary>
	/// Every source that is down this frame calls callLeftIsDown or callRightIsDown. Each call
	/// clears the opposite flag, so the last call wins. Gamepad input is read last, so it overrides
	/// mouse and keyboard in the same frame, and right overrides left within the gamepad.
	/// </summary>
	private void moveWithButtons ()
	{
		if (canMove ()) {
			// While the mouse button is held, the cursor position is hit-tested against colliders
			// tagged moveLeftButton and moveRightButton.
			if (Input.GetMouseButton (0)) {
				bool isLeftButtonPressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "moveLeftButton");
				bool isRightButtonPressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "moveRightButton");
				
				if (isLeftButtonPressed) {
					callLeftIsDown ();
				}
				
				if (isRightButtonPressed) {
					callRightIsDown ();
				}
				
			}
			if (Input.GetMouseButtonUp (0) ) {
				callLeftOrRightReleased ();
			}
			
			// A movement key counts only when held alone. Holding both keys moves neither way and
			// sets leftAndRightPressed further down.
			if (Input.GetKey (left) && !Input.GetKey (right)) {
				callLeftIsDown ();
			}
			
			if (Input.GetKey (right) && !Input.GetKey (left)) {
				callRightIsDown ();
			}

			if (inputDevice != null) {
				if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
					if (Input.GetAxis("Vertical") >= mfiDeadZone){
						callRightIsDown ();    
					}else if (Input.GetAxis("Vertical") <= -mfiDeadZone){
						callLeftIsDown ();     
					}
				}else{
					if (inputDevice.DPad.Left.IsPressed) {
						callLeftIsDown (); 
					}
					
					if (inputDevice.LeftStick.Left.IsPressed) {
						// A stick direction counts only when its x value also reaches
						// deadZoneValue.
						if (Mathf.Abs (inputDevice.LeftStick.Value.x) >= deadZoneValue) {
							callLeftIsDown (); 
						}
					}
					
					if (inputDevice.DPad.Right.IsPressed) {
						callRightIsDown (); 
					}
					
					if (inputDevice.LeftStick.Right.IsPressed) {
						if (Mathf.Abs (inputDevice.LeftStick.Value.x) >= deadZoneValue) {
							callRightIsDown (); 
						}
					}
				}
			}

			if (Input.GetKey (left) && Input.GetKey (right)) {
				leftAndRightPressed = true;
			}
		}

		// Release runs only while a direction flag is set and the controller is not charging,
		// dead, hit or animated. In those states the flags stay as they are.
		if (canReleaseLeftAndRight ()) {
			if (Input.GetKeyUp (left) || Input.GetKeyUp (right)) {
				callLeftOrRightReleased ();
			}
			if (inputDevice != null) {
				if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
					// For the remote, any frame with the axis inside mfiDeadZone releases
					// movement, for example 0.3 after 0.9.
					if (Mathf.Abs (Input.GetAxis("Vertical")) < mfiDeadZone) {
						callLeftOrRightReleased ();
					}
				}else{
					if (inputDevice.DPad.Right.WasReleased || inputDevice.DPad.Left.WasReleased) {
						callLeftOrRightReleased ();
					}
					
					// A resting stick releases only when no D-pad direction, bound key or mouse
					// button is held, so it cannot cancel movement coming from those inputs.
					if (!inputDevice.DPad.IsPressed && !Input.GetKey (left) && !Input.GetKey (right) && !Input.GetMouseButton (0)) {
						if (Mathf.Abs (inputDevice.LeftStick.Value.x) < deadZoneValue) {	
							callLeftOrRightReleased ();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fire is level-based: callFireTriggerIsDown runs on every frame an input is held. Key and
	/// button release edges are checked outside the canShoot gate. A mouse held off the fire
	/// collider clears fire, but a held key or gamepad button read later in the same frame sets it
	/// again.
	/// </summary>
	private void shootWithButtons ()
	{
		if (canShoot ()) {
			if (Input.GetMouseButton (0)) {
				bool isButtonFirePressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "fireButton");
				
				if (isButtonFirePressed) {
					callFireTriggerIsDown ();
				} else {
					callFireTriggerIsUp ();
				}
			}
			if (Input.GetMouseButtonUp (0)) {
				callFireTriggerIsUp ();
			}
			if (Input.GetKey (fire)) {
				callFireTriggerIsDown ();
			}
			if (inputDevice != null) {
				// The remote fires with Action3, because its Action1 is used for dash and powerup.
				// Other devices fire with Action1.
				if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
					if (inputDevice.Action3.IsPressed) {
						callFireTriggerIsDown ();
					}
				}else{
					if (inputDevice.Action1.IsPressed) {
						callFireTriggerIsDown ();
					}	
				}
			}
		}
		
		if (Input.GetKeyUp (fire)) {
			callFireTriggerIsUp ();
		}

		if (inputDevice != null) {
			if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
				if (inputDevice.Action3.WasReleased) {
					callFireTriggerIsUp ();
				}
			}else{
				if (inputDevice.Action1.WasReleased) {
					callFireTriggerIsUp ();
				}
			}
		}
	}

	private void moveWithTouch ()
	{
	}
	
	/// <summary>
	/// Scans the touches and stops at the first one that hits a fireButton collider. No touches, a
	/// closed gate, or no hit all clear fire.
	/// </summary>
	private void shootWithTouch ()
	{
		
		if (Input.touchCount > 0 && canShoot ()) {
			bool isButtonFirePressed = false;
			for (int i = 0; i < Input.touchCount; i++) {
				isButtonFirePressed = getButtonHit (Input.GetTouch (i).position, "fireButton");
				if (isButtonFirePressed)
					break;
			}

			if (isButtonFirePressed) {
				callFireTriggerIsDown ();
			} else {
				callFireTriggerIsUp ();
			}
		} else {
			callFireTriggerIsUp ();
		}
	}
	
	/// <summary>
	/// Each direction call is ignored while paused or animated, so the flags and the LevelManager
	/// visibility toggles keep their last values then.
	/// </summary>
	private void callLeftIsDown ()
	{
		if (!SettingsManager.Instance.pauseIsOn && !harryCtrlScript.harryIsAnimated) {
			LevelManager.Instance.setLeftDownVisibility (true);
			LevelManager.Instance.setRightDownVisibility (false);
			leftAndRightPressed = false;
			leftKeyIsDown = true;
			rightKeyIsDown = false;
		}
	}

	private void callRightIsDown ()
	{
		if (!SettingsManager.Instance.pauseIsOn && !harryCtrlScript.harryIsAnimated) {
			LevelManager.Instance.setRightDownVisibility (true);
			LevelManager.Instance.setLeftDownVisibility (false);
			leftAndRightPressed = false;
			rightKeyIsDown = true;
			leftKeyIsDown = false;
		}
	}
	
	public void callLeftOrRightReleased ()
	{
		if (!SettingsManager.Instance.pauseIsOn && !harryCtrlScript.harryIsAnimated) {
			LevelManager.Instance.setRightDownVisibility (false);
			LevelManager.Instance.setLeftDownVisibility (false);
			leftAndRightPressed = false;
			leftKeyIsDown = false;
			rightKeyIsDown = false;
		}
	}
	
	/// <summary>
	/// Outside the tutorial level, a fire press also sets SteamStats.hasPressedFireButton.
	/// </summary>
	private void callFireTriggerIsDown ()
	{
		if (!SettingsManager.Instance.pauseIsOn && !harryCtrlScript.harryIsAnimated) {
			fireIsDown = true;
			if (LevelManager.Instance != null) {
				if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {
					SteamStats.Instance.hasPressedFireButton = true;	
				}
			}
		}
	}

	public void callFireTriggerIsUp ()
	{
		if (!SettingsManager.Instance.pauseIsOn && !harryCtrlScript.harryIsAnimated) {
			fireIsDown = false;
		}
	}
	
	/// <summary>
	/// Casts a ray of up to 1000 units from uiCamera through the screen point. It returns true only
	/// when the closest collider hit carries the given tag, so a nearer collider with another tag
	/// hides the button.
	/// </summary>
	private bool getButtonHit (Vector2 inputPosition, string tagNameToCheck)
	{
		bool returnBool = false;
		
		if (uiCamera != null) {	
			var ray = uiCamera.ScreenPointToRay (inputPosition);
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, 1000)) {
				if (hit.collider.tag == tagNameToCheck) {
					returnBool = true;
				}
			}
		}
		
		return returnBool;
	}

	/// <summary>
	/// Starts from true and lets each blocking condition clear it, so the order of the checks does
	/// not change the result. A dash is blocked by held fire, cooldown, the tutorial before its
	/// dash prompt is pressed, the start-level, dialogue, win and pause GUI states, an active dash,
	/// game over, listening to music, idle with gun down in the tutorial, and the endless pause
	/// screen.
	/// </summary>
	bool canDash ()
	{
		bool shouldDash = true;
		if (fireIsDown) {
			shouldDash = false;
		}

		if (harryCtrlScript.dashIsCoolingDown) {
			shouldDash = false;
		}

		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel && !StartLevelStateManager.Instance.dashWasPressed) {
			shouldDash = false;			
		}
		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingStartLevel)) {
			shouldDash = false;
		}
		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingDialogue)) {
			shouldDash = false;
		}
		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingWinEndScreen)) {
			shouldDash = false;
		}
		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingPausedScreen)) {
			shouldDash = false;
		}
		// The checks on the controller, including game over, are skipped while its state machine
		// has no current state.
		if (harryCtrlScript.fsmManager.currentState != null) {
			if (harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isDashing)) {
				shouldDash = false;
			}
			if (harryCtrlScript.harryIsGameOver) {
				shouldDash = false;
			}
			if (harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isListeningToMusic)) {
				shouldDash = false;
			}
			if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel && harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isIdleWithGunDown)) {
				shouldDash = false;
			}
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless && UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
			shouldDash = false;			
		}

		return shouldDash;
	}

	/// <summary>
	/// Arcade mode needs State_GUI_updateGUI and endless mode needs State_GUI_endless_updateGUI.
	/// Any other game mode passes.
	/// </summary>
	bool canReleasePowerup ()
	{
		bool shouldReleasePowerup = true;
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade && UIManager.Instance.fsmManager.currentState.GetType () != typeof(State_GUI_updateGUI)) {
			shouldReleasePowerup = false;
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless && UIManager.Instance.fsmManager.currentState.GetType () != typeof(State_GUI_endless_updateGUI)) {
			shouldReleasePowerup = false;
		}
		return shouldReleasePowerup;
	}

	/// <summary>
	/// Needs a direction flag to be set, and a controller that is not charging, dead, hit or
	/// animated.
	/// </summary>
	bool canReleaseLeftAndRight ()
	{
		bool shouldReleaseLeftAndRight = true;
		if (!leftKeyIsDown && !rightKeyIsDown) {
			shouldReleaseLeftAndRight = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			shouldReleaseLeftAndRight = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			shouldReleaseLeftAndRight = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft || harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			shouldReleaseLeftAndRight = false;
		}
		
		if (harryCtrlScript.harryIsAnimated) {
			shouldReleaseLeftAndRight = false;
		}

		return shouldReleaseLeftAndRight;
	}

	/// <summary>
	/// True only for an idle controller that is not animated.
	/// </summary>
	bool canChargeFire ()
	{
		bool shouldChargeFire = true;
		if (harryCtrlScript.currentHarryState != HarryController.harryStates.harryIsIdle) {
			shouldChargeFire = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			shouldChargeFire = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft || harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			shouldChargeFire = false;
		}

		if (harryCtrlScript.harryIsAnimated) {
			shouldChargeFire = false;
		}

		return shouldChargeFire;
	}

	/// <summary>
	/// Blocks movement while the tutorial's dash text is showing and dash has not yet been pressed.
	/// It also blocks while the controller is charging, falling, hit, dead or animated, and on the
	/// endless pause screen.
	/// </summary>
	bool canMove ()
	{
		bool shouldMove = true;
		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel && StartLevelStateManager.Instance.dashTutorialText.activeInHierarchy && !StartLevelStateManager.Instance.dashWasPressed) {
			shouldMove = false;			
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			shouldMove = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsFalling) {
			shouldMove = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft || harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			shouldMove = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			shouldMove = false;
		}
		if (harryCtrlScript.harryIsAnimated) {
			shouldMove = false;
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless && UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
			shouldMove = false;			
		}
		
		return shouldMove;
	}

	/// <summary>
	/// Besides the controller states, shooting is also closed by a visible mission box, by pause,
	/// by canFire being false and by the endless pause screen.
	/// </summary>
	bool canShoot ()
	{
		bool shouldShoot = true;
		if (UIManager.Instance.missionBoxIsVisible) {
			shouldShoot = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsAgainstWall) {
			shouldShoot = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			shouldShoot = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft || harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			shouldShoot = false;
		}
		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			shouldShoot = false;
		}
		if (harryCtrlScript.harryIsAnimated) {
			shouldShoot = false;
		}
		if (SettingsManager.Instance.pauseIsOn) {
			shouldShoot = false;
		}
		if (!canFire) {
			shouldShoot = false;
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless && UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
			shouldShoot = false;			
		}

		return shouldShoot;
	}

	/// <summary>
	/// True only while the controller is charging fire and is not animated.
	/// </summary>
	bool canShootChargedShot ()
	{
		bool shouldShootChargedShot = true;
		if (harryCtrlScript.currentHarryState != HarryController.harryStates.harryIsChargingFire) {
			shouldShootChargedShot = false;
		}
		if (harryCtrlScript.harryIsAnimated) {
			shouldShootChargedShot = false;
		}
		return shouldShootChargedShot;
	}
}
