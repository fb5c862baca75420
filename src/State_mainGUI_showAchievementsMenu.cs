/*
 * Shows the achievements overlay by growing it from zero to full scale. Closing shrinks it back to
 * zero, and only when that shrink ends does the menu state machine switch to the main menu.
 */
using UnityEngine;

public class State_mainGUI_showAchievementsMenu : FSM_GameState {
	
	private MainMenuBehaviour baseScript;
	
	public State_mainGUI_showAchievementsMenu() {
	}
	
	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate() {
		baseScript.achievementsCloseButton.OnRelease += closeMenu;
		baseScript.unhideAndScale(baseScript.achievementsMenuObj, Vector3.zero, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInOutQuart, "none", this.gameObject);
    }
	
	public override void onDeactivate() {
		baseScript.achievementsCloseButton.OnRelease -= closeMenu;
	}
	
	private void closeMenu() {
		// The string names callMainMenu below. The state change runs only through that name once
		// the tween ends, so the method must keep it.
		baseScript.scaleMenu(baseScript.achievementsMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "callMainMenu", this.gameObject);
	}

	private void callMainMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showMainMenu>();
	}
}
