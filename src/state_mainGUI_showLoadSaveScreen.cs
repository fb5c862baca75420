/*
 * Runs the load/save overlay as a main-menu state: it points controller navigation at the
 * overlay's container, shows menu, vignette and difficulty group, and scales in; the close button
 * scales it out and then returns to the entrance-portal state.
 */
using UnityEngine;

public class state_mainGUI_showLoadSaveScreen : FSM_GameState {
	MainMenuBehaviour baseScript;
	bool userIsDeleted;
	bool isLoading;
	// Use this for initialization
	void Awake () {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate(){
		UIControllerManager.Instance.setUIContainer(baseScript.allSaveLoadMenuUIContainer);
		baseScript.loadSaveCloseButton.OnRelease+=hideLoadSaveMenu;
		baseScript.loadSaveMenuObj.SetActive(true);
		baseScript.vignetteHalfTransparent.SetActive(true);
		baseScript.difficultyGroupButton.gameObject.SetActive(true);
		baseScript.scaleMenu(baseScript.loadSaveMenuObj,Vector3.one,baseScript.overlayScaleMenuTime,iTween.EaseType.easeOutBack,"none",this.gameObject);
	}
	public override void onDeactivate(){
		// Unhooking here pairs with onActivate so close handlers never stack.
		baseScript.loadSaveCloseButton.OnRelease-=hideLoadSaveMenu;
		baseScript.loadSaveMenuObj.SetActive(false);
		baseScript.vignetteHalfTransparent.SetActive(false);
	}
	void hideLoadSaveMenu(){
		// disableLoadSaveMenu runs by name once the shrink finishes.
		baseScript.scaleMenu(baseScript.loadSaveMenuObj,Vector3.zero,baseScript.overlayScaleMenuTime,iTween.EaseType.easeInBack,"disableLoadSaveMenu",this.gameObject);
	}
	void disableLoadSaveMenu(){
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
}
