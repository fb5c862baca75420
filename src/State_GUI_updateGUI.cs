using UnityEngine;

/// <summary>
/// In-level HUD state of arcade and tutorial levels: it refreshes clock, score and coins every
/// frame and opens pause on Escape or the controller menu button.
/// </summary>
public class State_GUI_updateGUI : FSM_GameState
{
	private bool justActivated;

	public override void onActivate()
	{
		// Menu navigation is off during play; pause and the end screen switch it back on.
		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
		justActivated = true;
	}

	public override void onDeactivate()
	{
	}

	void Update()
	{
		// The key that closed the pause menu this frame must not open it again.
		if (justActivated)
		{
			justActivated = false;
		}
		else
		{
			InControl.InputDevice activeDevice = InControl.InputManager.ActiveDevice;
			if (Input.GetKeyUp(KeyCode.Escape) || activeDevice.MenuWasPressed)
			{
				// Touch controls are turned off before pause opens, so touches go to the menu instead.
				LevelManager.Instance.activateTouchControls(false);
				UIManager.Instance.fsmManager.changeState<State_GUI_showingPausedScreen>();
				return;
			}
		}
		UIManager.Instance.updateHUD();
	}
}
