using UnityEngine;

/// <summary>
/// Player listening to music: after a long idle, or for good when the level is over. The player
/// can't dash here; walking or firing ends it while the level is still running.
/// </summary>
public class State_Harry_isListeningToMusic : FSM_GameState {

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
		if(LevelManager.Instance.levelHasEnded) {
			return;
		}
		
		if(inputScript.leftKeyIsDown || inputScript.rightKeyIsDown || inputScript.fireIsDown) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		}
	}
	
	override public void onActivate() {
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsIdle;
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle_Music");
	}
	
	override public void onDeactivate() {
	}
}
