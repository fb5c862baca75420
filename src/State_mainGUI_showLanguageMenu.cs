/*
 * Shows the language overlay and applies a language as soon as its button is pressed. Activation
 * hands the UI controller this screen's container, with the close button as both the current and
 * the exit selector. It then wires one handler per language and scales the overlay in. Each
 * language handler sets the localization manager's current language, refreshes the check boxes and
 * has MainMenuBehaviour update its text. Closing saves settings, shrinks the overlay and returns
 * to the entrance portal.
 */
using UnityEngine;
using I2.Loc;

public class State_mainGUI_showLanguageMenu : FSM_GameState {
	
	private MainMenuBehaviour baseScript;
	
	public State_mainGUI_showLanguageMenu() {
	}
	
	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
        // Needs baseScript from the line above. It marks the check box of the language that is
        // already current when the object wakes.
        updateLanguageCheckboxes();
	}
	
	public override void onActivate() {
        //show the new UIController contianer
		UIControllerManager.Instance.setUIContainer(MainMenuBehaviour.Instance.allLanguageMenuUIContainer);

		// The close button's selector becomes the starting focus and is also registered as the
		// exit selector.
		UIControllerSelector closeSelScript = baseScript.languageCloseBtn.gameObject.GetComponent<UIControllerSelector>();

		UIControllerManager.Instance.currentSelScript = closeSelScript;
		UIControllerManager.Instance.currentExitScript = closeSelScript;
		// Called only after both selectors are assigned.
		UIControllerManager.Instance.activate();
		
		baseScript.languageCloseBtn.OnRelease += saveSettings;
        baseScript.languageEnglishBtn.OnRelease += switchToEnglish;
        baseScript.languageGermanBtn.OnRelease += switchToGerman;
        baseScript.languageJapaneseBtn.OnRelease += switchToJapanese;
        baseScript.languageChineseBtn.OnRelease += switchToChinese;
        baseScript.languageFrenchBtn.OnRelease += switchToFrench;
        baseScript.languagePolishBtn.OnRelease += switchToPolish;
        baseScript.languageSpanishBtn.OnRelease += switchToSpanish;
        baseScript.languageMexicoBtn.OnRelease += switchToMexican;
        baseScript.languageRussianBtn.OnRelease += switchToRussian;

        baseScript.languageMenuObj.SetActive(true);
        baseScript.vignetteHalfTransparent.SetActive(true);
		// Scales toward full size. After a close the object sits at zero scale, so on reopening it
		// grows from zero.
		baseScript.scaleMenu(baseScript.languageMenuObj, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", this.gameObject);

        // Refreshes again in case the current language changed since Awake.
        updateLanguageCheckboxes();
    }
	
	/// <summary>
	/// Hides the overlay and half vignette at once. The closing shrink has already finished,
	/// because the state change comes from its completion call.
	/// </summary>
	public override void onDeactivate() {
		baseScript.languageCloseBtn.OnRelease -= saveSettings;
        baseScript.languageEnglishBtn.OnRelease -= switchToEnglish;
        baseScript.languageGermanBtn.OnRelease -= switchToGerman;
        baseScript.languageJapaneseBtn.OnRelease -= switchToJapanese;
        baseScript.languageChineseBtn.OnRelease -= switchToChinese;
        baseScript.languageFrenchBtn.OnRelease -= switchToFrench;
        baseScript.languagePolishBtn.OnRelease -= switchToPolish;
        baseScript.languageSpanishBtn.OnRelease -= switchToSpanish;
        baseScript.languageMexicoBtn.OnRelease -= switchToMexican;
        baseScript.languageRussianBtn.OnRelease -= switchToRussian;

        baseScript.languageMenuObj.SetActive(false);
        baseScript.vignetteHalfTransparent.SetActive(false);
	}

    /// <summary>
    /// Works in two passes: first every box turns off, then each box whose languageName exactly
    /// equals the current language turns on. If none match, every box stays off. If several share
    /// the name, all of them turn on.
    /// </summary>
    private void updateLanguageCheckboxes()
    {
        foreach (LanguageCheckBox script in baseScript.allLanguageCheckBoxScripts)
        {
            script.turnOff();
        }

        foreach (LanguageCheckBox script in baseScript.allLanguageCheckBoxScripts)
        {
            if (script.languageName == LocalizationManager.CurrentLanguage)
            {
                script.turnOn();
            }
        }
    }

    /// <summary>
    /// Each switch sets the language first, so both the check box pass and updateLanguageText read
    /// the new value.
    /// </summary>
    private void switchToPolish()
    {
        LocalizationManager.CurrentLanguage = "Polish";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToChinese()
    {
        LocalizationManager.CurrentLanguage = "Chinese";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToRussian()
    {
        LocalizationManager.CurrentLanguage = "Russian";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToMexican()
    {
        // The value set here is "Mexico", not the method's word. A check box lights only if its
        // languageName is exactly this string.
        LocalizationManager.CurrentLanguage = "Mexico";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToSpanish()
    {
        LocalizationManager.CurrentLanguage = "Spanish";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToFrench()
    {
        LocalizationManager.CurrentLanguage = "French";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToEnglish()
    {
        LocalizationManager.CurrentLanguage = "English";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToGerman()
    {
        LocalizationManager.CurrentLanguage = "German";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    private void switchToJapanese()
    {
        LocalizationManager.CurrentLanguage = "Japanese";
        updateLanguageCheckboxes();
        baseScript.updateLanguageText();
    }

    /// <summary>
    /// disableMenu is called by name when the shrink ends, so the state change waits for the
    /// overlay to reach zero scale.
    /// </summary>
    private void hideMenu()
    {
        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
        baseScript.scaleMenu(baseScript.languageMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "disableMenu", this.gameObject);
    }
	
	private void disableMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
    }

    /// <summary>
    /// The select sound plays twice, here and in hideMenu. The language itself changes at press
    /// time, and this is the only path in this class that saves settings.
    /// </summary>
    private void saveSettings()
    {
        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
        GameManager.Instance.saveSettings(1);
        hideMenu();
    }
}
