/*
 * Keeps Harry pressed against a wall until input moves him on. Each frame it reads the key flags
 * and steps into walking only if the side probe finds that side free. It goes into shooting while
 * fire is held and level time runs, and into aiming idle when neither direction key is held.
 * Activation removes any rail gun and plays the against-wall animation; deactivation clears the
 * movement script's against-wall flag.
 */
using UnityEngine;

public class State_Harry_isAgainstWall : FSM_GameState {

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private InputManagerANS		inputScript;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		// Here the input component is taken from the controller's own object, not from its
		// children.
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {
		// All four checks run every frame in this order, so one frame can issue more than one
		// changeState request.
		if(inputScript.leftKeyIsDown) {
			callMoveLeft();
		}
		
		if(inputScript.rightKeyIsDown) {
			callMoveRight();
		}
		
		if(inputScript.fireIsDown && !UIManager.Instance.levelTimeHasFinished) {
			callShootState();
		}
		
		if(!inputScript.leftKeyIsDown && !inputScript.rightKeyIsDown) {
			callAimAndIdleState();
		}
	}
	
	void callShootState() {
		fsmManager.changeState<State_Harry_isShootingAndRunning>();
	}
	
	void callMoveLeft() {
		// The probe points one unit to the side and half a unit up; when that side is blocked,
		// nothing changes and Harry stays against the wall.
		if( harryMoveScript.charCollScript.canMoveToSide(new Vector3(-1f,0.5f,0)) ) {
			harryMoveScript.moveDirection = new Vector3(-1,0,0); 
			fsmManager.changeState<State_Harry_isWalking>();
			
			harryCtrlScript.setSpriteDirection(-1f);
		}
	}
	
	void callMoveRight() {
		if( harryMoveScript.charCollScript.canMoveToSide(new Vector3(1f,0.5f,0)) ) {
			harryMoveScript.moveDirection = new Vector3(1,0,0); 
			fsmManager.changeState<State_Harry_isWalking>();
			
			harryCtrlScript.setSpriteDirection(1f);
		}
	}
	
	void callAimAndIdleState() {
		fsmManager.changeState<State_Harry_isIdleWithAim>();
	}
	
	void callIdleState() {
		fsmManager.changeState<State_Harry_isIdle>();
	}
	
	override public void onActivate() {
		harryCtrlScript.triggerScript.deleteRailGun();
		
		harryCtrlScript.playAgainstWall();
	}
	
	override public void onDeactivate() {
		harryMoveScript.isAgainstWallBool = false;
	}
}
