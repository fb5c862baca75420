/*
 * Endless level start: sets the base combo time, then moves straight to the endless playing state
 * without running the base setup.
 */
using UnityEngine;

public class State_Level_init_endless : State_Level_init {

	public override void onActivate () {
		GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
		LevelManager.Instance.fsmManager.changeState<State_Level_isPlaying_endless> ();
	}
	
	public override void onDeactivate () {		
	}
}
