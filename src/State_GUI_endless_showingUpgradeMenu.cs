/*
 * Runs the endless-mode upgrade menu as a game state. Activating it freezes time, refreshes the
 * upgrade icons, slides in one or both player menus and points UI navigation at player 1's
 * selectors. Escape or the device menu button asks the state machine for
 * State_GUI_endless_updateGUI. Deactivating it raises closeMenuEvent, restores time, slides the
 * menus off-screen and puts every Harry back into play. uiScript is set in Awake and used by every
 * other method.
 */
using UnityEngine;

public class State_GUI_endless_showingUpgradeMenu : FSM_GameState
{
	private UIManager_endless uiScript;

	public static event EndlessUpgradeMenuEvents closeMenuEvent;

	public delegate void EndlessUpgradeMenuEvents();

	public State_GUI_endless_showingUpgradeMenu()
	{
	}

	private void Awake()
	{
		// Looks the object up by its exact name; if no object has that name, Find returns null and
		// GetComponent throws.
		this.uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	private void Update()
	{
		InControl.InputDevice activeDevice = InControl.InputManager.ActiveDevice;
		// Update still runs while timeScale is 0, so this check keeps working during the pause.
		if (Input.GetKeyUp(KeyCode.Escape) || activeDevice.MenuWasPressed)
		{
			this.uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();
		}
	}

	public override void onActivate()
	{
		// Time-scaled gameplay stops while the menu is open; onDeactivate sets the scale to 1, not
		// back to any earlier value.
		Time.timeScale = 0f;
		this.uiScript.upgradeMenuPlayer1.updateAllUpgradeIcons();
		this.uiScript.uiControllerManager.gameObject.SetActive(true);
		this.uiScript.vignetteForPauseObj.SetActive(true);
		this.uiScript.upgradeMenuPlayer1.gameObject.SetActive(true);
		this.uiScript.upgradeMenuPlayer2.gameObject.SetActive(true);
		// Only these two player modes get a layout; for any other value the menus are activated
		// but not moved.
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			this.uiScript.moveMenu(this.uiScript.upgradeMenuPlayer1.gameObject, new Vector3(0f, 0f, this.uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeInOutQuart, string.Empty, base.gameObject);
		}
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			this.uiScript.upgradeMenuPlayer2.updateAllUpgradeIcons();
			// The two menus sit at -upgradeMenuXOffset and +upgradeMenuXOffset; z keeps its
			// current local value, so only x and y animate over 0.3 seconds.
			this.uiScript.moveMenu(this.uiScript.upgradeMenuPlayer1.gameObject, new Vector3(-this.uiScript.upgradeMenuXOffset, 0f, this.uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeInOutQuart, string.Empty, base.gameObject);
			this.uiScript.moveMenu(this.uiScript.upgradeMenuPlayer2.gameObject, new Vector3(this.uiScript.upgradeMenuXOffset, 0f, this.uiScript.upgradeMenuPlayer2.transform.localPosition.z), 0.3f, iTween.EaseType.easeInOutQuart, string.Empty, base.gameObject);
		}
		// Navigation goes to player 1's selectors even in two-player mode.
		UIControllerManager.Instance.setUIContainer(this.uiScript.upgradeMenuPlayer1Selectors);
		LevelManager.Instance.activateDialogueAdvancer(false);
		LevelManager.Instance.activateTouchControls(false);
	}

	public override void onDeactivate()
	{
		// The null check skips the call when no handler is subscribed.
		if (closeMenuEvent != null)
		{
			closeMenuEvent();
		}
		this.uiScript.vignetteForPauseObj.SetActive(false);
		this.uiScript.levelTimeHasFinished = false;
		this.uiScript.uiControllerManager.gameObject.SetActive(false);
		Time.timeScale = 1f;
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			GameObject player1Menu = this.uiScript.upgradeMenuPlayer1.gameObject;
			// A y of -1500 drops the menu below the view, while x stays at its slide-in position.
			this.uiScript.moveMenu(player1Menu, new Vector3(0f, -1500f, player1Menu.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, player1Menu);
		}
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			this.uiScript.moveMenu(this.uiScript.upgradeMenuPlayer1.gameObject, new Vector3(-this.uiScript.upgradeMenuXOffset, -1500f, this.uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, this.uiScript.upgradeMenuPlayer1.gameObject);
			this.uiScript.moveMenu(this.uiScript.upgradeMenuPlayer2.gameObject, new Vector3(this.uiScript.upgradeMenuXOffset, -1500f, this.uiScript.upgradeMenuPlayer2.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, this.uiScript.upgradeMenuPlayer2.gameObject);
		}
		// Each Harry loses invincibility, gets x speed set to its walking speed and y speed set to
		// the gravity value, then enters the idle-with-aim state.
		foreach (HarryController harry in LevelManager.Instance.allHarryCtrlScripts)
		{
			harry.harryIsInvincible = false;
			harry.moveScript.currentXSpeed = harry.moveScript.getCurrentWalkingSpeed();
			harry.moveScript.currentYSpeed = harry.moveScript.gravity;
			harry.fsmManager.changeState<State_Harry_isIdleWithAim>();
		}
		// The dialogue advancer stays off both when opening and when closing, while touch controls
		// come back on.
		LevelManager.Instance.activateDialogueAdvancer(false);
		LevelManager.Instance.activateTouchControls(true);
	}
}
