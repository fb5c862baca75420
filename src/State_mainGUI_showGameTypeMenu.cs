/*
 * Runs the game type selection screen of the main menu. Activation points the UI controller at
 * this screen's container and at its trigger, Y and B selectors. It wires the back, home, arcade
 * and single-player endless buttons, hides main menu pieces and slides the menu in. Choosing a
 * mode stores it in GameManager and slides the menu 1300 units down. The state changes only when
 * that tween ends, through a method named in the tween string.
 */
using UnityEngine;

public class State_mainGUI_showGameTypeMenu : FSM_GameState {
	private MainMenuBehaviour baseScript;
	InControl.InputDevice inputDevice;	

	public State_mainGUI_showGameTypeMenu() {
	}
	
	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate() {
		UIControllerManager.Instance.setUIContainer(baseScript.allGameTypeMenuUIContainer);

		UIControllerManager.Instance.currentSelTriggerRight = baseScript.gameTypeMenuRightSel;
		UIControllerManager.Instance.currentSelTriggerLeft = baseScript.gameTypeMenuLeftSel;
		UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
		// Setting X to null drops any selector an earlier state left there.
		UIControllerManager.Instance.currentSelX = null;

        
		baseScript.backButton.OnRelease += backButtonPressed;
		baseScript.homeButton.OnRelease += homeButtonPressed;
		baseScript.gameTypeArcadeSelectBtn.OnRelease += arcadeButtonPressed;
		baseScript.gameTypeEndlessSelectBtn.OnRelease += endlessSingleButtonPressed;

		baseScript.moveOutBackButton();
		baseScript.moveOutPlayButton();
		// The main menu, difficulty group and coin display are turned off, so only the game type
		// menu shows.
		baseScript.mainMenuObj.SetActive(false);
		baseScript.difficultyGroupButton.gameObject.SetActive(false);
		baseScript.upperRightCoinsObj.SetActive(false);
		
		// The object is turned on before its tween starts. Each exit path leaves it at y -1300, so
		// this slides it back up to the origin in 0.3 seconds.
		baseScript.gameTypeMenuObj.SetActive(true);
		baseScript.moveMenu(baseScript.gameTypeMenuObj, Vector3.zero, 0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
	}

	/// <summary>
	/// Clears the four selectors that onActivate set, so the next state does not inherit them.
	/// </summary>
	public override void onDeactivate() {
		baseScript.backButton.OnRelease -= backButtonPressed;
		baseScript.homeButton.OnRelease -= homeButtonPressed;
		baseScript.gameTypeArcadeSelectBtn.OnRelease -= arcadeButtonPressed;
		baseScript.gameTypeEndlessSelectBtn.OnRelease -= endlessSingleButtonPressed;

		baseScript.gameTypeMenuObj.SetActive(false);
		
		UIControllerManager.Instance.currentSelTriggerRight = null;
		UIControllerManager.Instance.currentSelTriggerLeft = null;
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
	}

	void Update() {
		// Releasing Escape takes the same path as the back button, including its sounds.
		if(Input.GetKeyUp("escape")) {
			backButtonPressed();
		}
    }

	/// <summary>
	/// Arcade sets only the game mode. currentPlayers keeps whatever value an earlier choice left.
	/// </summary>
	private void arcadeButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		// Demo builds skip the analytics event.
		if(!GameManager.Instance.demoMode) {
			FlurryInitializer.Instance.logEvent("SelectedArcadeGameMode", null);
		}
		GameManager.Instance.currentGameMode = GameManager.gameMode.arcade;
		// switchToArcade is reached through this string once the tween ends, so the state change
		// waits for the menu to leave the screen.
		baseScript.moveMenu(baseScript.gameTypeMenuObj,new Vector3(0,-1300,0) ,0.3f,iTween.EaseType.easeInBack, "switchToArcade", this.gameObject);
    }

	private void switchToArcade() {
		baseScript.fsmScript.changeState<State_mainGUI_showMainMenu>();
	}

