/*
 * Each frame moves the player along x toward targetPos by currentXSpeed times the frame time,
 * keeping y and z. Once the gap fits within one step, it hands over to the idle-with-aim state.
 * onActivate sets the walking speed and state, and onDeactivate zeroes the speed.
 */
using UnityEngine;

/// <summary>
/// Entry walk: the player starts at the spawning position and walks to the target position,
/// taking no input; on arrival he stands with aim.
/// </summary>
public class State_Harry_isComingIn : FSM_GameState {

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	
	void Awake() {
		// Needs this state object to sit under the state manager, which sits under the player
		// object.
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
	}
	
	void Update () {
		Vector3 pos = harryCtrlScript.transform.position;
		float distance = harryMoveScript.targetPos.position.x - pos.x;
		float step = harryMoveScript.currentXSpeed * Time.deltaTime;
		
		// Snaps instead of overshooting: a gap of 5 at speed 650 and a frame of 0.016 s gives a
		// step of 10.4, so the player lands exactly on the target.
		if(Mathf.Abs(distance) <= step) {
			harryCtrlScript.transform.position = new Vector3(harryMoveScript.targetPos.position.x, pos.y, pos.z);
			harryMoveScript.hasTouchedTargetPos = true;
			harryCtrlScript.harryIsGrounded = true;
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		} else {
			harryCtrlScript.transform.position = new Vector3(pos.x + (distance < 0f ? -step : step), pos.y, pos.z);
		}
	}
	
	override public void onActivate() {
		harryCtrlScript.transform.position = harryMoveScript.spawningPos.position;
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsWalking;
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.setSpriteDirection(harryMoveScript.moveDirection.x);
		harryCtrlScript.playMove();
	}
	
	override public void onDeactivate() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
	}
}
