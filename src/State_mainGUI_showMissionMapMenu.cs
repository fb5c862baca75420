using UnityEngine;

/// <summary>
/// The missions of the current map beside the map buttons. A level button (LevelButtonBehavoiur)
/// chooses the level and brings in the level info and play buttons; play loads the level through
/// the loading scene. Another map button switches the map in place; back closes the level grid.
/// </summary>
public class State_mainGUI_showMissionMapMenu : FSM_GameState {
	private MainMenuBehaviour baseScript;
	// One handler per map button, made once so the same delegate is added and removed.
	private System.Action[] mapButtonHandlers;

	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
		mapButtonHandlers = new System.Action[baseScript.allMissionButtons.Length];
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			int mapNumber = i;
			mapButtonHandlers[i] = delegate { mapButtonPressed(mapNumber); };
		}
	}

	public override void onActivate() {
		UIControllerManager.Instance.setUIContainer(baseScript.allMissionMapUIContainer);
		UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;

		baseScript.backButton.OnRelease += backButtonPressed;
		baseScript.homeButton.OnRelease += homeButtonPressed;
		baseScript.playButton.OnRelease += playButtonPressed;
		baseScript.levelInfoButton.OnRelease += levelInfoButtonPressed;
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			baseScript.allMissionButtons[i].GetComponent<tk2dUIItem>().OnRelease += mapButtonHandlers[i];
		}

		// Coming back from the level info overlay keeps the chosen level and its play button.
		baseScript.levelsMenuObj.SetActive(true);
		if (string.IsNullOrEmpty(baseScript.currentLevelToLoad)) {
			updateLevelButtons();
			UIControllerManager.Instance.currentSelX = null;
			baseScript.levelInfoButton.gameObject.SetActive(false);
			baseScript.moveOutPlayButton();
			baseScript.unhideAndScale(baseScript.levelsMenuObj, Vector3.zero, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", this.gameObject);
		} else {
			UIControllerManager.Instance.currentSelX = baseScript.playButtonSel;
			UIControllerManager.Instance.setSelectorTo(baseScript.playButtonSel, 0);
			baseScript.moveInPlayButton();
		}
	}

	public override void onDeactivate() {
		baseScript.backButton.OnRelease -= backButtonPressed;
		baseScript.homeButton.OnRelease -= homeButtonPressed;
		baseScript.playButton.OnRelease -= playButtonPressed;
		baseScript.levelInfoButton.OnRelease -= levelInfoButtonPressed;
		for (int i = 1; i < mapButtonHandlers.Length; i++) {
			baseScript.allMissionButtons[i].GetComponent<tk2dUIItem>().OnRelease -= mapButtonHandlers[i];
		}

		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelX = null;
	}

	void Update() {
		if(Input.GetKeyUp("escape")) {
			backButtonPressed();
		}
	}

	// Six buttons a map: button n shows level (map - 1) * 6 + n.
	private void updateLevelButtons() {
		baseScript.updateMissionButtons();
		for (int i = 0; i < baseScript.allLevelButtonScripts.Length; i++) {
			baseScript.allLevelButtonScripts[i].updateButton(i + 1);
		}
	}

	private void mapButtonPressed(int mapNumber) {
		if(!GameManager.Instance.allMapUnlocks[mapNumber].IsUnlocked || mapNumber == GameManager.Instance.currentMapNumber) {
			return;
		}
		SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
		GameManager.Instance.currentMapNumber = mapNumber;
		baseScript.currentLevelToLoad = string.Empty;
		UIControllerManager.Instance.currentSelX = null;
		baseScript.levelInfoButton.gameObject.SetActive(false);
		baseScript.moveOutPlayButton();
		updateLevelButtons();
	}

	private void levelInfoButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<State_mainGUI_showLevelInfo>();
	}

	/// <summary>
	/// The chosen level is in GameManager (currentMapNumber, currentLevelNumber and the game
	/// mode); the loading scene reads it from there, as it does after the win screen's next.
	/// </summary>
	private void playButtonPressed() {
		if (string.IsNullOrEmpty(baseScript.currentLevelToLoad)) {
			return;
		}
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		// The difficulty group of the menu sets the difficulty the level is played at.
		GameManager.Instance.updateDifficulty();
		GameManager.Instance.currentLevelShowIntro = true;

		GameManager.Instance.loadLevel("loadingUI",true,true);
		GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
	}

	private void backButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.backButtonSFX);
		baseScript.hideLevelsMenu();
	}

	private void homeButtonPressed() {
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		SoundManager.Instance.playSoundUI(baseScript.portalDoorCloseSFX);
		baseScript.levelsMenuObj.SetActive(false);
		baseScript.currentLevelToLoad = string.Empty;
		baseScript.moveMenu(baseScript.mainMenuObj, new Vector3(0,-1300,0), baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, "callPortal", this.gameObject);
	}

	private void callPortal() {
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
}
