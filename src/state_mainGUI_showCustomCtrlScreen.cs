/*
 * Runs the custom-controls overlay as a main-menu state: activation points controller navigation
 * at the overlay, focuses Save as the exit selector, hooks the two buttons and scales the menu in.
 * Save writes settings to the active slot, scales out, then switches to the entrance-portal state;
 * Back only resets keys.
 */
using UnityEngine;

public class state_mainGUI_showCustomCtrlScreen : FSM_GameState {
	MainMenuBehaviour baseScript;

	// Use this for initialization
	void Awake () {
		// The MainMenuBehaviour must sit on this object's grandparent.
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate(){
		UIControllerManager.Instance.setUIContainer(MainMenuBehaviour.Instance.allCustomCtrlUIContainer);
		UIControllerSelector saveSelScript=(UIControllerSelector)baseScript.customCtrlSaveBtn.gameObject.GetComponent("UIControllerSelector");
		UIControllerManager.Instance.currentExitScript=saveSelScript;
		UIControllerManager.Instance.setSelectorTo(saveSelScript,0);
		baseScript.customCtrlBackBtn.OnRelease+=resetKeys;
		baseScript.customCtrlSaveBtn.OnRelease+=saveSettingsPressed;
		baseScript.customCtrlMenuObj.SetActive(true);
		baseScript.vignetteHalfTransparent.SetActive(true);
		baseScript.scaleMenu(baseScript.customCtrlMenuObj,Vector3.one,baseScript.overlayScaleMenuTime,iTween.EaseType.easeOutBack,"none",this.gameObject);
	}
	public override void onDeactivate(){
		// Removing the handlers added in onActivate stops them stacking across repeated
		// activations.
		baseScript.customCtrlBackBtn.OnRelease-=resetKeys;
		baseScript.customCtrlSaveBtn.OnRelease-=saveSettingsPressed;
		baseScript.customCtrlMenuObj.SetActive(false);
		baseScript.vignetteHalfTransparent.SetActive(false);
	}
	void resetKeys(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		GameManager.Instance.resetCustomKeys();	
		// Each slot redraws its label so the reset defaults show at once.
		foreach(CustomCtrlSlotBehaviour script in MainMenuBehaviour.Instance.allCtrlScripts){
			script.updateButtonText();
		}
	}
	void hideMenu(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		// The string names the method called on this object when the shrink ends, so it must stay
		// in step with disableMenu.
		baseScript.scaleMenu(baseScript.customCtrlMenuObj,Vector3.zero,baseScript.overlayScaleMenuTime,iTween.EaseType.easeInBack,"disableMenu",this.gameObject);
	}
	void disableMenu(){
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
	void saveSettingsPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		GameManager.Instance.saveSettings(((int)GameManager.Instance.currentActivatedSaveSlot));
		hideMenu();
	}
}
