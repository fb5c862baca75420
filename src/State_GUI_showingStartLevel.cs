/*
 * Both ways out of the mission box end in startLevel: the coroutine started on activation fires
 * after showMissionBoxFor seconds, and Update fires on a released confirm key or controller
 * button. The levelStarted flag lets only the first call start the countdown and hand over to the
 * HUD state of the current game mode; later calls return at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start of an arcade or endless level: the mission box names the level until a confirm key or
/// showMissionBoxFor seconds; then the countdown starts play and the HUD of the mode takes over.
/// </summary>
public class State_GUI_showingStartLevel : FSM_GameState
{
	public float showMissionBoxFor = 2f;

	private bool levelStarted;

	public override void onActivate()
	{
		// Cleared on every activation so that the guard in startLevel lets this activation through
		// again.
		levelStarted = false;
		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
		LevelManager.Instance.activateTouchControls(false);

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			UIManager.Instance.missionBoxText.text = GameManager.Instance.getMapName(GameManager.Instance.currentMapNumber);
		}
		else
		{
			// Pads to two digits, so level 7 shows as LEVEL 07.
			UIManager.Instance.missionBoxText.text = "LEVEL " + GameManager.Instance.currentLevelNumber.ToString("00");
		}
		UIManager.Instance.missionBoxIsVisible = true;
		UIManager.Instance.unhideAndScale(UIManager.Instance.missionBoxObj, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);

		StartCoroutine(startLevelAfter(showMissionBoxFor));
	}

	public override void onDeactivate()
	{
		UIManager.Instance.missionBoxIsVisible = false;
		UIManager.Instance.missionBoxObj.SetActive(false);
	}

	void Update()
	{
		InControl.InputDevice activeDevice = InControl.InputManager.ActiveDevice;
		// Any released controller button counts, not only a confirm button.
		if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || activeDevice.AnyButton.WasReleased)
		{
			startLevel();
		}
	}

	IEnumerator startLevelAfter(float time)
	{
		// Runs on scaled time, so a timeScale of 0 holds this wait.
		yield return new WaitForSeconds(time);
		startLevel();
	}

	void startLevel()
	{
		if (levelStarted)
		{
			return;
		}
		levelStarted = true;

		NotificationManager.Instance.callCountDownRoutine();
		LevelManager.Instance.activateTouchControls(true);
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			UIManager.Instance.fsmManager.changeState<State_GUI_endless_updateGUI>();
		}
		else
		{
			UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
		}
	}
}
