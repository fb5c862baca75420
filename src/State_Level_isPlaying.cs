/*
 * Playing state; entering it turns the level's alarm lights off.
 */
using UnityEngine;
using FullInspector;

public class State_Level_isPlaying : FSM_GameState {
	
	public override void onActivate () {
		LevelManager.Instance.turnOffAlarmLights ();
	}
	
	public override void onDeactivate () {
	}
}
