/*
 * Endless pause state whose hooks leave time scale and flags unchanged.
 */
using UnityEngine;

public class State_Level_isPaused_endless : FSM_GameState {

	public override void onActivate () { }
	
	public override void onDeactivate () { }
}
