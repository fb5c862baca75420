/*
 * Moves Harry with moveCharacter(1) every frame while in the beaming state, and keeps the
 * controller's harryIsBeaming flag set for as long as the state is active.
 */
using UnityEngine;

public class State_Harry_isBeaming : FSM_GameState {

	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private TriggerAmmo			triggerScript;
	
	void Awake() {
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}
	
	void Update() {
		harryMoveScript.moveCharacter(1);
	}
	
	/// <summary>
	/// Stopping zeroes the speed and the moving flag and plays the charge clip in place of the move
	/// animation.
	/// </summary>
	void callMoveStop() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		
		harryCtrlScript.playChargeClip();
	}
	
	void callFireIsUp() {
		// Passes the fire release on to the child TriggerAmmo component found in Awake.
		triggerScript.releaseFireInit();
	}
	
	void callMoveLeft() {
		// Speed comes from the movement script's current walking speed; direction, animation and
		// sprite facing are then set to the left.
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.moveDirection = new Vector3(-1,0,0);
		harryCtrlScript.playMove();
		
		harryCtrlScript.setSpriteDirection(-1f);
	}
	
	void callMoveRight() {
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.moveDirection = new Vector3(1,0,0);
		harryCtrlScript.playMove();
		
		harryCtrlScript.setSpriteDirection(1f);
	}
	
	override public void onActivate() {
		harryCtrlScript.harryIsBeaming = true;
	}
	
	override public void onDeactivate() {
		harryCtrlScript.harryIsBeaming = false;
	}
}
