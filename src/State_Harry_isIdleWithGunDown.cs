using UnityEngine;

/// <summary>
/// Player standing with the gun down and taking no input: while the tutorial talks, while hit and
/// once dead. Whoever sets this state sets the next one.
/// </summary>
public class State_Harry_isIdleWithGunDown : FSM_GameState {

	private HarryController		harryCtrlScript;
	private HarryMovement		harryMoveScript;
	
	void Awake() {
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
	}
	
	override public void onActivate() {
		harryCtrlScript.currentHarryState = HarryController.harryStates.harryIsIdle;
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle_GunDown");
	}
	
	override public void onDeactivate() {
	}
}
