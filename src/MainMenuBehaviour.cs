/*
 * Gathers the main menu scene's objects in one place that the menu states reach through the static
 * Instance, and provides the tweens and small screen updates those states share. Awake records
 * where the play, back and home buttons stand, and every later move in or out is measured from
 * those spots. Start waits one frame before showing the saved difficulty, sound and music
 * settings. All tweens here ignore the time scale and take a method name and a target to call when
 * done. hideLevelsMenu reads fsmScript's current state to step back from the mission map to the
 * arcade main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// Holds every object of the main menu scene and the tweens the menu states share. The states sit
/// on the children of fsmScript's GameObject, which is a child of this one.
/// </summary>
public class MainMenuBehaviour : MonoBehaviour {

	/// <summary>
	/// Set in each Awake with no check for an existing one, so the newest menu in the scene
	/// replaces it.
	/// </summary>
	public static MainMenuBehaviour Instance { get; private set; }

	[Header("STATE MACHINE")]
	public FSM_StateManager fsmScript;
	public UIControllerManager uiControllerManager;
	/// <summary>
	/// Used for every move of the play, back and home buttons; overlayScaleMenuTime is the scale-in
	/// time of the message menu and the level info button.
	/// </summary>
	public float menuMoveInOutTime = 0.3f;
	public float overlayScaleMenuTime = 0.2f;

	[Header("ENTRANCE PORTAL")]
	public GameObject portalTopObj;
	public GameObject portalBottomObj;
	public GameObject blackCoverObj;
	public GameObject vignetteSolid;
	public GameObject vignetteHalfTransparent;
	public tk2dUIItem mainEnterButton;
	public tk2dUIItem soundSFXOnOffButton;
	public GameObject soundSFXOffIconObj;
	public GameObject soundSFXPoolObj;
	public tk2dUIItem musicOnOffButton;
	public GameObject musicOffIconObj;
	public tk2dUIItem loadSaveButton;
	public tk2dUIItem customCtrlBtn;
	public tk2dUIItem languageBtn;
	public tk2dUIItem fbButton;
	public tk2dUIItem twitterButton;
	public tk2dUIItem exitButton;
	public tk2dUIItem googlePlayOnOffButton;
	public GameObject googlePlayOnIconObj;
	public GameObject googlePlayOffIconObj;
	public tk2dUIToggleButtonGroup difficultyGroupButton;
	public List<UIControllerSelector> allPortalUIContainer = new List<UIControllerSelector>();

	[Header("SHARED BUTTONS")]
	public tk2dUIItem backButton;
	public UIControllerSelector backButtonSel;
	public tk2dUIItem homeButton;
	public UIControllerSelector homeButtonSel;
	public tk2dUIItem playButton;
	public UIControllerSelector playButtonSel;
	// Back, home and play buttons slide this far from where they stand at start when moved out.
	public Vector3 buttonMoveOutOffset = new Vector3(0, -400, 0);
	public GameObject messageMenuPrefab;

	[Header("GAME TYPE MENU")]
	public GameObject gameTypeMenuObj;
	public tk2dUIItem gameTypeArcadeSelectBtn;
	public tk2dUIItem gameTypeEndlessSelectBtn;
	public UIControllerSelector gameTypeMenuLeftSel;
	public UIControllerSelector gameTypeMenuRightSel;
	public GameTypeRotationBehaviour[] gameTypeAllBoxScripts;
	public Transform[] gameTypeAllTargetObjs;
	public List<UIControllerSelector> allGameTypeMenuUIContainer = new List<UIControllerSelector>();
	public GameObject upperRightCoinsObj;

	[Header("ARCADE MAIN MENU AND MISSION MAP")]
	public GameObject mainMenuObj;
	// Indexed by map number (1 to 5), like GameManager.allMapUnlocks; entry 0 is not a map.
	public Transform[] allMissionButtons;
	public List<UIControllerSelector> allMainMenuUIContainer = new List<UIControllerSelector>();
	public tk2dUIItem achievementsButton;
	public GameObject levelsMenuObj;
	public LevelButtonBehavoiur[] allLevelButtonScripts;
	public List<UIControllerSelector> allMissionMapUIContainer = new List<UIControllerSelector>();
	public tk2dUIItem levelInfoButton;
	public GameObject performanceMenuPrefab;
	/// <summary>
	/// Empty means no level is chosen; hideLevelsMenu sets it back to empty.
	/// </summary>
	[HideInInspector] public string currentLevelToLoad = string.Empty;

	[Header("LEVEL INFO AND ACHIEVEMENTS")]
	public GameObject levelInfoMenuObj;
	public tk2dUIItem levelInfoMenuCloseButton;
	public tk2dTextMesh levelInfoLevelText;
	public tk2dTextMesh levelInfoHighscoreText;
	public tk2dTextMesh levelInfoBestTimeText;
	public tk2dTextMesh levelInfoHighestComboText;
	public GameObject achievementsMenuObj;
	public tk2dUIItem achievementsCloseButton;

	[Header("ENDLESS MENU")]
	public GameObject EndlessMapMenuObj;
	public GameObject EndlessDifficultyObj;
	public MissionButtonBehaviour[] endlessAllMissionBtnScripts;
	public List<UIControllerSelector> allEndlessMenuUIContainer = new List<UIControllerSelector>();
	public GameObject unlockMapsText;
	public tk2dUIItem endlessMenuHardBtn;
	public tk2dUIItem endlessMenuNormalBtn;
	public tk2dUIItem endlessMenuLeaderboardBtn;
	public tk2dTextMesh endlessMenuHighescoreText;
	public tk2dTextMesh endlessMenuHighestWaveText;
	public tk2dTextMesh endlessMenuBestTimeText;
	public tk2dTextMesh endlessMenuMapNameText;
	public tk2dTextMesh endlessMenuMapNumberText;
	public tk2dTextMesh endlessMenuPlayerInfoText;
	public tk2dTextMesh endlessMenuWorldRankText;
	public GameObject endlessMenuWorldRankOnObj;
	public GameObject endlessMenuWorldRankOfflineObj;
	public GameObject endlessMenuWorldRankLoadingObj;
	public tk2dTextMesh endlessMenuFriendRankText;
	public GameObject endlessMenuFriendRankOnObj;
	public GameObject endlessMenuFriendRankOfflineObj;
	public GameObject endlessMenuFriendRankLoadingObj;
	public GameObject endlessLeaderboardPrefab;
	public GameObject endlessLeaderboardLoadingObj;
	public GameObject endlessLeaderbaordOfflineObj;

	[Header("OVERLAY MENUS")]
	public GameObject languageMenuObj;
	public tk2dUIItem languageCloseBtn;
	public tk2dUIItem languageEnglishBtn;
	public tk2dUIItem languageFrenchBtn;
	public tk2dUIItem languageSpanishBtn;
	public tk2dUIItem languageMexicoBtn;
	public tk2dUIItem languageGermanBtn;
	public tk2dUIItem languageRussianBtn;
	public tk2dUIItem languagePolishBtn;
	public tk2dUIItem languageChineseBtn;
	public tk2dUIItem languageJapaneseBtn;
	public LanguageCheckBox[] allLanguageCheckBoxScripts;
	public List<UIControllerSelector> allLanguageMenuUIContainer = new List<UIControllerSelector>();
	public GameObject customCtrlMenuObj;
	public tk2dUIItem customCtrlBackBtn;
	public tk2dUIItem customCtrlSaveBtn;
	public CustomCtrlSlotBehaviour[] allCtrlScripts;
	public List<UIControllerSelector> allCustomCtrlUIContainer = new List<UIControllerSelector>();
	public GameObject loadSaveMenuObj;
	public tk2dUIItem loadSaveCloseButton;
	public List<UIControllerSelector> allSaveLoadMenuUIContainer = new List<UIControllerSelector>();

	[Header("SOUNDS")]
	public AudioSource bgMusic;
	public AudioSource currentBGMusic;
	public AudioSource selectButtonSFX;
	public AudioSource toggleButtonSFX;
	public AudioSource backButtonSFX;
	public AudioSource swipeSFX;
	public AudioSource portalDoorOpenSFX;
	public AudioSource portalDoorCloseSFX;

	/// <summary>
	/// Where each button stands when the scene starts, recorded in Awake; moving in always returns
	/// it here, wherever a tween left it.
	/// </summary>
	private Vector3 playButtonInPos;
	private Vector3 backButtonInPos;
	private Vector3 homeButtonInPos;

	void Awake() {
		Instance = this;
		// The buttons stand where they show; moving out slides them off by buttonMoveOutOffset.
		playButtonInPos = playButton.transform.localPosition;
		backButtonInPos = backButton.transform.localPosition;
		homeButtonInPos = homeButton.transform.localPosition;
	}

	void Start() {
		// One frame later every Start has run, GameManager's loadSettings too, so the difficulty
		// group and the sound and music icons show the saved settings.
		StartCoroutine(showSavedSettings());
	}

	IEnumerator showSavedSettings() {
		yield return null;
		// The difficulty enum's number is used as the toggle group's index, so the enum's order
		// must match the order of the group's buttons.
		difficultyGroupButton.SelectedIndex = (int)GameManager.Instance.currentLevelDifficulty;
		// A zero multiplier means muted, as the portal's toggles set it.
		bool soundIsOff = GameManager.Instance.soundSFXMultiplier == 0;
		// A zero sound multiplier shows the off icon and hides the SFX pool; any other value does
		// the opposite, while music has only its off icon to switch.
		soundSFXOffIconObj.SetActive(soundIsOff);
		soundSFXPoolObj.SetActive(!soundIsOff);
		musicOffIconObj.SetActive(GameManager.Instance.musicMultiplier == 0);
	}

	#region Tweens
	public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller) {
		// Forwards every argument unchanged, so a move from here tweens the local position and
		// still plays while the game is paused.
		ItweenHelpers.moveMenu(menuToMove, position, moveTime, inputEasyType, onCompleteCall, objectCaller);
	}

	public void scaleMenu(GameObject menuToScale, Vector3 scaleAmount, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller) {
		// Unlike unhideAndScale this neither activates the object nor sets a start scale; it
		// tweens from whatever local scale the object has now.
		iTween.ScaleTo(menuToScale, iTween.Hash("scale", scaleAmount, "islocal", true, "time", scaleTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}

	public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller) {
		// The object is turned on and set to scaleFrom before the tween, so even a hidden object
		// of any size grows from that scale.
		ItweenHelpers.unhideAndScale(inputObj, scaleFrom, scaleTo, scaleTime, inputEasyType, onCompleteCall, objectCaller);
	}

	public void moveInPlayButton() {
		moveMenu(playButton.gameObject, playButtonInPos, menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}

	public void moveOutPlayButton() {
		// The out spot is the recorded spot plus the offset, e.g. a button recorded at (0, -300,
		// 0) goes to (0, -700, 0) with the default offset; easeInBack pulls back a little before
		// leaving.
		moveMenu(playButton.gameObject, playButtonInPos + buttonMoveOutOffset, menuMoveInOutTime, iTween.EaseType.easeInBack, "none", gameObject);
	}

	// Home travels with back: the menus that offer one offer both.
	public void moveInBackButton() {
		moveMenu(backButton.gameObject, backButtonInPos, menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
		moveMenu(homeButton.gameObject, homeButtonInPos, menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}

	public void moveOutBackButton() {
		moveMenu(backButton.gameObject, backButtonInPos + buttonMoveOutOffset, menuMoveInOutTime, iTween.EaseType.easeInBack, "none", gameObject);
		// Both buttons slide by the same offset, each from its own recorded spot.
		moveMenu(homeButton.gameObject, homeButtonInPos + buttonMoveOutOffset, menuMoveInOutTime, iTween.EaseType.easeInBack, "none", gameObject);
	}
	#endregion

	#region Menus
	public void showMessageMenu(string headline, string info, MessageMenu.messageType type) {
		// The prefab is kept inactive, so the copy's OnEnable sees the type set here.
		GameObject menuObj = Instantiate(messageMenuPrefab);
		// The copy must carry a MessageMenu with its headline and info text meshes set.
		MessageMenu menuScript = menuObj.GetComponent<MessageMenu>();
		menuScript.headlineText.text = headline;
		menuScript.infoText.text = info;
		menuScript.currentMessageType = type;
		// An active prefab makes the copy run OnEnable inside Instantiate, before the type was
		// set, so the buttons are brought up to date here.
		if (menuObj.activeSelf) {
			menuScript.updateButtonVisibility();
		}
		// MessageMenu shrinks back from 0.8 when it closes.
		unhideAndScale(menuObj, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}

	public void showLevelInfoButton() {
		// Only a hidden button is scaled in, so a repeated call does not restart it from zero
		// size.
		if (!levelInfoButton.gameObject.activeSelf) {
			unhideAndScale(levelInfoButton.gameObject, Vector3.zero, Vector3.one, overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
		}
	}

	public void updateLevelInfoTab(int levelNumber) {
		// levelNumber indexes allLevelAchievements directly and must be within it.
		LevelAchievements achievements = GameManager.Instance.allLevelAchievements[levelNumber];
		// Padded texts: level 7 shows "07" and a highest combo of 12 shows "012"; the best time
		// goes through getFormatedTimer.
		levelInfoLevelText.text = levelNumber.ToString("00");
		levelInfoHighscoreText.text = achievements.Highscore.ToString();
		levelInfoBestTimeText.text = getFormatedTimer(achievements.BestTime);
		levelInfoHighestComboText.text = achievements.HighestCombo.ToString("D3");
	}

	/// <summary>
	/// Takes the level grid away and forgets the chosen level. From the mission map this goes back
	/// to the arcade main menu.
	/// </summary>
	public void hideLevelsMenu() {
		levelsMenuObj.SetActive(false);
		levelInfoButton.gameObject.SetActive(false);
		// With no level chosen, the play button leaves the screen and the controller's current
		// selection is cleared.
		currentLevelToLoad = string.Empty;
		moveOutPlayButton();
		UIControllerManager.Instance.currentSelX = null;
		// Outside the mission map the state machine keeps its current state.
		if (fsmScript.currentState is State_mainGUI_showMissionMapMenu) {
			fsmScript.changeState<State_mainGUI_showMainMenu>();
		}
	}

	// The map buttons of the arcade menu: the current map is lit, locked maps show their lock.
	public void updateMissionButtons() {
		// Starts at 1 since entry 0 is no map; entries without a MissionButtonBehaviour are
		// skipped, and only the button whose index equals currentMapNumber is turned on.
		for (int i = 1; i < allMissionButtons.Length; i++) {
			MissionButtonBehaviour missionScript = allMissionButtons[i].GetComponent<MissionButtonBehaviour>();
			if (missionScript == null) continue;
			if (i == GameManager.Instance.currentMapNumber) {
				missionScript.turnOn();
			} else {
				missionScript.turnOff();
			}
		}
	}

	public void deletePerformanceMenu() {
		// Loops over a copy of allOpenMenus, so the loop does not depend on the list staying
		// unchanged while menus are destroyed.
		foreach (PerformanceMenu menu in PerformanceMenu.allOpenMenus.ToArray()) {
			Destroy(menu.gameObject);
		}
	}

	public void playDifficultySwitch() {
		SoundManager.Instance.playSoundUI(toggleButtonSFX);
	}

	// Texts that a Localize component shows are set again in the language just chosen.
	public void updateLanguageText() {
		LocalizationManager.LocalizeAll();
	}
	#endregion

	// Seconds as minutes and seconds, 83.4 gives "01:23".
	public string getFormatedTimer(float seconds) {
		// Negative time shows "00:00" and fractions are cut, not rounded; minutes are not capped,
		// so 3725 seconds gives "62:05".
		int wholeSeconds = seconds > 0 ? (int)seconds : 0;
		return (wholeSeconds / 60).ToString("00") + ":" + (wholeSeconds % 60).ToString("00");
	}
}
