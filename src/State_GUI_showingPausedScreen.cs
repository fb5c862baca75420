using UnityEngine;

/// <summary>
/// Pause menu of arcade and tutorial levels: play stops (State_Level_isPaused) until the back
/// button, Escape or the controller menu button resumes it; retry asks before it reloads.
/// </summary>
public class State_GUI_showingPausedScreen : FSM_GameState
{
	private bool justActivated;

	public override void onActivate()
	{
		justActivated = true;
		UIManager.Instance.activatePause(true);
		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.showPauseMenu("pause");

		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		UIControllerManager.Instance.setUIContainer(UIManager.Instance.pauseMenuSelectors);
		UIControllerManager.Instance.activate();

		UIManager.Instance.pauseBackButton.OnRelease += resumeLevel;
		MessageMenu.yesPressed += messageConfirmed;
		LevelManager.Instance.activateTouchControls(false);
	}

	public override void onDeactivate()
	{
		UIManager.Instance.pauseBackButton.OnRelease -= resumeLevel;
		MessageMenu.yesPressed -= messageConfirmed;

		UIManager.Instance.hidePauseMenu();
		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
		UIManager.Instance.activatePause(false);
		LevelManager.Instance.activateTouchControls(true);
	}

	void Update()
	{
		// The key that opened the menu this frame must not close it again.
		if (justActivated)
		{
			justActivated = false;
			return;
		}

		// While a message box is open, Escape answers the box instead.
		InControl.InputDevice activeDevice = InControl.InputManager.ActiveDevice;
		if ((Input.GetKeyUp(KeyCode.Escape) || activeDevice.MenuWasPressed) && !GameManager.Instance.isShowingMessageMenu)
		{
			resumeLevel();
		}
	}

	void resumeLevel()
	{
		UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
	}

	void messageConfirmed()
	{
		UIManager.Instance.callLevelReload();
	}
}
