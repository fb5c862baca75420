using UnityEngine;
using System.Collections;
using I2.Loc;

/// <summary>
/// Opening menu state. Each activation wires the portal buttons, closes the portal doors and
/// restarts the UI controller. Deactivation unwires only the button handlers.
/// </summary>
public class State_mainGUI_showEntrancePortal : FSM_GameState {
	private MainMenuBehaviour baseScript;
    private bool isAndroidTV;
		
	public State_mainGUI_showEntrancePortal() {
	}
	
	private void Awake() {
		// The MainMenuBehaviour sits two levels up, so this state object must stay a grandchild of
		// it in the hierarchy.
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	private void Start() {
        // Demo builds never show the review prompt.
        if (GameManager.Instance.demoMode)
        {
            return;
        }

        // Runs once per object lifetime in Start, not on every activation, so returning to the
        // portal does not ask again.
        Prime31.EtceteraAndroid.askForReview(3, 5, 48, "Enjoying the game?", "Please leave a review!", false);
	}
	
	public override void onActivate() {
		//enable the main buttons on the exterior portal
		baseScript.soundSFXOnOffButton.gameObject.SetActive(true);
		baseScript.musicOnOffButton.gameObject.SetActive(true);
		baseScript.loadSaveButton.gameObject.SetActive(true);

        //check if android tv
        #if UNITY_ANDROID
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // These are JNI calls, so this block is built for the Android player only.
        var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass ajc = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject UI_MODE_SERVICE = ajc.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");

        AndroidJavaObject uiModeManager = currentActivity.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);
        var UI_MODE_TYPE = uiModeManager.Call<int>("getCurrentModeType");
        
        AndroidJavaClass cfg = new AndroidJavaClass("android.content.res.Configuration");
        
        var UI_MODE_TYPE_TELEVISION = cfg.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

        // Compares the device's current UI mode type with the platform constant. isAndroidTV is
        // only ever set to true here and never reset.
        if(UI_MODE_TYPE_TELEVISION == UI_MODE_TYPE)
        {
            Debug.Log("ZALMEVEL~ Currently on AndroidTV");
            isAndroidTV = true;
        }
        #endif

        // Demo, tvOS and Android TV all hide the social, exit and account buttons. The else branch
        // turns social back on but leaves the exit and account buttons in their previous state.
        if (GameManager.Instance.demoMode || Application.platform == RuntimePlatform.tvOS || isAndroidTV)
        {
            baseScript.fbButton.gameObject.SetActive(false);
            baseScript.twitterButton.gameObject.SetActive(false);
            baseScript.exitButton.gameObject.SetActive(false);
            baseScript.googlePlayOnOffButton.gameObject.SetActive(false);
        }
		else
        {
			baseScript.fbButton.gameObject.SetActive(true);
			baseScript.twitterButton.gameObject.SetActive(true);
		}

		baseScript.difficultyGroupButton.gameObject.SetActive(true);

		//add the button press events
		baseScript.mainEnterButton.OnRelease += mainEnterButtonPressed;
		baseScript.soundSFXOnOffButton.OnRelease += toggleSoundSFXOnOff;
		baseScript.musicOnOffButton.OnRelease += toggleMusicOnOff;
		baseScript.loadSaveButton.OnRelease += showLoadSaveMenu;
        baseScript.customCtrlBtn.OnRelease += showCustomCtrlsMenu;
        baseScript.fbButton.OnRelease += callFBWebsite;
        baseScript.twitterButton.OnRelease += callTwitterWebsite;
        baseScript.languageBtn.OnRelease += showCustomLanguageMenu;
        baseScript.googlePlayOnOffButton.OnRelease += swapGooglPlayButtonState;
        baseScript.exitButton.OnRelease += showExitMenu;
        
		// The portal halves are re-enabled and closed on every activation because leaving through
		// the enter button moves them 1300 units off-screen.
		baseScript.deletePerformanceMenu();

        baseScript.portalTopObj.transform.parent.gameObject.SetActive(true);
        baseScript.portalBottomObj.transform.parent.gameObject.SetActive(true);
        baseScript.moveOutPlayButton();
        baseScript.moveOutBackButton();
        closeMainPortal();
        // Runs after the visibility block, and on Android TV it hides the account button again.
        setGooglePlayButtonState();
		
		//force UIControllerManager to restart, there is a bug where a few scroll rects are unresponsive at first
		//call a coroutine to trick it to double active after a short time interval
        StartCoroutine(activateUIControllerAfter());
	}

