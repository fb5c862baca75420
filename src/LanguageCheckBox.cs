/*
 * Drives a language toggle's on and off visuals and state; turning on also switches the
 * localization's current language.
 */
using UnityEngine;
using I2.Loc;

public class LanguageCheckBox : MonoBehaviour {
	public string languageName;
	public tk2dUIToggleButton toggleBtn;
	public void turnOff(){
		toggleBtn.onStateGO.SetActive(false);
		toggleBtn.offStateGO.SetActive(true);
		toggleBtn.IsOn=false;
	}
	public void turnOn(){
		
		// An unavailable language leaves everything unchanged.
		if(LocalizationManager.HasLanguage(languageName)){
			LocalizationManager.CurrentLanguage=languageName;
			toggleBtn.onStateGO.SetActive(true);
			toggleBtn.offStateGO.SetActive(false);
			toggleBtn.IsOn=true;
		}
		
	}
}
