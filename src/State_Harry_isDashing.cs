/*
 * Moves the player each frame at dashSpeed the way he faces until dashTime runs out or a wall is
 * met. It then hands over to walking if a direction is held, and to standing with aim if not.
 * onActivate sets speed, direction and the dash clip; onDeactivate zeroes the speed and starts the
 * cooldown.
 */
using UnityEngine;

/// <summary>
/// A short burst of speed the way the player faces; he can't be hit meanwhile. Afterwards the
/// dash cools down and the player walks on or stands.
/// </summary>
public class State_Harry_isDashing : FSM_GameState {

	public float dashSpeed = 2000f;
	public float dashTime = 0.25f;

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private InputManagerANS		inputScript;
	private float				dashTimer;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {
		harryMoveScript.moveCharacter(1);
		
		// Counts down from dashTime: at 0.25 seconds and 60 frames a second the dash lasts about
		// 15 frames.
		dashTimer -= Time.deltaTime;
		if(dashTimer <= 0f || harryMoveScript.isAgainstWallBool) {
			if(inputScript.leftKeyIsDown || inputScript.rightKeyIsDown) {
				fsmManager.changeState<State_Harry_isWalking>();
			} else {
				fsmManager.changeState<State_Harry_isIdleWithAim>();
			}
		}
	}
	
	override public void onActivate() {
		dashTimer = dashTime;
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsDashing;
		harryCtrlScript.triggerScript.deleteRailGun();
		// Clears the wall flag so a value left from before the dash cannot end it in its first
		// Update.
		harryMoveScript.isAgainstWallBool = false;
		harryMoveScript.moveDirection = new Vector3(harryCtrlScript.spriteDirection,0,0);
		harryMoveScript.currentXSpeed = dashSpeed;
		harryCtrlScript.harryIsMoving = true;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Run_Dash");
	}
	
	override public void onDeactivate() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		harryCtrlScript.startDashCoolDown();
	}
}
