/*
 * This is the last tutorial step. It runs the "_finalWords" dialogue, then sets Harry walking and
 * sends the scientist through a chain of iTween moves. Each move's oncomplete names the next
 * method on this object. The route goes through hacking positions A, B and C. At C the scientist
 * hacks, the door and the right walls are removed, and the tutorial is recorded and saved unless
 * demo mode is on. He then runs back through B and A to D, and the chain ends at E.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class State_StartLevel_finalWords : State_StartLevel_dialogueBase
{
	InControl.InputDevice inputDevice;

	public State_StartLevel_finalWords ()
	{
	}

	public override void Update ()
	{
		inputDevice = InControl.InputManager.ActiveDevice;

		if(!UIManager.Instance.dialogueFinished){
			inputDevice = InControl.InputManager.ActiveDevice;
			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed){
				if(UIManager.Instance.canShowNextDialogue){
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue("_finalWords");
				}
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
		Debug.Log("START: Final Words got activated");
		StartCoroutine(callFirstDialogueAfter("_finalWords"));
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(false);
		// Map entry 1 is unlocked as soon as this step starts, before the dialogue or the gate
		// sequence.
		GameManager.Instance.allMapUnlocks[1].IsUnlocked = true;
		UIManager.Instance.canShowNextDialogue = true;

	}

	public override void callTutorial()
	{
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
		UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(false);
		UIManager.Instance.canAddToMultiMeter = true;
		// Firing is off while Harry walks and the scientist runs.
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = false;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isWalking>();

		baseScript.chattingTrigger.SetActive(false);
		moveScientistToHackingPosA();
	}

	public override void callNextDialogueState()
	{
	}

	void moveScientistToHackingPosA()
	{
		// An x scale of -1 mirrors the sprite so the scientist faces the other way. Every move in
		// the chain uses linear easing at speed 500.
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		// iTween calls the oncomplete method by its name on onCompleteTarget. Renaming any method
		// in the chain breaks the sequence without an error at compile time.
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosA, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToHackingPosB", "onCompleteTarget", gameObject));
	}

	void moveScientistToHackingPosB()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosB, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToHackingPosC", "onCompleteTarget", gameObject));
	}

	void moveScientistToHackingPosC()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosC, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "callOpenGateAfter", "onCompleteTarget", gameObject));
	}

	void callOpenGateAfter()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isHacking);
		StartCoroutine(openGateAfter());
	}

	IEnumerator openGateAfter()
	{
		// The dialogue advancer is turned off and touch controls come back on before the door
		// opens.
		LevelManager.Instance.activateDialogueAdvancer(false);
		LevelManager.Instance.activateTouchControls(true);
		// The timing works out as follows: the door sound plays after 0.5 s, the thumbs-up and
		// barrier removal follow 1 s later, and the run back starts after another 0.3 s, 1.8 s in
		// total.
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.playSoundSFX(baseScript.entranceDoorOpenSFX, false, 0f, Vector3.zero);
		yield return new WaitForSeconds(1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isThumbsUp);
		baseScript.mainEntranceDoor.SetActive(false);
		baseScript.rightWall.SetActive(false);
		baseScript.rightWallRB.SetActive(false);
		// In demo mode, the tutorial flag, the save and the completion call are all skipped.
		if(!GameManager.Instance.demoMode){
			GameManager.Instance.hasPlayedTutorial = true;
			GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);
			GameManager.Instance.CompletedTutorial();
		}
		yield return new WaitForSeconds(0.3f);
		moveScientistToPosB();
	}

	void moveScientistToPosB()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosB, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosA", "onCompleteTarget", gameObject));
	}
	
	void moveScientistToPosA()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosA, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosD", "onCompleteTarget", gameObject));
	}

	void moveScientistToPosD()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosD, "speed", 500f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosE", "onCompleteTarget", gameObject));
	}
	
	void moveScientistToPosE()
	{
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1,1,1);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		// This move has no oncomplete, so the chain stops at position E.
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosE, "speed", 500f, "easeType", iTween.EaseType.linear));
	}
}
