/*
 * Drives menu navigation from the keyboard and InControl devices for one player or for two
 * players, moving a highlighted UIControllerSelector between UI elements and firing its events.
 * Each frame Update sends every player's keys and device through handleInputSinglePlayer. Each
 * move first follows the current selector's explicit neighbour link. If there is no link,
 * selectNext searches the player's container for visible on-screen candidates in that direction,
 * and selectClosestItem hands the nearest one to setSelectorTo. setSelectorTo deactivates the old
 * selector and activates the new one. saveOldSelectors and switchToOldSelectors snapshot and
 * restore player 1's selection state around a temporary menu.
 */
using UnityEngine; 
using System.Collections.Generic; 
using System.Linq; 
using System; 
using InControl; 

public class UIControllerManager : MonoBehaviour{
 
	 //----SINGLETON----//
	public static UIControllerManager Instance{ get; private set;}
	
	/// <summary>
	/// Direction passed to selectNext: top means larger world y and bottom means smaller world y.
	/// </summary>
	public enum selectionDirs
	{
		left,
		right,
		top,
		bottom
	};
	
	//----VARIABLES----//
	public float maxOffset = 200; 
	
	/// <summary>
	/// Copied into each selector's SpriteColorFader when it activates, unless that selector sets
	/// takeLocalHighlightSpeedSettings.
	/// </summary>
	public float unlockFlashSpeed = 0.1f; 
	/// <summary>
	/// A stick axis value must exceed this before it moves the selection, so at 0.5 the stick has
	/// to pass half deflection.
	/// </summary>
	public float stickSensitivity = 0.5f; 
	
	public float showButtonFlashSpeed = 0.5f; 
	
	public int currentTabIndex; 
	public int currentIndex; 
	/// <summary>
	/// Shortcut selectors that fire directly on the B, X and Y buttons and the triggers or bumpers
	/// for player 1. The fields ending in 2 do the same for player 2. A null field ignores that
	/// button.
	/// </summary>
	public UIControllerSelector currentSelB; 
	public UIControllerSelector currentSelX; 
	public UIControllerSelector currentSelY; 
	public UIControllerSelector currentSelTriggerLeft; 
	public UIControllerSelector currentSelTriggerRight; 
	
	public UIControllerSelector currentSelB2; 
	public UIControllerSelector currentSelX2; 
	public UIControllerSelector currentSelY2; 
	public UIControllerSelector currentSelTriggerLeft2; 
	public UIControllerSelector currentSelTriggerRight2; 
	
	/// <summary>
	/// Player 1's highlighted selector, which is also the only one in single-player mode. Input
	/// handling needs it to be non-null before it moves or confirms anything.
	/// </summary>
	public UIControllerSelector currentSelScript; 
	public UIControllerSelector currentSelScriptPlayer2; 
	public UIControllerTabSelector currentTabScript;
	/// <summary>
	/// Fired by the escape key, Action2 or the menu button for either player, even when no selector
	/// is highlighted.
	/// </summary>
	public UIControllerSelector currentExitScript;  
	
	/// <summary>
	/// Snapshot written by saveOldSelectors and read back by switchToOldSelectors. It covers player
	/// 1 state only.
	/// </summary>
	public UIControllerSelector oldSelB; 
	public UIControllerSelector oldSelX; 
	public UIControllerSelector oldSelY; 
	public UIControllerSelector oldLeftTriggerSel; 
	public UIControllerSelector oldRightTriggerSel; 
	public UIControllerSelector oldSelScript; 
	public UIControllerSelector oldExitScript; 
	
	public UIControllerTabSelector oldTabScript; 
	/// <summary>
	/// Candidates that selectNext searches for each player. A non-empty player 2 list switches
	/// Update into two-player mode.
	/// </summary>
	public List<UIControllerSelector> currentUIContainer = new List<UIControllerSelector>(); 
	public List<UIControllerSelector> currentUIContainerPlayer2 = new List<UIControllerSelector>(); 
	public List<UIControllerSelector> oldUIContainer = new List<UIControllerSelector>(); 
	
