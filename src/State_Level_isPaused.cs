/*
 * Pausing freezes time with timeScale 0, sets the pauseIsOn flag that the input handlers check,
 * and hides touch controls. Leaving the state restores all three.
 */
using UnityEngine;

public class State_Level_isPaused : FSM_GameState {

	public override void onActivate () {	

		Time.timeScale = 0.0f;
		SettingsManager.Instance.pauseIsOn = true;
		LevelManager.Instance.activateTouchControls (false);
	}
	
	public override void onDeactivate () {
		Time.timeScale = 1.0f;
		SettingsManager.Instance.pauseIsOn = false;
		LevelManager.Instance.activateTouchControls (true);
	}
}
