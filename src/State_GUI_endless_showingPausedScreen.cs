using UnityEngine;

/// <summary>
/// Pause menu of an endless level: game time stops until the back button, Escape or the
/// controller menu button closes it; closing raises closeMenuEvent, on which EndlessWaves
/// restarts a wave break that the pause cut off.
/// </summary>
public class State_GUI_endless_showingPausedScreen : FSM_GameState
{
	private UIManager_endless uiScript;
	private bool justActivated;

	/// <summary>
	/// Raised after the HUD has taken over again, so a listener may change the GUI state.
	/// </summary>
	public static event EndlessPauseMenuEvents closeMenuEvent;

	public delegate void EndlessPauseMenuEvents();

	void Awake()
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	public override void onActivate()
	{
		justActivated = true;
		// Coroutines on scaled time wait while the menu is open; the waits of the menu are real.
		Time.timeScale = 0f;
		uiScript.activatePause(true);
		uiScript.vignetteForPauseObj.SetActive(true);
		uiScript.hideAllEndPauseMenuContents();
		uiScript.showPauseMenu("pause");

		uiScript.uiControllerManager.gameObject.SetActive(true);
		UIControllerManager.Instance.setUIContainer(uiScript.pauseMenuSelectors);
		UIControllerManager.Instance.activate();

		uiScript.pauseBackButton.OnRelease += closeMenu;
		MessageMenu.yesPressed += messageConfirmed;
		LevelManager.Instance.activateTouchControls(false);
		LevelManager.Instance.activateDialogueAdvancer(false);
	}

	public override void onDeactivate()
	{
		uiScript.pauseBackButton.OnRelease -= closeMenu;
		MessageMenu.yesPressed -= messageConfirmed;

		uiScript.hidePauseMenu();
		uiScript.vignetteForPauseObj.SetActive(false);
		uiScript.uiControllerManager.gameObject.SetActive(false);
		Time.timeScale = 1f;
		uiScript.activatePause(false);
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
			closeMenu();
		}
	}

	void closeMenu()
	{
		uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();
		if (closeMenuEvent != null)
		{
			closeMenuEvent();
		}
	}

	void messageConfirmed()
	{
		uiScript.callLevelReload();
	}
}