	/// <summary>
	/// Follows the single-player endless path, but also sets two players.
	/// </summary>
	private void endlessMultiButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		if(!GameManager.Instance.demoMode) {
			FlurryInitializer.Instance.logEvent("SelectedEndlessMultiGameMode", null);
		}
		GameManager.Instance.currentGameMode = GameManager.gameMode.endless;
		GameManager.Instance.currentPlayers = GameManager.players.twoPlayer;
		baseScript.moveMenu(baseScript.gameTypeMenuObj,new Vector3(0,-1300,0) ,0.3f,iTween.EaseType.easeInBack, "switchToEndless", this.gameObject);
	}

	/// <summary>
	/// Sets both the mode and the player count, then leaves through switchToEndless by name when
	/// the slide ends.
	/// </summary>
	private void endlessSingleButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		if(!GameManager.Instance.demoMode) {
			FlurryInitializer.Instance.logEvent("SelectedEndlessSingleGameMode", null);
		}
		GameManager.Instance.currentGameMode = GameManager.gameMode.endless;
		GameManager.Instance.currentPlayers = GameManager.players.singlePlayer;
		baseScript.moveMenu(baseScript.gameTypeMenuObj,new Vector3(0,-1300,0) ,0.3f,iTween.EaseType.easeInBack, "switchToEndless", this.gameObject);
	}

	private void switchToEndless() {
		baseScript.fsmScript.changeState<State_mainGUI_showEndlessMenu>();
	}
	
	private void leftButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		moveBoxesLeft();
	}
	
	private void rightButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		moveBoxesRight();
	}
	
	/// <summary>
	/// Two sounds play: the back sound here and the toggle sound inside moveOutGameTypeMenu.
	/// </summary>
	private void backButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX);
		moveOutGameTypeMenu("callMainMenu");
    }

	private void callMainMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}

	/// <summary>
	/// Three sounds play in total: select, door close and the toggle in moveOutGameTypeMenu. It
	/// ends in the same entrance portal state as the back button.
	/// </summary>
	private void homeButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.portalDoorCloseSFX);
		moveOutGameTypeMenu("callMainMenu");
	}
	
	/// <summary>
	/// Uses menuMoveInOutTime rather than the fixed 0.3 seconds of the mode buttons. onCompleteCall
	/// must name a method of this class.
	/// </summary>
	private void moveOutGameTypeMenu(string onCompleteCall) {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		baseScript.moveMenu(baseScript.gameTypeMenuObj,new Vector3(0,-1300,0) ,baseScript.menuMoveInOutTime,iTween.EaseType.easeInBack, onCompleteCall , this.gameObject);
	}
	
	/// <summary>
	/// Every box steps one slot back and wraps at the start. With three target objects, index 0
	/// becomes -1 and then 2. The box moves to that target's local position and scale, and its
	/// selector is updated after the index changes.
	/// </summary>
	private void moveBoxesLeft() {
		foreach(GameTypeRotationBehaviour gameTypeBoxScripts in baseScript.gameTypeAllBoxScripts) {
			gameTypeBoxScripts.currentIndex--;
			if(gameTypeBoxScripts.currentIndex < 0) {
				gameTypeBoxScripts.currentIndex = baseScript.gameTypeAllTargetObjs.Length - 1;
			}
			moveAndScaleBox(gameTypeBoxScripts.gameObject, baseScript.gameTypeAllTargetObjs[gameTypeBoxScripts.currentIndex].transform.localPosition, baseScript.gameTypeAllTargetObjs[gameTypeBoxScripts.currentIndex].transform.localScale);
			gameTypeBoxScripts.updateUISelector();
		}
	}
	
	/// <summary>
	/// Every box steps one slot forward and wraps past the end. With three target objects, index 2
	/// becomes 3, which is greater than 2, so it resets to 0.
	/// </summary>
	private void moveBoxesRight() {
		foreach(GameTypeRotationBehaviour gameTypeBoxScripts in baseScript.gameTypeAllBoxScripts) {
			gameTypeBoxScripts.currentIndex++;

			if(gameTypeBoxScripts.currentIndex > baseScript.gameTypeAllTargetObjs.Length - 1) {
				gameTypeBoxScripts.currentIndex = 0;
			}
			moveAndScaleBox(gameTypeBoxScripts.gameObject, baseScript.gameTypeAllTargetObjs[gameTypeBoxScripts.currentIndex].transform.localPosition, baseScript.gameTypeAllTargetObjs[gameTypeBoxScripts.currentIndex].transform.localScale);
			gameTypeBoxScripts.updateUISelector();
		}
	}
	
	/// <summary>
	/// Position and scale tween in parallel over the same 0.3 seconds with the same easing.
	/// </summary>
	private void moveAndScaleBox(GameObject obj, Vector3 targetPos, Vector3 targetScale) {
		baseScript.moveMenu(obj, targetPos, 0.3f, iTween.EaseType.easeInBack, "none", this.gameObject);
		baseScript.scaleMenu(obj, targetScale, 0.3f, iTween.EaseType.easeInBack, "none", this.gameObject);
	}
}
