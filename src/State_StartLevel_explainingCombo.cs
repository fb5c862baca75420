/*
 * Combo tutorial step. It plays the "_combo" dialogue, then shows the combo message, lets Harry
 * fire and aim, and sends the scientist off to throw discs. Each destroyed disc updates the combo
 * counter. Once Harry's highest combo reaches 10, the scientist runs back to chat, and on arrival
 * the level FSM moves to the powerup explanation.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class State_StartLevel_explainingCombo : State_StartLevel_dialogueBase {
	
	
	/// <summary>
	/// Kept false for 6 s after the combo message appears, so a key pressed right away does not
	/// dismiss it.
	/// </summary>
	private bool canHideMessageBox = false;
	
	/// <summary>
	/// Combo updates only happen while this state object is enabled.
	/// </summary>
	void OnEnable() {
		DiscBehavioiur.isDestroyed += updateCombo;
	}
	
	void OnDisable() {
		DiscBehavioiur.isDestroyed -= updateCombo;
	}
	
	/// <summary>
	/// Replaces the base Update: it reads UIManager's canShowNextDialogue instead of the base
	/// field, and appends "_combo" to each line.
	/// </summary>
	public override void Update () {
        if (!UIManager.Instance.dialogueFinished) {
            InputDevice inputDevice = InputManager.ActiveDevice;

			if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) ||
			    inputDevice.AnyButton.WasReleased) {
				if (UIManager.Instance.canShowNextDialogue) {
					
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue("_combo");
				}
			}
		}
		if (baseScript.comboMessageObj.activeSelf && Input.anyKey && canHideMessageBox) {
			baseScript.hideInfoMessage(baseScript.comboMessageObj);
		}

		// The combo pointer appears at the first combo and stays until callNextDialogueState hides
		// it.
		if (LevelManager.Instance.harryCtrlScript.currentCombo >= 1) {
			baseScript.pointingFingerCombo.gameObject.SetActive(true);
		}
	}
	
	public override void onActivate () {
		base.onActivate();
		StartCoroutine(callFirstDialogueAfter("_combo"));
		// Stops multi-meter additions and hides both combo notifications while the dialogue runs.
		UIManager.Instance.canAddToMultiMeter = false;
		UIManager.Instance.comboExtraNotificationMover.SetActive(false);
		UIManager.Instance.comboNotificationMover.SetActive(false);
	}

	public override void onDeactivate () {
		base.onDeactivate();
		UIManager.Instance.hideComboBar(LevelManager.Instance.harryCtrlScript, true);
	}

	private IEnumerator lockMessageBoxFor() {
		canHideMessageBox = false;
		yield return new WaitForSeconds(6f);
		canHideMessageBox = true;
	}

	/// <summary>
	/// Shows the fire button's parent group and the combo message, turns firing on with Harry
	/// aiming, and disables the chat trigger before the scientist moves off to throw.
	/// </summary>
	public override void callTutorial () {
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
		baseScript.showInfoMessage(baseScript.comboMessageObj);

			StartCoroutine(lockMessageBoxFor());
		UIManager.Instance.comboExtraNotificationMover.SetActive(false);
		UIManager.Instance.comboNotificationMover.SetActive(true);
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = true;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
		baseScript.chattingTrigger.SetActive(false);
		moveScientistIntoShootingPos();
	}

	public override void callNextDialogueState() {
		base.callNextDialogueState();

		baseScript.pointingFingerCombo.gameObject.SetActive(false);
		// The scientist's arrival back at the chat position ends this step and starts the powerup
		// explanation.
		baseScript.fsmManager.changeState<State_StartLevel_explainingPowerup>();
	}
	
	/// <summary>
	/// Runs for each destroyed disc. For example, when currentHighestCombo reaches 10, the
	/// scientist returns to chatting.
	/// </summary>
	private void updateCombo() {
		LevelManager.Instance.updateComboCounter(LevelManager.Instance.harryCtrlScript);
		if (LevelManager.Instance.harryCtrlScript.currentHighestCombo >= 10) {
			baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
			moveScientistIntoChattingPos();
		}
	}
}