	public bool isActive = true; 
	
	public Color ShowButtonTargetColor; 
	public Color ShowButtonBaseColor; 
	
	/// <summary>
	/// Per-player stick latches indexed by player 0 or 1. They make one stick push move the
	/// selection once instead of every frame.
	/// </summary>
	[HideInInspector]
	public bool[] stickLeftIsOn = new bool[2]; 
	[HideInInspector]
	public bool[] stickRightIsOn = new bool[2]; 
	[HideInInspector]
	public bool[] stickDownIsOn = new bool[2]; 
	[HideInInspector]
	public bool[] stickUpIsOn = new bool[2];
	
	private InputDevice inputDevice; 
	private InputDevice inputDeviceOne; 
	private InputDevice inputDeviceTwo; 
	
	/// <summary>
	/// Single-player keys, fixed in Awake. Two-player mode uses the inspector-set per-player keys
	/// below instead.
	/// </summary>
	private KeyCode leftKey;
	private KeyCode rightKey;
	private KeyCode upKey;
	private KeyCode downKey;
	private KeyCode escapeKey;
	
	public KeyCode leftKey_Player1;
	public KeyCode rightKey_Player1;
	public KeyCode upKey_Player1;
	public KeyCode downKey_Player1;
	public KeyCode escapeKey_Player1;
	/// <summary>
	/// Filled in Awake with Return, KeypadEnter and Space for single-player confirm.
	/// </summary>
	List<KeyCode> confirmKeys = new List<KeyCode>(); 
	public List<KeyCode> confirmKeys_Player1 = new List<KeyCode>(); 
	public KeyCode leftKey_Player2;
	public KeyCode rightKey_Player2;
	public KeyCode upKey_Player2;
	public KeyCode downKey_Player2;
	public KeyCode escapeKey_Player2;
	public List<KeyCode> confirmKeys_Player2 = new List<KeyCode>(); 

	//----PRIVATE FUNCTIONS----//
	void Awake(){
		// The first instance becomes the persistent singleton, and any later copy destroys its own
		// GameObject.
		if (Instance == null) 
		{
			Instance = this; 	
			DontDestroyOnLoad (this.gameObject);
		}
		else 
		{
			Destroy (this.gameObject); 
		}
		
		leftKey = KeyCode.LeftArrow;
		rightKey = KeyCode.RightArrow; 
		upKey = KeyCode.UpArrow; 
		downKey = KeyCode.DownArrow; 
		escapeKey = KeyCode.Escape; 	
		
		confirmKeys.Add(KeyCode.Return); 
		confirmKeys.Add(KeyCode.KeypadEnter); 
		confirmKeys.Add(KeyCode.Space); 
	}
	
	
	//----PUBLIC FUNCTIONS----//
	
	public virtual void OnEnable(){
		//reactivates all UI Controller 
		if (currentSelScript != null)
			{currentSelScript.activate();}
		
	}
	
	
	
	/// <summary>
	/// Removes the highlight from the current selector while the manager is disabled. OnEnable
	/// restores it.
	/// </summary>
	public virtual void OnDisable(){
		//deactivates all UI Controller 
		if (currentSelScript != null)
			{currentSelScript.deActivate();}
	}
	
	/// <summary>
	/// Resumes input handling in Update and re-highlights the current selector.
	/// </summary>
	public void activate(){
		isActive = true; 
		
		//reactivates all UI Controller 
		if (currentSelScript != null)
			{currentSelScript.activate();}
	}

	/// <summary>
	/// Only stops Update from reading input. The current highlight stays as it is.
	/// </summary>
	public void deActivate(){
		isActive = false; 
	}	
		
		
		
