/*
 * Waits for input with the gun up. Left wins over right, and either leads to walking or to the
 * against-wall state. Fire starts shooting unless the level clock has run out; otherwise an idle
 * timer runs up to the gun-down idle state.
 */
using UnityEngine;

/// <summary>
/// Player standing with the gun up: a held direction walks (or meets the wall), fire shoots, and
/// after idleTime without input the gun goes down.
/// </summary>
public class State_Harry_isIdleWithAim : FSM_GameState {

	public float idleTime = 5f;

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	private InputManagerANS		inputScript;
	private float				idleTimer;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {
		if(inputScript.leftKeyIsDown) {
			callMove(-1f);
			return;
		}
		
		if(inputScript.rightKeyIsDown) {
			callMove(1f);
			return;
		}
		
		if(inputScript.fireIsDown && !UIManager.Instance.levelTimeHasFinished) {
			fsmManager.changeState<State_Harry_isShootingAndRunning>();
			return;
		}
		
		// Only frames with no input get here; with idleTime 5 the gun goes down after five quiet
		// seconds, counted from the reset in onActivate.
		idleTimer += Time.deltaTime;
		if(idleTimer >= idleTime) {
			fsmManager.changeState<State_Harry_isIdle>();
		}
	}
	
	void callMove(float direction) {
		harryMoveScript.moveDirection = new Vector3(direction,0,0);
		// Direction and sprite are set before the side check so whichever state follows already
		// faces the pressed way.
		harryCtrlScript.setSpriteDirection(direction);
		
		if( harryMoveScript.charCollScript.canMoveToSide(new Vector3(direction,0.5f,0)) ) {
			fsmManager.changeState<State_Harry_isWalking>();
		} else {
			fsmManager.changeState<State_Harry_isAgainstWall>();
		}
	}
	
	override public void onActivate() {
		idleTimer = 0f;
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsIdle;
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Run_Idle");
	}
	
	override public void onDeactivate() {
	}
}
