using UnityEngine;

/// <summary>
/// Player resting with the gun down after a while without input; any input raises the gun again,
/// and after musicTime more he puts on his music.
/// </summary>
public class State_Harry_isIdle : FSM_GameState {

	public float musicTime = 10f;

	private FSM_StateManager	fsmManager;
	private HarryController		harryCtrlScript;
	private InputManagerANS		inputScript;
	private float				idleTimer;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {
		if(inputScript.leftKeyIsDown || inputScript.rightKeyIsDown || inputScript.fireIsDown) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
			return;
		}
		
		idleTimer += Time.deltaTime;
		if(idleTimer >= musicTime) {
			fsmManager.changeState<State_Harry_isListeningToMusic>();
		}
	}
	
	override public void onActivate() {
		idleTimer = 0f;
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsIdle;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle");
	}
	
	override public void onDeactivate() {
	}
}
