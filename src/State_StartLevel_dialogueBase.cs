/*
 * Shared base for the StartLevel dialogue states. On activation it resets UIManager's dialogue
 * index, shows the dialogue figures, stops Harry firing, walks him to the chat position, and swaps
 * touch controls for the dialogue advancer. Update advances lines on a key or button release. When
 * UIManager reports the dialogue finished, Update calls callTutorial once per activation.
 * Subclasses override callTutorial and callNextDialogueState. The scientist movement helpers chain
 * through iTween completion callbacks, called by method name, into disc throwing or the next
 * dialogue step.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class State_StartLevel_dialogueBase : FSM_GameState {
	
	
	[HideInInspector]
	public StartLevelStateManager baseScript;
	
	[HideInInspector]
	public bool canShowNextDialogue = false;
	
	[HideInInspector]
	public bool tutorialCalled = false;
	
	void Awake () {
		// Expects this state object to sit two levels below the StartLevelStateManager in the
		// hierarchy.
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager>();
	}
	
	public virtual void Update () {
		InputDevice inputDevice = InputManager.ActiveDevice;

		if (!UIManager.Instance.dialogueFinished) {

			if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) ||
			    inputDevice.AnyButton.WasReleased) {
				
				// Gated by this state's own canShowNextDialogue field.
				if (canShowNextDialogue) {
					
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue(string.Empty);
				}
			}
		}
		// tutorialCalled makes callTutorial run once per activation; onActivate resets it.
		if (UIManager.Instance.dialogueFinished && !tutorialCalled) {
			tutorialCalled = true;
			callTutorial();
		}
	}
	
	public override void onActivate () {
		tutorialCalled = false;
		// Index starts at 0 because callFirstDialogueAfter increments it to 1 before the first
		// line is shown.
		UIManager.Instance.currentDialogueIndex = 0;
		UIManager.Instance.dialogueFinished = false;
		
		UIManager.Instance.showScientistAndHarry();
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = false;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();

		moveHarryToChatPos();
		LevelManager.Instance.activateTouchControls(false);
		LevelManager.Instance.activateDialogueAdvancer(true);
	}
	
	public override void onDeactivate () {
		UIManager.Instance.hideScientistAndHarry();
		LevelManager.Instance.activateTouchControls(true);
		LevelManager.Instance.activateDialogueAdvancer(false);
	}

	public IEnumerator callFirstDialogueAfter(string addedString) {
		yield return new WaitForSeconds(1.5f);
		UIManager.Instance.currentDialogueIndex++;
		UIManager.Instance.showDialogue(addedString);

		yield break;
	}

	public virtual void callTutorial() {
	}

	private void moveHarryToChatPos() {

		SpriteHelper.playClip(LevelManager.Instance.harryCtrlScript.currentMainAnimator, "Run_Idle");
		// Turns Harry toward the chat position: positive x scale if it lies to his right, negative
		// otherwise. Abs keeps the size and changes only the sign.
		if (baseScript.harryChattingPos.position.x > LevelManager.Instance.harryCtrlScript.transform.position.x) {
			LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale = new Vector3(Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x), 
			                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y, 
			                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z);
		} else {
			LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale = new Vector3(-Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x), 
			                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y, 
			                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z);
		}

		// Uses a speed of 500 rather than a time, so the walk lasts distance / 500 seconds; 1000
		// units take 2 s.
		iTween.MoveTo(LevelManager.Instance.harryCtrlScript.gameObject, iTween.Hash("position", baseScript.harryChattingPos.position, "speed", 500f, "easeType", iTween.EaseType.linear, 
		                                                                            "oncomplete", "callHarryIdleGunDownState", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// On arrival Harry always faces right, and idles with his gun down.
	/// </summary>
	private void callHarryIdleGunDownState() {
		LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale = new Vector3(Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x), 
		                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y, 
		                                                                                     LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z);
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
	}

	/// <summary>
	/// Sends the scientist running to the throwing position with touch controls back on; on arrival
	/// callScientistDiskThrowState runs.
	/// </summary>
	public virtual void moveScientistIntoShootingPos() {
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
		
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistThrowingPos.position, "speed", 500f, "easeType", iTween.EaseType.linear, 
		                                                                            "oncomplete", "callScientistDiskThrowState", "onCompleteTarget", this.gameObject));
		LevelManager.Instance.activateTouchControls(true);
		LevelManager.Instance.activateDialogueAdvancer(false);
	}

	/// <summary>
	/// Mirror of moveScientistIntoShootingPos: x scale -1, controls off, and on arrival
	/// callNextDialogueState, which subclasses override to change state.
	/// </summary>
	public virtual void moveScientistIntoChattingPos() {

		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistChattingPos.position, "speed", 500f, "easeType", iTween.EaseType.linear, 
		                                                                            "oncomplete", "callNextDialogueState", "onCompleteTarget", this.gameObject));
		LevelManager.Instance.activateTouchControls(false);
		LevelManager.Instance.activateDialogueAdvancer(true);
	}

	public virtual void callNextDialogueState() {
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isWaiting);
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Stops the run animation on arrival, then waits 2 s before the scientist's FSM switches to
	/// disc throwing.
	/// </summary>
	private void callScientistDiskThrowState() {
		baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isWaiting);
		StartCoroutine(callScientistDiskThrowStateAfter());
	}

	private IEnumerator callScientistDiskThrowStateAfter() {
		yield return new WaitForSeconds(2f);
		baseScript.scientistScript.fsmManager.changeState<State_Scientist_isThrowingDisks>();
	}
}
