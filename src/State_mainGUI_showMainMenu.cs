/*
 * Runs the arcade main menu while this state is active. onActivate wires the buttons, sets which
 * buttons the controller's Y, B and X keys select, and slides the menu in; onDeactivate undoes the
 * wiring. A pressed map that is unlocked stores its number and opens the mission map. Back and
 * home slide the menu out and change state only when the slide ends.
 */
using UnityEngine;

/// <summary>
/// Arcade main menu: the map buttons and the achievements button. A map button opens that map's
/// missions; back returns to the game type menu, home to the portal.
/// </summary>
public class State_mainGUI_showMainMenu : FSM_GameState {
	private MainMenuBehaviour baseScript;
	// One handler per map button, made once so the same delegate is added and removed.
	private System.Action[] mapButtonHandlers;

	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
		mapButtonHandlers = new System.Action[baseScript.allMissionButtons.Length];
		// Map numbers start at 1, so slot 0 of the button array gets no handler; the loops in
		// onActivate and onDeactivate skip it the same way.
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			// A fresh copy is made on each pass because the delegate would otherwise capture the
			// one shared loop variable, and every button would see its final value.
			int mapNumber = i;
			mapButtonHandlers[i] = delegate { mapButtonPressed(mapNumber); };
		}
	}

	public override void onActivate() {
		UIControllerManager.Instance.setUIContainer(baseScript.allMainMenuUIContainer);
		UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
		UIControllerManager.Instance.currentSelX = null;

		// Every handler added here is removed in onDeactivate with the same delegate instance; if
		// one were left in place, the next activation would attach it a second time and one press
		// would run it twice.
		baseScript.backButton.OnRelease += backButtonPressed;
		baseScript.homeButton.OnRelease += homeButtonPressed;
		baseScript.achievementsButton.OnRelease += achievementsButtonPressed;
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			baseScript.allMissionButtons[i].GetComponent<tk2dUIItem>().OnRelease += mapButtonHandlers[i];
		}

		baseScript.moveInBackButton();
		baseScript.moveOutPlayButton();
		baseScript.levelsMenuObj.SetActive(false);
		baseScript.levelInfoButton.gameObject.SetActive(false);
		baseScript.difficultyGroupButton.gameObject.SetActive(true);
		baseScript.upperRightCoinsObj.SetActive(true);
		baseScript.updateMissionButtons();

		baseScript.mainMenuObj.SetActive(true);
		baseScript.moveMenu(baseScript.mainMenuObj, Vector3.zero, baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", this.gameObject);
	}

	public override void onDeactivate() {
		baseScript.backButton.OnRelease -= backButtonPressed;
		baseScript.homeButton.OnRelease -= homeButtonPressed;
		baseScript.achievementsButton.OnRelease -= achievementsButtonPressed;
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			baseScript.allMissionButtons[i].GetComponent<tk2dUIItem>().OnRelease -= mapButtonHandlers[i];
		}

		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
	}

	void Update() {
		if(Input.GetKeyUp("escape")) {
			backButtonPressed();
		}
	}

	private void mapButtonPressed(int mapNumber) {
		// Locked maps ignore presses.
		if(!GameManager.Instance.allMapUnlocks[mapNumber].IsUnlocked) {
			return;
		}
		SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
		GameManager.Instance.currentMapNumber = mapNumber;
		// An empty level name makes the mission map build its level grid afresh instead of
		// restoring a chosen level.
		baseScript.currentLevelToLoad = string.Empty;
		baseScript.fsmScript.changeState<State_mainGUI_showMissionMapMenu>();
	}

	private void achievementsButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<State_mainGUI_showAchievementsMenu>();
	}

	private void backButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.backButtonSFX);
		moveOutMainMenu("callGameTypeMenu");
	}

	private void homeButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		SoundManager.Instance.playSoundUI(baseScript.portalDoorCloseSFX);
		moveOutMainMenu("callPortal");
	}

	private void moveOutMainMenu(string onCompleteCall) {
		// Slides the menu 1300 units down; onCompleteCall names the method on this state's object,
		// callGameTypeMenu or callPortal, that changes state once the slide ends.
		baseScript.moveMenu(baseScript.mainMenuObj, new Vector3(0,-1300,0), baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, onCompleteCall, this.gameObject);
	}

	private void callGameTypeMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu>();
	}

	private void callPortal() {
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
}
