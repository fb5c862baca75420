/*
 * Holds the scene's single in-level interface. HUD texts and icons are refreshed from
 * LevelManager, and the tutorial dialogue box is fed from WaveManager's XML line lists. The pause
 * and end menus slide in on one shared object, and message boxes are made from a prefab.
 * Per-player widgets are picked by player number through one clamped index, so one-player layouts
 * with single slots work too. Screen changes go through the GUI state machine, and pausing goes
 * through LevelManager's state machine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The in-level interface of every level: HUD, dialogue box, pause menu and arcade end screen
/// parts, and the GUI state machine (fsmManager) that switches between them.
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so every static call reaches the
	/// same object.
	/// </summary>
	public static UIManager Instance { get; private set; }

	[Header("SETUP")]
	public FSM_StateManager fsmManager;
	public UIControllerManager uiControllerManager;
	public string mainMenuSceneName = "mainMenu";
	public GameObject messageMenuPrefab;
	public GameObject messageMenuDemoPrefab;

	[Header("HUD")]
	public tk2dTextMesh levelTimerText;
	public tk2dTextMesh[] allScoreTexts;
	public tk2dTextMesh[] allCoinsTexts;
	public tk2dTextMesh[] allHealthTexts;
	public tk2dSpriteAnimator[] allWeaponIcons;
	public Transform fireButton_up;
	public PowerupButtonBehaviour[] allPowerupButtons;
	public GameObject comboPerkObj;
	public GameObject comboNotificationMover;
	public tk2dTextMesh comboCounterText;
	public GameObject comboExtraNotificationMover;
	public tk2dTextMesh comboExtraNotificationText;
	public float comboNotificationTime = 1.5f;

	[Header("START OF LEVEL")]
	public GameObject missionBoxObj;
	public tk2dTextMesh missionBoxText;

	[Header("DIALOGUE")]
	public GameObject bigHarryMoverObj;
	public GameObject bigScientistMoverObj;
	public GameObject dialogueBoxObj;
	public tk2dTextMesh dialogueNameText;
	public tk2dTextMesh dialogueText;

	[Header("PAUSE MENU")]
	public GameObject endPauseMenuObj;
	public GameObject pauseMenuElementsObj;
	public tk2dUIItem pauseBackButton;
	public List<UIControllerSelector> pauseMenuSelectors = new List<UIControllerSelector>();

	[Header("END SCREEN")]
	public tk2dUIItem homeButton;
	public tk2dUIItem reloadButton;
	public tk2dUIItem nextButton;
	public tk2dUIItem soundSFXButton;
	public UIControllerSelector homeSelector;
	public UIControllerSelector retrySelector;
	public UIControllerSelector nextSelector;
	public List<UIControllerSelector> inGameUIContainer = new List<UIControllerSelector>();
	public GameObject levelScoreMenuObj;
	public tk2dSpriteAnimator levelScoreMenuBorderAnim;
	public tk2dTextMesh levelScoreMenuLevelText;
	public tk2dTextMesh levelScoreMenuMapText;
	public tk2dTextMesh levelScoreMenuExtraText;
	public tk2dTextMesh levelScoreMenuCoinText;
	public GenRotateAnim levelScoreMenuBGEffectScript;
	public tk2dSpriteAnimator levelScoreMenuBGEffectWeaponAnim;
	public GameObject leaderBoardMenuObj;
	public Transform tabletLeftHand;
	public Transform tabletRightHand;
	public tk2dSpriteAnimator levelClearedTextAnim;
	public tk2dSpriteAnimator levelClearedEffectAnim;
	public tk2dSpriteAnimator highscoreBoomEffectAnim;
	public GameObject endPauseScoreObj;
	public tk2dTextMesh endPauseScoreText;
	public GameObject newHighScoreObj;
	public GameObject timeBonusMoverObj;
	public tk2dTextMesh timeBonusScoreText;
	public tk2dTextMesh levelBonusCoinsText;
	public StarAchievementsBehaviour[] allStarAchievementScripts;
	public GameObject[] allStarCoinTextObjs;
	public GameObject verticalStarsDividerObj;
	public GameObject finalStatsMoverObj;
	public GameObject statsClearTimeObj;
	public tk2dTextMesh statsClearTimeScoreText;
	public GameObject statsTimeBonusObj;
	public tk2dTextMesh statsTimeBonusScoreText;
	public GameObject statsHighestComboObj;
	public tk2dTextMesh statsHighestComboScoreText;
	public GameObject statsMaskLeft;
	public GameObject statsMaskRight;
	public GameObject totalCoinObj;
	public tk2dTextMesh totalCoinsText;

	[Header("UNLOCK MENUS")]
	public GameObject unlockBaseMenuObj;
	public tk2dSpriteAnimator unlockMenuEffect;
	public GameObject unlockRailGunMenuObj;
	public GameObject unlockRocketLauncherMenuObj;
	public GameObject unlockLightningGunMenuObj;
	public GameObject unlockGatlingGunMenuObj;
	public GameObject unlockFreezeMenuObj;
	public GameObject unlockRocketsMenuObj;
	public GameObject unlockBossMenuObj;

	[Header("SOUNDS")]
	public AudioSource clickSFX;
	public AudioSource coinSoundSFX;
	public AudioSource levelClearedSFX;
	public AudioSource menuSwipeSFX;
	public AudioSource popupWindowSFX;
	public AudioSource scoreRevealedSFX;
	public AudioSource starsUnlockedSFX;
	public AudioSource weaponUnlockedSFX;
	public AudioSource weaponUnlockedHolySFX;

	/// <summary>
	/// Set when showDialogue runs past the last line of its list.
	/// </summary>
	[HideInInspector] public bool dialogueFinished;
	/// <summary>
	/// True while a shown line waits for the next one to be asked for; false once the dialogue
	/// ends.
	/// </summary>
	[HideInInspector] public bool canShowNextDialogue;
	[HideInInspector] public int currentDialogueIndex;
	/// <summary>
	/// Once true, the player states stop starting or continuing fire.
	/// </summary>
	[HideInInspector] public bool levelTimeHasFinished;
	/// <summary>
	/// Cleared to keep tutorial disc hits out of player one's powerup meter.
	/// </summary>
	[HideInInspector] public bool canAddToMultiMeter = true;
	[HideInInspector] public bool missionBoxIsVisible;

	protected virtual void Awake()
	{
		// A second UIManager removes its own object and returns before it can replace Instance.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;

		// The menu navigation lives on from the boot scene, as the main menu takes it.
		if (uiControllerManager == null)
		{
			uiControllerManager = UIControllerManager.Instance;
		}
	}

	/// <summary>
	/// Each subscription here is paired with a removal in OnDisable; the disc event is static, so
	/// without the removal a disabled or destroyed manager would still be called.
	/// </summary>
	protected virtual void OnEnable()
	{
		homeButton.OnRelease += homeButtonPressed;
		reloadButton.OnRelease += reloadButtonPressed;
		DiscBehavioiur.isDestroyed += addDiscHitToMultiMeter;
	}

	protected virtual void OnDisable()
	{
		homeButton.OnRelease -= homeButtonPressed;
		reloadButton.OnRelease -= reloadButtonPressed;
		DiscBehavioiur.isDestroyed -= addDiscHitToMultiMeter;
	}

	#region -------------- DIALOGUE
	/// <summary>
	/// Shows line currentDialogueIndex (counted from 1) of the level file's list for the lesson
	/// named by the suffix; past the last line the dialogue is finished and the HUD comes back.
	/// </summary>
	public void showDialogue(string suffix)
	{
		XmlNodeList lines = getDialogueList(suffix);

		// Example: with three lines, indexes 1 to 3 show lines[0] to lines[2] and index 4 ends the
		// dialogue; callers keep the index at 1 or above.
		if (currentDialogueIndex > lines.Count)
		{
			dialogueFinished = true;
			canShowNextDialogue = false;
			// The GUI is returned to the HUD state only when the dialogue box is what is showing,
			// so ending a dialogue from another screen leaves that screen alone.
			if (fsmManager.currentState.GetType() == typeof(State_GUI_showingDialogue))
			{
				fsmManager.changeState<State_GUI_updateGUI>();
			}
			return;
		}

		// The state switch happens once, on the first line; later lines only change the texts.
		if (fsmManager.currentState.GetType() != typeof(State_GUI_showingDialogue))
		{
			fsmManager.changeState<State_GUI_showingDialogue>();
		}

		XmlNode line = lines[currentDialogueIndex - 1];
		// A missing speaker attribute gives an empty name; a missing text attribute falls back to
		// the node's inner text.
		dialogueNameText.text = line.Attributes["speaker"] != null ? line.Attributes["speaker"].Value.ToUpper() : string.Empty;
		dialogueText.text = line.Attributes["text"] != null ? line.Attributes["text"].Value : line.InnerText;
		SoundManager.Instance.playSoundUI(clickSFX);
		// Set last, once the line is on screen, so the next line can be asked for.
		canShowNextDialogue = true;
	}

	XmlNodeList getDialogueList(string suffix)
	{
		// Any other suffix reads the level's main dialogue list.
		switch (suffix)
		{
		case "_weapon":
			return WaveManager.Instance.explainWeaponList;
		case "_combo":
			return WaveManager.Instance.explainComboList;
		case "_powerup":
			return WaveManager.Instance.explainPowerupList;
		case "_finalWords":
			return WaveManager.Instance.finalWordsList;
		default:
			return WaveManager.Instance.dialogueList;
		}
	}

	public void showScientistAndHarry()
	{
		// Both portraits pop from zero scale to full size in 0.2 seconds.
		unhideAndScale(bigHarryMoverObj, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
		unhideAndScale(bigScientistMoverObj, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
	}

	public void hideScientistAndHarry()
	{
		bigHarryMoverObj.SetActive(false);
		bigScientistMoverObj.SetActive(false);
	}

	/// <summary>
	/// The tutorial starts without fire and powerup buttons, combo bars and clock; its lessons
	/// switch the buttons back on.
	/// </summary>
	public void hideUIElementsForTutorialLevel()
	{
		// The fire button sits two levels below the object switched off here, and each powerup
		// button one level below its own.
		fireButton_up.transform.parent.parent.gameObject.SetActive(false);
		foreach (PowerupButtonBehaviour powerupButtonScript in allPowerupButtons)
		{
			powerupButtonScript.powerupButton.transform.parent.gameObject.SetActive(false);
		}
		comboNotificationMover.SetActive(false);
		comboExtraNotificationMover.SetActive(false);
		levelTimerText.gameObject.SetActive(false);
		dialogueBoxObj.SetActive(false);
	}
	#endregion

	#region -------------- HUD
	/// <summary>
	/// Refreshes clock, score, coins and combo; called every frame by the HUD state.
	/// </summary>
	public void updateHUD()
	{
		// Negative time left shows as 00:00; for example 125.7 seconds become 02:05.
		levelTimerText.text = getFormatedTimer(Mathf.Clamp(LevelManager.Instance.currentLevelTimeLeft, 0.0f, 200000));

		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
		{
			// Each player's score and coins go to the slot his number picks.
			allScoreTexts[getPlayerIndex(harryCtrlScript, allScoreTexts.Length)].text = harryCtrlScript.currentLevelScore.ToString();
			// N0 prints the money with group separators and no decimals.
			allCoinsTexts[getPlayerIndex(harryCtrlScript, allCoinsTexts.Length)].text = harryCtrlScript.currentLevelMoney.ToString("N0");
		}

		// The combo bar shows the running combo of player one from the second hit on.
		int currentCombo = LevelManager.Instance.harryCtrlScript.currentCombo;
		comboCounterText.text = "x" + currentCombo.ToString();
		// The bar is only switched on here; hideComboBar switches it off again.
		if (currentCombo > 1 && !comboNotificationMover.activeSelf)
		{
			comboNotificationMover.SetActive(true);
		}
	}

	// playerNumber counts from 1, as HarryController's powerup meter does; one-player slots take 0.
	int getPlayerIndex(HarryController harryCtrlScript, int arrayLength)
	{
		// Example: player 2 with two slots gets index 1 and with one slot index 0; numbers below 1
		// also give 0.
		return Mathf.Clamp(harryCtrlScript.playerNumber - 1, 0, arrayLength - 1);
	}

	public void setHarryHealth(HarryController harryCtrlScript, float health)
	{
		// The format rounds to whole numbers: 99.6 shows as 100.
		allHealthTexts[getPlayerIndex(harryCtrlScript, allHealthTexts.Length)].text = health.ToString("0");
	}

	public void updateWeaponIcon(HarryController harryCtrlScript)
	{
		// Plays the clip whose name matches the weapon type on that player's icon.
		SpriteHelper.playClip(allWeaponIcons[getPlayerIndex(harryCtrlScript, allWeaponIcons.Length)], harryCtrlScript.currentWeaponType.ToString());
	}

	public void updateFireButton()
	{
		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
		{
			// Refreshes the weapon icon of every player in the level.
			updateWeaponIcon(harryCtrlScript);
		}
	}

	/// <summary>
	/// Starts the player's powerup once the meter is full; the button then drains the meter.
	/// </summary>
	public void callPowerup(HarryController harryCtrlScript)
	{
		// The button is picked by player number, like every per-player widget.
		PowerupButtonBehaviour powerupButtonScript = allPowerupButtons[getPlayerIndex(harryCtrlScript, allPowerupButtons.Length)];

		// The flag is set before the powerup state starts, so further presses while it runs do
		// nothing; a meter below 1 is ignored.
		if (powerupButtonScript.currentMultiMeterValue >= 1f && !powerupButtonScript.powerupIsActivated)
		{
			powerupButtonScript.powerupIsActivated = true;
			harryCtrlScript.callPowerupState();
		}
	}

	// A disc shot in the tutorial counts as a hit for player one's meter.
	void addDiscHitToMultiMeter()
	{
		if (canAddToMultiMeter)
		{
			// Only player one's slot is filled, by powerupMeterAdd for each hit, and the meter
			// stops at 1.
			allPowerupButtons[0].currentMultiMeterValue = Mathf.Clamp(allPowerupButtons[0].currentMultiMeterValue + SettingsManager.Instance.powerupMeterAdd, 0f, 1f);
		}
	}

	public void showComboNotification(HarryController harryCtrlScript, string notificationText)
	{
		comboExtraNotificationText.text = notificationText;
		// The extra notification pops in over 0.15 seconds.
		unhideAndScale(comboExtraNotificationMover, Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
		// Stopping by name first restarts the hide timer, so an earlier notification's timer
		// cannot hide this newer text early.
		StopCoroutine("hideComboNotificationAfter");
		StartCoroutine("hideComboNotificationAfter");
	}

	IEnumerator hideComboNotificationAfter()
	{
		// Waits comboNotificationTime seconds, 1.5 by default, in scaled time.
		yield return new WaitForSeconds(comboNotificationTime);
		comboExtraNotificationMover.SetActive(false);
	}

	public void hideComboBar(HarryController harryCtrlScript, bool hideBar)
	{
		// The counter text is refreshed whether or not the bar is hidden.
		comboCounterText.text = "x" + harryCtrlScript.currentCombo.ToString();
		if (hideBar)
		{
			comboNotificationMover.SetActive(false);
		}
	}
	#endregion

	#region -------------- PAUSE AND END SCREENS
	/// <summary>
	/// Stops or restarts play through the level's state machine.
	/// </summary>
	public virtual void activatePause(bool isPaused)
	{
		if (isPaused)
		{
			// Pausing and resuming are states of the level's machine, not of this GUI machine.
			LevelManager.Instance.fsmManager.changeState<State_Level_isPaused>();
		}
		else
		{
			LevelManager.Instance.fsmManager.changeState<State_Level_isPlaying>();
		}
	}

	/// <summary>
	/// Slides in the menu that the pause and the end screens share; "pause" also shows the pause
	/// title and its buttons, any other type leaves the contents to the caller.
	/// </summary>
	public virtual void showPauseMenu(string menuType)
	{
		endPauseMenuObj.SetActive(true);

		if (menuType == "pause")
		{
			pauseMenuElementsObj.SetActive(true);
			pauseBackButton.gameObject.SetActive(true);
			homeButton.gameObject.SetActive(true);
			reloadButton.gameObject.SetActive(true);
			soundSFXButton.gameObject.SetActive(true);
		}

		// The menu starts 1500 units above its place and slides down to the centre in 0.3 seconds,
		// keeping its depth.
		float posZ = endPauseMenuObj.transform.localPosition.z;
		endPauseMenuObj.transform.localPosition = new Vector3(0.0f, 1500.0f, posZ);
		moveMenu(endPauseMenuObj, new Vector3(0.0f, 0.0f, posZ), 0.3f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
	}

	public virtual void hidePauseMenu()
	{
		// Contents are hidden first so the next showPauseMenu starts from an empty menu and turns
		// on only what it needs.
		hideAllEndPauseMenuContents();
		endPauseMenuObj.SetActive(false);
	}

	public void hideAllEndPauseMenuContents()
	{
		pauseMenuElementsObj.SetActive(false);
		pauseBackButton.gameObject.SetActive(false);
		homeButton.gameObject.SetActive(false);
		reloadButton.gameObject.SetActive(false);
		nextButton.gameObject.SetActive(false);

		// The score, leaderboard, tablet and effect parts of the end screen and all unlock menus
		// are hidden alike, whichever screen showed them.
		levelScoreMenuObj.SetActive(false);
		leaderBoardMenuObj.SetActive(false);
		tabletLeftHand.gameObject.SetActive(false);
		tabletRightHand.gameObject.SetActive(false);
		levelScoreMenuBGEffectScript.gameObject.SetActive(false);
		levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(false);
		levelClearedTextAnim.gameObject.SetActive(false);
		levelClearedEffectAnim.gameObject.SetActive(false);
		highscoreBoomEffectAnim.gameObject.SetActive(false);
		endPauseScoreObj.SetActive(false);
		newHighScoreObj.SetActive(false);
		finalStatsMoverObj.SetActive(false);
		// The two stats masks are the only parts switched on here.
		statsMaskLeft.SetActive(true);
		statsMaskRight.SetActive(true);
		totalCoinObj.SetActive(false);

		unlockBaseMenuObj.SetActive(false);
		unlockMenuEffect.gameObject.SetActive(false);
		unlockRailGunMenuObj.SetActive(false);
		unlockRocketLauncherMenuObj.SetActive(false);
		unlockLightningGunMenuObj.SetActive(false);
		unlockGatlingGunMenuObj.SetActive(false);
		unlockFreezeMenuObj.SetActive(false);
		unlockRocketsMenuObj.SetActive(false);
		unlockBossMenuObj.SetActive(false);
	}

	/// <summary>
	/// The arcade level is over: play stops and the score screen takes over the interface.
	/// </summary>
	public void callWinMenu(HarryController harryCtrlScript)
	{
		// A repeated call while the score screen is up returns at once, so the state and the pause
		// are not entered twice.
		if (fsmManager.currentState.GetType() == typeof(State_GUI_showingWinEndScreen))
		{
			return;
		}
		// The GUI moves to the score screen before the level is paused.
		fsmManager.changeState<State_GUI_showingWinEndScreen>();
		activatePause(true);
	}

	public void changeLevelScoreMenuBorder(string borderColor, string levelText, Color levelTextColor, string mapText, Color mapTextColor, string extraText, Color extraTextColor)
	{
		SpriteHelper.playClip(levelScoreMenuBorderAnim, borderColor);
		levelScoreMenuLevelText.text = levelText;
		levelScoreMenuLevelText.color = levelTextColor;
		levelScoreMenuMapText.text = mapText;
		levelScoreMenuMapText.color = mapTextColor;
		// Passing "none" as extraText hides that line.
		levelScoreMenuExtraText.gameObject.SetActive(extraText != "none");
		levelScoreMenuExtraText.text = extraText;
		levelScoreMenuExtraText.color = extraTextColor;
	}

	/// <summary>
	/// Plays a one-shot effect, which hides itself when its clip ends.
	/// </summary>
	public void playEffectAnim(tk2dSpriteAnimator effectAnim)
	{
		effectAnim.gameObject.SetActive(true);
		effectAnim.Play();
		// Plain assignment replaces any earlier completion handler; the handler hides the object
		// and removes itself, so it runs once per call.
		effectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
		{
			effectAnim.gameObject.SetActive(false);
			effectAnim.AnimationCompleted = null;
		};
	}

	public void startShake(Vector3 shakeAmount, float shakeTime)
	{
		CameraShake.Instance.startShake(shakeAmount, shakeTime);
	}

	public void callLevelReload()
	{
		// Normal time and an off pause flag are restored before loading, and the intro is skipped
		// on a retry.
		Time.timeScale = 1.0f;
		SettingsManager.Instance.pauseIsOn = false;
		GameManager.Instance.currentLevelShowIntro = false;

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			// Endless mode reloads the map scene, such as map_03 for map 3; other modes reload the
			// current level by name.
			GameManager.Instance.loadLevel("map_" + GameManager.Instance.currentMapNumber.ToString("00"), false);
		}
		else
		{
			GameManager.Instance.loadLevel(GameManager.Instance.getCurrentLevelName(), false);
		}
	}

	void homeButtonPressed()
	{
		// Applies the same reset of time and pause as a reload before the main menu scene loads.
		Time.timeScale = 1.0f;
		SettingsManager.Instance.pauseIsOn = false;
		GameManager.Instance.loadLevel(mainMenuSceneName, false);
	}

	// The state that shows the button (pause or end screen) reloads on yes.
	void reloadButtonPressed()
	{
		showMessageMenu("RETRY", "Restart this level?", MessageMenu.messageType.confirmMessage);
	}

	public void showMessageMenu(string headline, string info, MessageMenu.messageType inputMessageType)
	{
		// Each call makes a new box from the prefab, which pops from zero scale in 0.2 seconds.
		GameObject newMessageMenu = Instantiate(messageMenuPrefab);
		MessageMenu messageScript = newMessageMenu.GetComponent<MessageMenu>();
		messageScript.headlineText.text = headline;
		messageScript.infoText.text = info;
		messageScript.currentMessageType = inputMessageType;
		// An active prefab has set its buttons for the default type already.
		if (newMessageMenu.activeSelf)
		{
			messageScript.updateButtonVisibility();
		}
		unhideAndScale(newMessageMenu, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
	}

	public void showDemoMessageMenu()
	{
		GameObject newMessageMenu = Instantiate(messageMenuDemoPrefab);
		unhideAndScale(newMessageMenu, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
	}
	#endregion

	#region -------------- HELPERS
	public GameObject getPoolObj(string poolObjName)
	{
		// GameObject.Find searches active objects only and returns null when none has the name.
		return GameObject.Find(poolObjName);
	}

	public string getFormatedTimer(float seconds)
	{
		// Counts whole seconds only, and minutes are not wrapped into hours: 59.9 gives 00:59 and
		// 3725 gives 62:05.
		int wholeSeconds = (int)seconds;
		return (wholeSeconds / 60).ToString("00") + ":" + (wholeSeconds % 60).ToString("00");
	}

	public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		// Passes straight to ItweenHelpers, as unhideAndScale below does.
		ItweenHelpers.moveMenu(menuToMove, position, moveTime, inputEasyType, onCompleteCall, objectCaller);
	}

	public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		ItweenHelpers.unhideAndScale(inputObj, scaleFrom, scaleTo, scaleTime, inputEasyType, onCompleteCall, objectCaller);
	}
	#endregion
}
