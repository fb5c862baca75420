/*
 * Runs each frame while fire is held, canFire is set and the level clock is running. It moves the
 * player when a direction is held, stands him still otherwise, and calls shoot(), whose own timer
 * sets the fire rate. When any of the three conditions fails, the weapon is released and the state
 * passes to walking or to idle with aim.
 */
using UnityEngine;

/// <summary>
/// Player firing while fire is held, walking meanwhile if a direction is held; on release the
/// weapon is reset and the player walks on or stands.
/// </summary>
public class State_Harry_isShootingAndRunning : FSM_GameState {

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private InputManagerANS		inputScript;
	private TriggerAmmo			triggerScript;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
		triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}
	
	void Update () {
		if(!inputScript.fireIsDown || !inputScript.canFire || UIManager.Instance.levelTimeHasFinished) {
			// Zeroes the weapon's fire timer and stops the gatling loop, so the next press fires
			// at once.
			triggerScript.releaseFireInit();
			if(inputScript.leftKeyIsDown || inputScript.rightKeyIsDown) {
				fsmManager.changeState<State_Harry_isWalking>();
			} else {
				fsmManager.changeState<State_Harry_isIdleWithAim>();
			}
			return;
		}
		
		if(inputScript.leftKeyIsDown) {
			callMove(-1f);
		} else if(inputScript.rightKeyIsDown) {
			callMove(1f);
		} else {
			// With no direction held the player fires standing; speed and the moving flag are
			// cleared on each such frame.
			harryCtrlScript.harryIsMoving = false;
			harryMoveScript.currentXSpeed = 0f;
		}
		
		triggerScript.shoot();
	}
	
	void callMove(float direction) {
		harryMoveScript.moveDirection = new Vector3(direction,0,0);
		harryCtrlScript.setSpriteDirection(direction);
		// Set on every moving frame, as onActivate leaves the moving flag alone.
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.moveCharacter(1);
	}
	
	override public void onActivate() {
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsShooting;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Run_Shoot");
	}
	
	override public void onDeactivate() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
	}
}