	/// <summary>
	/// The controller is turned off for one second and then back on. This makes the scroll rects
	/// register on the second activation.
	/// </summary>
	IEnumerator activateUIControllerAfter() {
        // Falls back to the singleton when the cached reference was never assigned.
        if (MainMenuBehaviour.Instance.uiControllerManager == null){
            MainMenuBehaviour.Instance.uiControllerManager = UIControllerManager.Instance;
        }

		MainMenuBehaviour.Instance.uiControllerManager.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);

        MainMenuBehaviour.Instance.uiControllerManager.gameObject.SetActive(true);
		
		// Runs only after the re-enable, so the container is set on the active controller.
		UIControllerManager.Instance.setUIContainer(baseScript.allPortalUIContainer);
	}

	/// <summary>
	/// Must mirror onActivate exactly. A missed removal would make the handler fire twice after the
	/// next activation.
	/// </summary>
	public override void onDeactivate() {
		baseScript.mainEnterButton.OnRelease -= mainEnterButtonPressed;
		baseScript.soundSFXOnOffButton.OnRelease -= toggleSoundSFXOnOff;
		baseScript.musicOnOffButton.OnRelease -= toggleMusicOnOff;
        baseScript.loadSaveButton.OnRelease -= showLoadSaveMenu;
        baseScript.customCtrlBtn.OnRelease -= showCustomCtrlsMenu;
        baseScript.fbButton.OnRelease -= callFBWebsite;
        baseScript.twitterButton.OnRelease -= callTwitterWebsite;
        baseScript.languageBtn.OnRelease -= showCustomLanguageMenu;
        baseScript.googlePlayOnOffButton.OnRelease -= swapGooglPlayButtonState;
        baseScript.exitButton.OnRelease -= showExitMenu;
	}

	private void setGooglePlayButtonState() {
        if (isAndroidTV){
            baseScript.googlePlayOnOffButton.gameObject.SetActive(false);
            return;
        }

		// The icon reflects the sign-in state as it is now. Signing in or out may finish later.
		if(_GameCenterManager.Instance.isPlayerAuthenticated()) {
			baseScript.googlePlayOnIconObj.SetActive(true);
			baseScript.googlePlayOffIconObj.SetActive(false);
		} else {
			baseScript.googlePlayOnIconObj.SetActive(false);
			baseScript.googlePlayOffIconObj.SetActive(true);
		}
	}

	private void swapGooglPlayButtonState() {
        if (GameManager.Instance.demoMode)
        {
            baseScript.googlePlayOnIconObj.SetActive(false);
            baseScript.googlePlayOffIconObj.SetActive(false);
            return;
        }

        // The icons flip before the sign-in or sign-out call. If that call fails, the icon shows
        // the wrong state until the next activation.
        if (_GameCenterManager.Instance.isPlayerAuthenticated())
        {
			baseScript.googlePlayOnIconObj.SetActive(false);
			baseScript.googlePlayOffIconObj.SetActive(true);
			_GameCenterManager.Instance.signOutGooglePlay();
		}
        else
        {
			baseScript.googlePlayOnIconObj.SetActive(true);
			baseScript.googlePlayOffIconObj.SetActive(false);
			_GameCenterManager.Instance.signInGooglePlay();
		}
	}

	private void callFBWebsite() {
		UIControllerManager.Instance.setFocusTo(baseScript.fbButton.gameObject);
		Application.OpenURL("https://www.facebook.com/dramelinstudios");
	}

	private void callTwitterWebsite() {
		UIControllerManager.Instance.setFocusTo(baseScript.twitterButton.gameObject);
		Application.OpenURL("https://twitter.com/_DrameLin_");
	}

	private void toggleSoundSFXOnOff() {
		UIControllerManager.Instance.setFocusTo(baseScript.soundSFXOnOffButton.gameObject);
		// A zero multiplier means muted. When turning sound off, the click plays before the pool
		// is disabled so it is still heard.
		if(GameManager.Instance.soundSFXMultiplier == 0) {
            baseScript.soundSFXOffIconObj.SetActive(false);
			GameManager.Instance.soundSFXMultiplier = 1;
			baseScript.soundSFXPoolObj.SetActive(true);
			SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
        } else {
			SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
			baseScript.soundSFXOffIconObj.SetActive(true);
			GameManager.Instance.soundSFXMultiplier = 0;
			baseScript.soundSFXPoolObj.SetActive(false);
        }
		
	}

	private void toggleMusicOnOff() {
		UIControllerManager.Instance.setFocusTo(baseScript.musicOnOffButton.gameObject);
		SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
		if(GameManager.Instance.musicMultiplier == 0) {
            baseScript.musicOffIconObj.SetActive(false);
			GameManager.Instance.musicMultiplier = 1;
			// Resumes the existing music source if there is one. Otherwise it starts new music and
			// keeps the source returned by playSoundMusic.
			if(baseScript.currentBGMusic != null) {
				baseScript.currentBGMusic.Play();
            } else {
				baseScript.currentBGMusic = SoundManager.Instance.playSoundMusic(baseScript.bgMusic, 1.0f);
            }
        } else {
            baseScript.musicOffIconObj.SetActive(true);
			GameManager.Instance.musicMultiplier = 0;
			if(baseScript.currentBGMusic != null) {
				baseScript.currentBGMusic.Pause();
			}
        }
	}

	private void mainEnterButtonPressed() {
		UIControllerManager.Instance.setFocusTo(baseScript.mainEnterButton.gameObject);
		SoundManager.Instance.playSoundUI(baseScript.portalDoorOpenSFX);
		baseScript.vignetteSolid.SetActive(false);
		openMainPortal();
	}
	
	public void openMainPortal() {
		// The top and bottom halves slide 1300 units apart. Only the top tween calls callMainMenu,
		// so the state changes once.
		baseScript.moveMenu(baseScript.portalTopObj,new Vector3(0,1300,0) ,baseScript.menuMoveInOutTime,iTween.EaseType.easeInBack, "callMainMenu", this.gameObject);
		baseScript.moveMenu(baseScript.portalBottomObj,new Vector3(0,-1300,0) ,baseScript.menuMoveInOutTime,iTween.EaseType.easeInBack, "none", this.gameObject);
	}
	
	private void callMainMenu() {
		baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu>();
	}
	
	private void showLoadSaveMenu() {
		UIControllerManager.Instance.setFocusTo(baseScript.loadSaveButton.gameObject);
		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<state_mainGUI_showLoadSaveScreen>();
	}
    private void showCustomCtrlsMenu()
    {
        UIControllerManager.Instance.setFocusTo(baseScript.customCtrlBtn.gameObject);
        SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
        baseScript.fsmScript.changeState<state_mainGUI_showCustomCtrlScreen>();
    }

    private void showCustomLanguageMenu() {
        UIControllerManager.Instance.setFocusTo(baseScript.languageBtn.gameObject);
        SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
        baseScript.fsmScript.changeState<State_mainGUI_showLanguageMenu>();
    }

    private void showExitMenu() {
        UIControllerManager.Instance.setFocusTo(baseScript.exitButton.gameObject);
        SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
        baseScript.fsmScript.changeState<State_mainGUI_showExitMenu>();
    }
	
	public void closeMainPortal() {
		// Closing returns both halves to the origin. Only the top tween hides the black cover.
		baseScript.moveMenu(baseScript.portalTopObj, Vector3.zero, baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBounce, "hideBlackCoverPlane", this.gameObject);
		baseScript.moveMenu(baseScript.portalBottomObj, Vector3.zero, baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBounce, "none", this.gameObject);
	}
	
	private void hideBlackCoverPlane() {
		baseScript.blackCoverObj.SetActive(false);
	}
	
	void Update() {
		// Escape quits the app outright while the portal state is active, with no exit prompt.
		if(Input.GetKeyUp("escape")) {
			Application.Quit();
		}
	}
}
