/*
 * Shows the level info overlay over a half transparent vignette by growing it from zero to full
 * scale. Closing shrinks it to zero, and once that tween ends the state switches to the mission
 * map. Deactivation then hides the overlay and vignette and unwires the close button.
 */
using UnityEngine;

public class State_mainGUI_showLevelInfo : FSM_GameState {
	
	private MainMenuBehaviour baseScript;
	
	public State_mainGUI_showLevelInfo() {}
	
	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate() {
		baseScript.levelInfoMenuCloseButton.OnRelease += closeMenu;
		baseScript.vignetteHalfTransparent.SetActive(true);
		baseScript.unhideAndScale(baseScript.levelInfoMenuObj, Vector3.zero, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInOutQuart, "none", this.gameObject);
	}

	public override void onDeactivate() {
		baseScript.levelInfoMenuCloseButton.OnRelease -= closeMenu;
		baseScript.vignetteHalfTransparent.SetActive(false);
		baseScript.levelInfoMenuObj.SetActive(false);
    }
	
	private void closeMenu() {
		// callMissionMapMenu is reached only through this string, so the method must keep that
		// name.
		baseScript.scaleMenu(baseScript.levelInfoMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "callMissionMapMenu", this.gameObject);

	}
	private void callMissionMapMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showMissionMapMenu>();
	}
}