	public virtual void Update () {
		if (isActive)
		{
			
			//Single input 
			if (currentUIContainerPlayer2.Count == 0)
			{
				// With one player, both the default arrow keys and the active device steer
				// currentSelScript through currentUIContainer.
				handleInputSinglePlayer(currentUIContainer, 0, leftKey, rightKey, upKey, downKey, escapeKey, confirmKeys); 
			} 
			//Player 1 & 2 
			else 
			{
				
				// With two players, each player is handled in turn with their own keys, container
				// and player index, so player 2 also sees player 1's changes from this frame.
				handleInputSinglePlayer(currentUIContainer, 0, leftKey_Player1, rightKey_Player1, upKey_Player1, downKey_Player1, escapeKey_Player1, confirmKeys_Player1); 
				handleInputSinglePlayer(currentUIContainerPlayer2, 1, leftKey_Player2, rightKey_Player2, upKey_Player2, downKey_Player2, escapeKey_Player2, confirmKeys_Player2); 
				
			}
		}

	}
	
	/// <summary>
	/// Handles one player's input for one frame in a fixed order: left, right, down and up moves,
	/// then confirm, then shortcut buttons, then exit. Moves trigger on key or D-pad release and on
	/// the stick crossing stickSensitivity.
	/// </summary>
	void handleInputSinglePlayer(List<UIControllerSelector> inputUIContainer, int playerIndex, KeyCode inputLeftKey, KeyCode inputRightKey, KeyCode inputUpKey, KeyCode inputDownKey, KeyCode inputEscapeKey, List<KeyCode> inputConfirmKeys){
		//-------------------------------------MOVE SELECTOR-----------------------------------
		inputDevice = InputManager.ActiveDevice; 
		// By default every player reads InputManager.ActiveDevice. Only in two-player mode with at
		// least two devices does each player read the device at their index, so with a single
		// device both players read the same one.
		if (currentUIContainerPlayer2.Count > 0 && InputManager.Devices.Count > 1) {inputDevice = InputManager.Devices[playerIndex];}
		
		//KEYBOARD 
		if (currentSelScript != null)
		{
			// Each player follows the neighbour links of their own selection.
			UIControllerSelector sourceSelScript = currentSelScript;
			// Player 2 navigates from their own selection, while confirm and shortcut buttons pick
			// the player's selector separately below.
			if (playerIndex == 1) {sourceSelScript = currentSelScriptPlayer2;}
			
			// GetKeyUp and WasReleased fire once on release, so holding the key or D-pad moves the
			// selection only once.
			if (Input.GetKeyUp(inputLeftKey) || inputDevice.DPad.Left.WasReleased)
			{
				if (sourceSelScript.leftSelScript != null)
					{setSelectorTo(sourceSelScript.leftSelScript, playerIndex);}
				else 
					{selectNext(selectionDirs.left, inputUIContainer, playerIndex);}
			}
			
			//STICK 
			if (inputDevice.LeftStick.Left.Value > stickSensitivity && stickLeftIsOn[playerIndex] == false)
			{
				// Each player has their own stick latch flags.
				stickLeftIsOn[playerIndex] = true; 
				
				if (sourceSelScript.leftSelScript != null)
					{setSelectorTo(sourceSelScript.leftSelScript, playerIndex);}
					
				else 
					{selectNext(selectionDirs.left, inputUIContainer, playerIndex);} 
			}
			
			// Clearing the latch only on release means the stick must go back before it can
			// trigger this direction again.
			if (inputDevice.LeftStick.Left.WasReleased)
			{stickLeftIsOn[playerIndex] = false;}
			
			
			
			//KEYBOARD 
			if (Input.GetKeyUp(inputRightKey) || inputDevice.DPad.Right.WasReleased)
			{
				if (sourceSelScript.rightSelScript != null)
					{setSelectorTo(sourceSelScript.rightSelScript, playerIndex);}
				else 
					{selectNext(selectionDirs.right, inputUIContainer, playerIndex);}
			}
			
			
			//STICK 
			if (inputDevice.LeftStick.Right.Value > stickSensitivity && stickRightIsOn[playerIndex] == false)
			{
				stickRightIsOn[playerIndex] = true; 
				
				if (sourceSelScript.rightSelScript != null)
					{setSelectorTo(sourceSelScript.rightSelScript, playerIndex); }
				else 
				    {selectNext(selectionDirs.right, inputUIContainer, playerIndex);} 
			}
			
			if (inputDevice.LeftStick.Right.WasReleased)
			{stickRightIsOn[playerIndex] = false;}	
			
			
			//KEYBOARD 
			if (Input.GetKeyUp(inputDownKey) || inputDevice.DPad.Down.WasReleased)
			{
				if (sourceSelScript.bottomSelScript != null)
					{setSelectorTo(sourceSelScript.bottomSelScript, playerIndex);}
				else 
					{selectNext(selectionDirs.bottom, inputUIContainer, playerIndex);}
			}
			
			//STICK 
			if (inputDevice.Name == NoodleControlsManager.siriRemoteName)
			{
				// On the device whose name matches NoodleControlsManager.siriRemoteName, stick
				// down moves the selection toward the top. The latch flags are swapped to match.
				if (inputDevice.LeftStick.Down.Value > stickSensitivity && stickUpIsOn[playerIndex] == false)
				{
					stickUpIsOn[playerIndex] = true; 
					
					if (sourceSelScript.topSelScript != null)
						{setSelectorTo(sourceSelScript.topSelScript, playerIndex);}
					else 
						{selectNext(selectionDirs.top, inputUIContainer, playerIndex);}
				}
				
				if (inputDevice.LeftStick.Down.WasReleased)
				{stickUpIsOn[playerIndex] = false;}
			}
			
			else 
			{
				if (inputDevice.LeftStick.Down.Value > stickSensitivity && stickDownIsOn[playerIndex] == false)
				{
					stickDownIsOn[playerIndex] = true; 
					
					if (sourceSelScript.bottomSelScript != null)
						{setSelectorTo(sourceSelScript.bottomSelScript, playerIndex);}
					else 
						{selectNext(selectionDirs.bottom, inputUIContainer, playerIndex);}
				}
				
				if (inputDevice.LeftStick.Down.WasReleased)
				{stickDownIsOn[playerIndex] = false;}
			}
			
			
			//KEYBOARD 
			if (Input.GetKeyUp(inputUpKey) || inputDevice.DPad.Up.WasReleased)
			{
				if (sourceSelScript.topSelScript != null)
					{setSelectorTo(sourceSelScript.topSelScript, playerIndex);}
				else 
					{selectNext(selectionDirs.top, inputUIContainer, playerIndex); }
			}
			
			
			//STICK 
			if (inputDevice.Name == NoodleControlsManager.siriRemoteName)
			{
				// Mirror of the Siri remote case above, where stick up moves toward the bottom and
				// uses the down latch.
				if (inputDevice.LeftStick.Up.Value > stickSensitivity && stickDownIsOn[playerIndex] == false)
				{
					
					stickDownIsOn[playerIndex] = true; 
					
					if (sourceSelScript.bottomSelScript != null)
						{setSelectorTo(sourceSelScript.bottomSelScript, playerIndex); }
					else 
						{selectNext(selectionDirs.bottom, inputUIContainer, playerIndex); }
				}
				
				if (inputDevice.LeftStick.Up.WasReleased)
				{stickDownIsOn[playerIndex] = false;}
			}
			
			else 
			{
				if (inputDevice.LeftStick.Up.Value > stickSensitivity && stickUpIsOn[playerIndex] == false)
				{
					stickUpIsOn[playerIndex] = true; 
					
					if (sourceSelScript.topSelScript != null)
						{setSelectorTo(sourceSelScript.topSelScript, playerIndex); }
					else 
						{selectNext(selectionDirs.top, inputUIContainer, playerIndex); }
				}
				
				if (inputDevice.LeftStick.Up.WasReleased)
				{stickUpIsOn[playerIndex] = false;}
			}
			
			
			//-------------------------------------SELECT ITEM-----------------------------------
			//KEYBOARD 
			foreach (KeyCode confirmKey in inputConfirmKeys)
			{
				// Each matching confirm key fires the player's own selector. Several keys released
				// in the same frame fire it several times.
				if (Input.GetKeyUp(confirmKey))
				{
					if (playerIndex == 0) 
					{currentSelScript.callEvents();}
					else 
					{currentSelScriptPlayer2.callEvents();}
				}
			}
			
			if (inputDevice.Action1.WasReleased)
			{
				if (playerIndex == 0) 
					{currentSelScript.callEvents();}
					else 
					{currentSelScriptPlayer2.callEvents();}
			} 
			

			// Face buttons, triggers and bumpers fire the player's shortcut selectors, if set,
			// wherever the highlight currently is.
			if (playerIndex == 0)
			{
				//PS3/PS4 or XBOX CONTROLLER 
				if (inputDevice.Action2.WasReleased)
				{
					print("B Button pressed"); 
					
					if (currentSelB != null)
					{currentSelB.callEvents();}
				}
				
				if (inputDevice.Action3.WasReleased)
				{
					print("X Button pressed"); 
					
					if (currentSelX != null)
					{currentSelX.callEvents();}
				}
				
				if (inputDevice.Action4.WasReleased)
				{
					print("Y Button pressed"); 
					
					if (currentSelY != null)
					{currentSelY.callEvents();}
				}
				
				if (inputDevice.RightTrigger.WasReleased || inputDevice.RightBumper.WasReleased)
				{
					print("Right Trigger pressed"); 
					
					if (currentSelTriggerRight != null)
					{currentSelTriggerRight.callEvents();}
				}
				
				if (inputDevice.LeftTrigger.WasReleased || inputDevice.LeftBumper.WasReleased)
				{
					print("Left Trigger pressed"); 
					
					if (currentSelTriggerLeft != null)
					{currentSelTriggerLeft.callEvents();}
				}
			}
			
			
			if (playerIndex == 1)
			{
				//PS3/PS4 or XBOX CONTROLLER 
				if (inputDevice.Action2.WasReleased)
				{
					print("B Button pressed"); 
					
					if (currentSelB2 != null)
					{currentSelB2.callEvents();}
				}
				
				if (inputDevice.Action3.WasReleased)
				{
					print("X Button pressed"); 
					
					if (currentSelX2 != null)
					{currentSelX2.callEvents();}
				}
				
				if (inputDevice.Action4.WasReleased)
				{
					print("Y Button pressed"); 
					
					if (currentSelY2 != null)
					{currentSelY2.callEvents();}
				}
				
				if (inputDevice.RightTrigger.WasReleased || inputDevice.RightBumper.WasReleased)
				{
					print("Right Trigger pressed"); 
					
					if (currentSelTriggerRight2 != null)
					{currentSelTriggerRight2.callEvents();}
				}
				
				if (inputDevice.LeftTrigger.WasReleased || inputDevice.LeftBumper.WasReleased)
				{
					print("Left Trigger pressed"); 
					
					if (currentSelTriggerLeft2 != null)
					{currentSelTriggerLeft2.callEvents();}
				}
			}
		}
		// --------------------------------------------CALL EXIT EVENTS---------------------------------
		
		if (Input.GetKeyUp(inputEscapeKey) || inputDevice.Action2.WasReleased || inputDevice.MenuWasPressed)
		{
			// Exit events are skipped while GameManager reports a message menu. Action2 also
			// reaches this point, so one B press can fire both currentSelB and the exit selector.
			if (currentExitScript != null && GameManager.Instance.isShowingMessageMenu == false)
			{currentExitScript.callEvents();}
		}
	}
	
	
	/// <summary>
	/// Collects candidates from inputContainer that lie in inputDir from the player's selector and
	/// picks the nearest. It does nothing if none qualify, so the highlight stays put at an edge.
	/// </summary>
	public void selectNext(selectionDirs inputDir, List<UIControllerSelector> inputContainer, int playerIndex){
	
	
		List<UIControllerSelector> possibleSels = new List<UIControllerSelector>(); 
		
		// Reads the player's selector without a null check, so the caller must have one set.
		// handleInputSinglePlayer checks this for player 1.
		Vector3 sourcePos = currentSelScript.transform.position; 
		UIControllerSelector sourceSelScript = currentSelScript; 
		if (playerIndex == 1) {sourcePos = currentSelScriptPlayer2.transform.position; sourceSelScript = currentSelScriptPlayer2;}
		
		
		foreach (UIControllerSelector selScript in inputContainer)
		{
        		//check if selector script is activated and is the root obj 
			if (selScript != null && selScript.gameObject.activeInHierarchy == true && selScript.isVisible == true )
			{
			// Skips candidates that are inactive, flagged invisible by a mask trigger, or
			// positioned inside a tagged UIMask box.
			if (isInsideMask(selScript.transform) == false)
			{
				
				
				
				// Uses the nearest Camera found on the candidate or its parents, so the on-screen
				// check matches the camera that renders it.
				Camera cam = findCam(selScript.transform); 
				Vector3 screenPoint = cam.WorldToViewportPoint(selScript.transform.position); 


        		// Viewport coordinates strictly between 0 and 1 mean the candidate's position is
        		// on screen. Anything on or past an edge is dropped.
        		if (screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y > 0 && screenPoint.y < 1)
				{
					Vector3 targetPos = selScript.transform.position;  
					
					//Check left 
					if (inputDir == selectionDirs.left)
					{
						if (targetPos.x < sourcePos.x)
						{	
							// A candidate must be more than 20 world units away along the move
							// axis. For example, from x = 0 a target at x = -10 is ignored for
							// left, but one at x = -30 qualifies.
							if (Mathf.Abs(targetPos.x - sourcePos.x) > 20)
							{
								// The cross-axis offset must stay within the source selector's
								// range. With selectionRangeY 650, a target 100 units higher
								// passes, and one 700 units higher fails.
								if (Mathf.Abs(targetPos.y - sourcePos.y) < sourceSelScript.selectionRangeY)
								{possibleSels.Add(selScript);}
							}
						}
					}
					
					//Check Right 
					if (inputDir == selectionDirs.right)
					{
						if (targetPos.x > sourcePos.x)
						{
							if (Mathf.Abs(targetPos.x - sourcePos.x) > 20)
							{
								if (Mathf.Abs(targetPos.y - sourcePos.y) < sourceSelScript.selectionRangeY)
								{possibleSels.Add(selScript);}
							}
						}
					}
					
					
					//Check Up 
					if (inputDir == selectionDirs.top)
					{
						if (targetPos.y > sourcePos.y)
						{
							if (Mathf.Abs(targetPos.y - sourcePos.y) > 20)
							{
								if (Mathf.Abs(targetPos.x - sourcePos.x) < sourceSelScript.selectionRangeX)
								{possibleSels.Add(selScript);}
							}
						}
					}
					
					//Check Bottom 
					if (inputDir == selectionDirs.bottom)
					{
						if (targetPos.y < sourcePos.y)
						{
							if (Mathf.Abs(targetPos.y - sourcePos.y) > 20)
							{
								if (Mathf.Abs(targetPos.x - sourcePos.x) < sourceSelScript.selectionRangeX)
								{possibleSels.Add(selScript);}
							}
						}
					}
					
				}
			}
			}
		}
		
		
		
		//select closest sel script 
		if (possibleSels.Count > 0)
		{
			// The range for this check comes from the source selector, not from the candidates.
			selectClosestItem(possibleSels, sourceSelScript,playerIndex); 
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Walks up from parentTrans to the first transform that has a Camera component. It falls back
	/// to Camera.main when it reaches the root without finding one, and returns null for a null
	/// transform.
	/// </summary>
	private Camera findCam(Transform parentTrans)
    {
        Camera cam = null; 
        Transform curTrans = parentTrans; 

        if (curTrans != null)
        {       
            // The search stops after 100 levels, and then cam stays null.
            for (int i = 0; i < 100; i++)
            {
                Camera curCam = curTrans.GetComponent<Camera>(); 
                if (curCam != null)
                {          
                    cam = curCam; 
                    break; 
                }
                else 
                {
                    curTrans = curTrans.parent; 
                    if (curTrans == null)
                    {
                        cam = Camera.main; 

                        break; 
                    }
                }           
            }//end loop 
        }
        else 
        {
            cam = null; 
        }

        return cam; 

    }//end findCam

	
	/// <summary>
	/// Returns true if inputTrans lies inside the box of any object tagged UIMask. Each tagged
	/// object is expected to carry a tk2dUIMask.
	/// </summary>
	private bool isInsideMask(Transform inputTrans)
    {
        bool isInsideMask = false; 

        GameObject[] outlineMaskObjArray = GameObject.FindGameObjectsWithTag("UIMask"); 
        foreach(GameObject outlineMaskObj in outlineMaskObjArray)
        {
            tk2dUIMask outlineMask = outlineMaskObj.GetComponent<tk2dUIMask>(); 

            // The x and y ranges are centred on the mask with half its size to each side. z must
            // lie between the mask's z minus its depth and its z, with both ends excluded.
            if (inputTrans.position.x < outlineMask.transform.position.x + (outlineMask.size.x/2))
            {
                if (inputTrans.position.x > outlineMask.transform.position.x - (outlineMask.size.x/2))
                {
                    if (inputTrans.position.y < outlineMask.transform.position.y + (outlineMask.size.y/2))
                    {
                        if (inputTrans.position.y >outlineMask.transform.position.y - (outlineMask.size.y/2))
                        {
                            if (inputTrans.position.z < outlineMask.transform.position.z )
                            {
                                if (inputTrans.position.z > outlineMask.transform.position.z - outlineMask.depth)
                                {
                                    isInsideMask = true;
                                }
                            }
                        }
                    }
                }
            }


        }

        return isInsideMask; 
    }
	
	
	/// <summary>
	/// A single candidate is taken directly. Otherwise the smallest straight-line world distance
	/// from the source wins, and on a tie the earlier entry in the list is kept.
	/// </summary>
	void selectClosestItem(List<UIControllerSelector> allSelectors, UIControllerSelector sourceSelector, int playerIndex)
	{
		if (allSelectors.Count == 1)
		{
			setSelectorTo(allSelectors[0], playerIndex); 
		}
		else 
		{
			float closestDist = Mathf.Infinity; 
			Vector3 sourcePos = sourceSelector.transform.position; 
			UIControllerSelector closestSelector = null; 
			
			foreach (UIControllerSelector selScript in allSelectors)
			{
				Vector3 targetPos = selScript.transform.position; 
				
				// The distance is in 3D, so z differences count too. For example, (30, 40, 0) from
				// the origin gives a distance of 50.
				float selectorDist = (targetPos - sourcePos).magnitude; 
				
				if (selectorDist < closestDist)
				{
					closestDist = selectorDist; 
					closestSelector = selScript; 
					
				}
			}
			
			setSelectorTo(closestSelector, playerIndex); 
		}
	}
	
	/// <summary>
	/// Replaces player 1's container by reference and highlights its first entry. It leaves player
	/// 2's container alone, so a non-empty player 2 list keeps two-player mode on.
	/// </summary>
	public void setUIContainer(List<UIControllerSelector> inputList)
	{
	
		currentUIContainer = inputList; 
		
		// ElementAtOrDefault returns null for an empty list, so an empty container keeps the old
		// selection.
		if (currentUIContainer.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainer[0]); 	
		}
	}
	
	/// <summary>
	/// Sets both players' containers and highlights the first entry of each. An empty player 2 list
	/// drops Update back to single-player keys.
	/// </summary>
	public void setUIContainerMulti(List<UIControllerSelector> inputListPlayerOne, List<UIControllerSelector> inputListPlayerTwo)
	{
		currentUIContainer = inputListPlayerOne; 
		currentUIContainerPlayer2 = inputListPlayerTwo; 
		
		if (currentUIContainer.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainer[0],  0); 	
		}
		
		if (currentUIContainerPlayer2.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainerPlayer2[0], 1); 	
		}
	}
	
	/// <summary>
	/// Moves one player's highlight to inputController, which must be non-null. The previous
	/// selector is deactivated before the new one is activated, so the highlight is shown on only
	/// one selector per player.
	/// </summary>
	public void setSelectorTo(UIControllerSelector inputController, int playerIndex = 0){
		if (playerIndex == 0)
		{
			
		if (MainMenuBehaviour.Instance != null && currentSelScript != null)
		{
			
			// Inside the main menu, moving from a selector whose name contains levelButton1 or
			// levelButton4 to a mission button hides the levels menu. It then highlights the
			// mission button for the current map number instead of the requested one.
			if (currentSelScript.gameObject.name.Contains("levelButton1") || currentSelScript.gameObject.name.Contains("levelButton4"))
			{	
				if (inputController.gameObject.name.Contains("missionButton"))
				{
					MainMenuBehaviour.Instance.hideLevelsMenu(); 
					
					if (currentSelScript != null)
					{currentSelScript.deActivate();}
					
					// The index comes from GameManager.currentMapNumber, so it must be in range of
					// allMissionButtons.
					currentSelScript = MainMenuBehaviour.Instance.allMissionButtons[GameManager.Instance.currentMapNumber].GetComponent<UIControllerSelector>();
					currentSelScript.activate();
				}
				else 
				{
					if (currentSelScript != null)
					{currentSelScript.deActivate();}
							
						
					currentSelScript = inputController;
					currentSelScript.activate();
				}
			}
			else 
			{
				if (currentSelScript != null)
					{currentSelScript.deActivate();}
							
						
					currentSelScript = inputController;
					currentSelScript.activate();
			}
			
		}
		else 
		{
				// Outside the main menu, or with no current selector, the requested selector is
				// taken as it is.
				if (currentSelScript != null)
				{currentSelScript.deActivate();}
				
				currentSelScript = inputController;
				currentSelScript.activate();
			
		}
		
		}
		//only activate and change SCript Display for second player 
		if (playerIndex == 1)
		{
			// Player 2 has no main menu special case.
			if (currentSelScriptPlayer2 != null)
					{currentSelScriptPlayer2.deActivate();}
			
			currentSelScriptPlayer2 = inputController;
			currentSelScriptPlayer2.activate();
			
		}
	}
	
	/// <summary>
	/// Highlights the UIControllerSelector on inputGameObject as player 1's selection. Objects
	/// without one are ignored.
	/// </summary>
	public void setFocusTo(GameObject inputGameObject)
	{
		UIControllerSelector selScript = inputGameObject.GetComponent<UIControllerSelector>(); 
		
		if (selScript != null)
		{
			if (currentSelScript != null)
			{currentSelScript.deActivate();}
			
			selScript.activate(); 
			
			currentSelScript = selScript; 
		}
	}
	
	/// <summary>
	/// Saves player 1's selector, shortcuts, exit selector and container before another menu
	/// replaces them.
	/// </summary>
	public void saveOldSelectors(){
		//save all selectors 
		oldSelB = currentSelB; 
		oldSelX = currentSelX; 
		oldSelY = currentSelY;
		oldLeftTriggerSel = currentSelTriggerLeft;  
		oldRightTriggerSel = currentSelTriggerRight; 
		// The list is copied, so later changes to the current container's contents don't change
		// the snapshot.
		oldUIContainer = new List<UIControllerSelector>(currentUIContainer); 
		oldSelScript = currentSelScript; 
		oldExitScript = currentExitScript;
	}
	
	/// <summary>
	/// Restores the snapshot from saveOldSelectors, and calling it without a prior save restores
	/// nulls and an empty list. The selector that was highlighted before the call is not
	/// deactivated here.
	/// </summary>
	public void switchToOldSelectors(){
		//switch back to old ones, saved up 
		currentUIContainer = new List<UIControllerSelector>(oldUIContainer);
		currentSelB = oldSelB; 
		currentSelX = oldSelX; 
		currentSelY = oldSelY;
		currentSelTriggerLeft = oldLeftTriggerSel; 
		currentSelTriggerRight = oldRightTriggerSel; 
		currentSelScript = oldSelScript;
		currentExitScript = oldExitScript;
		// Turns input back on and re-highlights the restored selector.
		activate();
	}
		
	
}//end class 
