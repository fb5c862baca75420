/*
 * This is the weapon tutorial step. It runs the "_weapon" dialogue, then shows the fire controls
 * and a counter. It counts disc-destroyed events until explainWeaponTarget is reached, and then
 * sends the scientist back to chatting. The subscription to DiscBehavioiur.isDestroyed lasts only
 * while this component is enabled. A fire hint stays up for at least 5 seconds before a fire press
 * can hide it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class State_StartLevel_explainingWeapon : State_StartLevel_dialogueBase
{
	InControl.InputDevice inputDevice;
	int diskKillCounter = 0;
	bool canHideMessageBox = false;

	public State_StartLevel_explainingWeapon ()
	{
	}

	void OnEnable(){
		// Pairing the subscription with OnDisable means that discs destroyed while this state is
		// disabled do not change the counter.
		DiscBehavioiur.isDestroyed += updateCounter;
	}

	void OnDisable(){
		DiscBehavioiur.isDestroyed -= updateCounter;
	}

	public override void Update ()
	{
		if(!UIManager.Instance.dialogueFinished){
			inputDevice = InControl.InputManager.ActiveDevice;
			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed){
				if(UIManager.Instance.canShowNextDialogue){
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue("_weapon");
				}
			}
		}

		if(baseScript.fireButtonMessageObj.activeSelf || baseScript.tvOSFireMessageObj.activeSelf || baseScript.controllerFireMessageObj.activeSelf){			
			if(LevelManager.Instance.harryCtrlScript.inputScript.fireIsDown && canHideMessageBox){
				baseScript.hideInfoMessage(baseScript.tvOSFireMessageObj);
				baseScript.hideInfoMessage(baseScript.controllerFireMessageObj);
				baseScript.hideInfoMessage(baseScript.fireButtonMessageObj);
			}
		}

		if(UIManager.Instance.dialogueFinished && !tutorialCalled){
			tutorialCalled = true;
			callTutorial();
		}
	}
	
	public override void onActivate()
	{
		base.onActivate();
		StartCoroutine(callFirstDialogueAfter("_weapon"));
		// Hits do not fill the power-up meter during this step. The power-up step turns that on
		// again in callTutorial.
		UIManager.Instance.canAddToMultiMeter = false;
	}

	public override void callTutorial()
	{
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
		baseScript.hitMugsInfo.gameObject.SetActive(true);
		// Here only a null device or "TouchDevice" gets the touch hint. A device named "None" gets
		// the controller hint.
		if(NoodleControlsManager.currentInputDevice == null || NoodleControlsManager.currentInputDevice.Name == "TouchDevice"){
			baseScript.showInfoMessage(baseScript.fireButtonMessageObj);		
		}else{
			baseScript.showInfoMessage(baseScript.controllerFireMessageObj);
		}
		StartCoroutine(lockMessageBoxFor());
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = true;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
		baseScript.chattingTrigger.SetActive(false);
		moveScientistIntoShootingPos();
		LevelManager.Instance.activateFireControls(true);
	}

	IEnumerator lockMessageBoxFor()
	{
		canHideMessageBox = false;
		yield return new WaitForSeconds(5f);
		canHideMessageBox = true;
	}

	public override void callNextDialogueState()
	{
		base.callNextDialogueState();
		baseScript.fsmManager.changeState<State_StartLevel_explainingPowerup>();
	}

	void updateCounter(){
		diskKillCounter++;
		// For example, the third destroyed disc sets the label to "3/5 MUGS SHOT".
		baseScript.hitMugsInfo.text = diskKillCounter.ToString() + "/5 MUGS SHOT";
		// Once the target is reached, the counter is hidden, the finished sound plays and the
		// scientist goes back to chatting.
		if(diskKillCounter >= baseScript.explainWeaponTarget){
			baseScript.hitMugsInfo.gameObject.SetActive(false);
			SoundManager.Instance.playSoundSFX(baseScript.tutorialFinishedSFX, false, 0f, Vector3.zero);
			baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
			moveScientistIntoChattingPos();
		}
	}
}
