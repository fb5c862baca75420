/*
 * A tutorial state waits for the dash input. It then ends the dash tutorial on the shared
 * StartLevelStateManager, puts Harry back into idle-with-aim and clears his animated flag.
 * onActivate shows a touch or controller hint and holds Harry in place with both movement keys
 * released. The manager's dashWasPressed flag makes sure the finish steps run only once.
 */
using UnityEngine;

public class State_StartLevel_explainingDash : FSM_GameState
{
	StartLevelStateManager baseScript;
	InControl.InputDevice inputDevice;

	public State_StartLevel_explainingDash ()
	{
	}

	void Awake ()
	{
		// The state object sits two levels below the manager in the hierarchy.
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager> ();
	}
	
	void Update ()
	{
		inputDevice = InControl.InputManager.ActiveDevice;

		if (inputDevice != null) {
			// On the Siri Remote, a dash needs Action1 pressed while the vertical axis has a
			// magnitude of 0.85 or more. Other devices use Action2, or the release of the key
			// stored in customCtrls slot 5.
			if(inputDevice.Name == NoodleControlsManager.siriRemoteName){
				if(inputDevice.Action1.WasPressed && Mathf.Abs(Input.GetAxis("Vertical")) >= 0.85f && !baseScript.dashWasPressed){
					baseScript.dashWasPressed = true;				
					baseScript.callEndDashTutorial();
					LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
					LevelManager.Instance.harryCtrlScript.harryIsAnimated = false;
				}
			}
			else if(inputDevice.Action2.WasPressed || Input.GetKeyUp(GameManager.Instance.customCtrls[5].key)){
				if(!baseScript.dashWasPressed){
					baseScript.dashWasPressed = true;				
					baseScript.callEndDashTutorial();
					LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
					LevelManager.Instance.harryCtrlScript.harryIsAnimated = false;
				}
			}
		}		
	}

	public override void onActivate()
	{
		// A null device and devices named "TouchDevice" or "None" all get the touch text. Every
		// other device gets the controller message.
		if(NoodleControlsManager.currentInputDevice == null || NoodleControlsManager.currentInputDevice.Name == "TouchDevice" || NoodleControlsManager.currentInputDevice.Name == "None"){
			baseScript.showInfoMessage(baseScript.dashTutorialText);		
		}else{
			baseScript.showInfoMessage(baseScript.controllerDashMessageObj);		
		}
		LevelManager.Instance.harryCtrlScript.harryIsAnimated = true;
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		LevelManager.Instance.harryCtrlScript.harryIsGrounded = true;
		LevelManager.Instance.harryCtrlScript.harryIsMoving = false;
		LevelManager.Instance.harryCtrlScript.inputScript.leftKeyIsDown = false;
		LevelManager.Instance.harryCtrlScript.inputScript.rightKeyIsDown = false;
		LevelManager.Instance.activateDashControls(true);
	}
	
	public override void onDeactivate()
	{
		// Invincibility and grounding stay on after leaving. Only the animated flag is cleared.
		LevelManager.Instance.harryCtrlScript.harryIsAnimated = false;
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		LevelManager.Instance.harryCtrlScript.harryIsGrounded = true;
	}
}
