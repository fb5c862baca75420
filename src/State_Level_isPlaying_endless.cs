/*
 * Endless playing state whose hooks do nothing on entry or exit.
 */
using UnityEngine;
using FullInspector;

public class State_Level_isPlaying_endless : FSM_GameState {

	public override void onActivate () {
	}
	
	public override void onDeactivate () {
	}
}
