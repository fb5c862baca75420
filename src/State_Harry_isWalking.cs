/*
 * Moves the player each frame at the current walking speed, the way the held direction points.
 * Fire takes priority over movement and left over right, and the wall check runs only after the
 * move. onActivate clears the wall flag and starts the move animation; onDeactivate stops the
 * player.
 */
using UnityEngine;

/// <summary>
/// Player walking the way the held direction points; fire switches to shooting while running, a
/// wall to the against-wall state, no direction back to idle with aim.
/// </summary>
public class State_Harry_isWalking : FSM_GameState {

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private InputManagerANS		inputScript;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {
		if(inputScript.fireIsDown && !UIManager.Instance.levelTimeHasFinished) {
			fsmManager.changeState<State_Harry_isShootingAndRunning>();
			return;
		}
		
		if(inputScript.leftKeyIsDown) {
			callMove(-1f);
		} else if(inputScript.rightKeyIsDown) {
			callMove(1f);
		} else {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
			return;
		}
		
		// Checked after callMove so this frame's step is taken before the switch to the
		// against-wall state.
		if(harryMoveScript.isAgainstWallBool) {
			fsmManager.changeState<State_Harry_isAgainstWall>();
		}
	}
	
	void callMove(float direction) {
		harryMoveScript.moveDirection = new Vector3(direction,0,0);
		harryCtrlScript.setSpriteDirection(direction);
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.moveCharacter(1);
	}
	
	override public void onActivate() {
		// A flag left from before would send the player to the against-wall state on his first
		// frame.
		harryMoveScript.isAgainstWallBool = false;
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsWalking;
		harryCtrlScript.harryIsMoving = true;
		harryCtrlScript.playMove();
	}
	
	override public void onDeactivate() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
	}
}
