/*
 * This entry state hides the tutorial-level UI, switches the GUI state machine to updating and
 * turns off touch controls. It then hands off to the spaceship landing state, makes Harry
 * invincible and marks the tutorial as played.
 */
using UnityEngine;

public class State_StartLevel_init : FSM_GameState
{
	StartLevelStateManager baseScript;

	public State_StartLevel_init ()
	{
	}

	void Awake ()
	{
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager> ();
	}

	public override void onActivate()
	{
		UIManager.Instance.hideUIElementsForTutorialLevel();
		UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
		LevelManager.Instance.activateTouchControls(false);
		baseScript.fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		GameManager.Instance.hasPlayedTutorial = true;

	}
	
	public override void onDeactivate()
	{

	}
}
