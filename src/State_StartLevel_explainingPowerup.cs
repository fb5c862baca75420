/*
 * This is the power-up tutorial step. While the "_powerup" dialogue runs, a confirm key or any
 * controller button advances it. When the dialogue ends, callTutorial shows the fire and power-up
 * buttons and lets Harry fire, so hits can fill the first power-up meter. Once the meter is full,
 * the matching hint appears; for its first 4 seconds, holding fire cannot hide it. After the
 * power-up has been used, the speed-up has ended and the meter has drained, the scientist returns
 * to chatting. onActivate changes the per-hit meter gain and onDeactivate restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class State_StartLevel_explainingPowerup : State_StartLevel_dialogueBase
{
	bool canHideMessageBox = false;
	float origPerHitAddSetting;
	InControl.InputDevice inputDevice;
	bool powerupWasUsed;
	bool powerupIsFinishedCalled = false;
	bool controllsShown = false;

	public State_StartLevel_explainingPowerup ()
	{
	}

	public override void Update ()
	{
		if(!UIManager.Instance.dialogueFinished){
			inputDevice = InControl.InputManager.ActiveDevice;

			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed){
				if(UIManager.Instance.canShowNextDialogue){
						// The dialogue advances only while the UI allows it, so presses during a
						// running line are ignored.
						UIManager.Instance.currentDialogueIndex++;
						UIManager.Instance.showDialogue("_powerup");
				}
			}
		}

		// powerupWasUsed records that the power-up was triggered at least once, so the finish
		// check below cannot fire before use.
		if(UIManager.Instance.allPowerupButtons[0].powerupIsActivated && !powerupWasUsed){
			powerupWasUsed = true;
			SoundManager.Instance.playSoundSFX(baseScript.tutorialFinishedSFX, false, 0f, Vector3.zero);
		}

		if(LevelManager.Instance.harryCtrlScript.speedUpPowerupIsOn){
			baseScript.pointingFingerPowerup.gameObject.SetActive(false);
		}

		// The finish needs the speed-up to be off and the meter at 0.01 or below, so it waits
		// until the power-up has run out. powerupIsFinishedCalled keeps this to a single call.
		if(!LevelManager.Instance.harryCtrlScript.speedUpPowerupIsOn && UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue <= 0.01f && powerupWasUsed && !powerupIsFinishedCalled){
			powerupIsFinishedCalled = true;
			powerupFinished();
		}

		if(baseScript.powerupMessageObj.activeSelf || baseScript.tvOSPowerMessageObj.activeSelf || baseScript.controllerPowerMessageObj.activeSelf){
			// Firing hides all three hint variants at once, but only after lockMessageBoxFor has
			// set canHideMessageBox.
			if(LevelManager.Instance.harryCtrlScript.inputScript.fireIsDown && canHideMessageBox){
				baseScript.hideInfoMessage(baseScript.tvOSPowerMessageObj);
				baseScript.hideInfoMessage(baseScript.controllerPowerMessageObj);
				baseScript.hideInfoMessage(baseScript.powerupMessageObj);
			}
		}

		if(UIManager.Instance.dialogueFinished && !tutorialCalled){
			tutorialCalled = true;
			callTutorial();
		}

		// A meter value of 1 or more counts as full. controllsShown makes the hint appear only
		// once.
		if(UIManager.Instance.dialogueFinished && tutorialCalled && !controllsShown && UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue >= 1f){
			controllsShown = true;
			if(NoodleControlsManager.currentInputDevice == null || NoodleControlsManager.currentInputDevice.Name == "TouchDevice" || NoodleControlsManager.currentInputDevice.Name == "None"){
				baseScript.showInfoMessage(baseScript.powerupMessageObj);
			}else{
				baseScript.showInfoMessage(baseScript.controllerPowerMessageObj);				
			}
			StartCoroutine(lockMessageBoxFor());
		}
	}
	
	public override void onActivate()
	{
		base.onActivate();
		UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
		// The original gain is saved before it is replaced with 0.165, so onDeactivate can put it
		// back.
		origPerHitAddSetting = SettingsManager.Instance.powerupMeterAdd;
		SettingsManager.Instance.powerupMeterAdd = 0.165f;
		UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue = 0f;
		// The ring's shader cutoff is set from the meter that was just zeroed, so the display
		// matches the value.
		UIManager.Instance.allPowerupButtons[0].powerupMeterRing.GetComponent<Renderer>().material.SetFloat("_Cutoff" , UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue);
		StartCoroutine(callFirstDialogueAfter("_powerup"));
	}

	public override void onDeactivate()
	{
		base.onDeactivate();
		SettingsManager.Instance.powerupMeterAdd = origPerHitAddSetting;
	}

	IEnumerator lockMessageBoxFor()
	{
		canHideMessageBox = false;
		yield return new WaitForSeconds(4f);
		canHideMessageBox = true;
	}

	public override void callTutorial()
	{
		baseScript.pointingFingerPowerup.gameObject.SetActive(true);
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
		UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(true);
		UIManager.Instance.canAddToMultiMeter = true;
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = true;

		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
		baseScript.chattingTrigger.SetActive(false);
		moveScientistIntoShootingPos();
	}

	public override void callNextDialogueState()
	{
		base.callNextDialogueState();
		// When this step's dialogue is done, the manager moves on to the final words.
		baseScript.fsmManager.changeState<State_StartLevel_finalWords>();
	}
	
	void powerupFinished(){
		baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
		moveScientistIntoChattingPos();
		baseScript.pointingFingerPowerup.gameObject.SetActive(false);
	}
}
