/*
 * Runs the level-won screen as one state of a game state machine. onActivate logs analytics,
 * registers four event handlers, computes the time bonus and final score, submits the score,
 * updates unlock and achievement data, lays out the menus and starts animateElements. That
 * coroutine plays a timed run of reveals, score countdowns and star checks, then goes one of three
 * ways: an unlock menu, whose closing event later calls setLevelUnlockAndCallLeaderboard; the
 * leaderboard through callLeaderboard; or saveCoins directly. Outside demo mode every way reaches
 * saveCoins, which banks the level's coins and starts callUIControlls to enable the final buttons;
 * OnDisable removes the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

#region -------------- UTILS
using Random = UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;
using Prime31; 
#endregion

/// <summary>
/// Game state that owns the win screen; it relies on StartCoroutine, so its timing runs through
/// coroutines on this component.
/// </summary>
public class State_GUI_showingWinEndScreen : FSM_GameState
{
    #region -------------- PRIVATE VARS
    /// <summary>
    /// Count of the three score stars met; reset at the start of animateElements and raised once
    /// per star in animateStars.
    /// </summary>
    private int starsUnlocked = 0;
    /// <summary>
    /// Leaderboard clone made by createLeaderboard the first time callLeaderboard needs it and
    /// reused after that; boardScript is its PerformanceMenu component.
    /// </summary>
    private GameObject newLeaderboard;
    private PerformanceMenu boardScript;
    /// <summary>
    /// Both flags must be true before callUIControlls stops waiting, but only when the player is
    /// authenticated.
    /// </summary>
    bool leaderboardIsLoaded;
    bool leaderboardIsVisible;
    /// <summary>
    /// Time bonus: seconds left times the bonus multiplier, truncated to int.
    /// </summary>
    int bonusScore = 0;
    /// <summary>
    /// Level score plus bonusScore; it is submitted, stored, counted up on screen and used for the
    /// star and high score checks.
    /// </summary>
    int highScoreTotal;
    /// <summary>
    /// Stored high score read on activation, before setLevelAchievements gets the new total, so the
    /// new high score check compares against the value as it stood on entry.
    /// </summary>
    int originalHighscore;
    int newCoinTotal;
    /// <summary>
    /// Unlock read before setNextLevelData and setCurrentLevelUnlock run; animateElements uses it
    /// to choose the unlock menu.
    /// </summary>
    GameManager.upgradeables currentUnLock;
    /// <summary>
    /// Coin total before this level's coins are added; the total coin text counts up from it to
    /// newCoinTotal.
    /// </summary>
    int previousCoinTotal = 0;
    #endregion


    #region -------------- FSM_GameState OVERRIDE
    /// <summary>
    /// Entry point of the state; the work ends by starting animateElements, which drives everything
    /// shown after this method returns.
    /// </summary>
    public override void onActivate()
    {
        #region -------------ACHIEVEMENTS - WIN!!!
        // Counts the win in the Steam stats first, so the evaluation sees this win.
        evaluateAchievements();
        #endregion

        // Stops running iTween tweens on the camera shake object so a shake from gameplay does not
        // carry into the end screen.
        iTween.Stop(CameraShake.Instance.gameObject);

        LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;

        #region --------------SAVE STATS FOR ANALYTICS
        // The level time is truncated to a whole number but kept as a float.
        float levelTimeInt = (int)GameManager.Instance.allLevelSettings[LevelManager.Instance.currentLevelNumber].levelTime;
        // Algebraically this equals currentLevelTime, since the truncated level time cancels out;
        // for example 120 - (120 - 45.3) gives 45.3.
        var durationPlayed = levelTimeInt - (levelTimeInt - LevelManager.Instance.currentLevelTime);

        var dict = new Dictionary<string, string>();
        dict.Add("DurationPlayed", durationPlayed.ToString());
        dict.Add("Retries", GameManager.Instance.currentLevelTries.ToString());
        dict.Add("CoinsCollected", LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString());
        FlurryInitializer.Instance.logEvent("PlayerWon", dict);

        #endregion

        #region --------------ADD CALLBACKS
        // Each handler added here is removed in OnDisable; each activation adds one more
        // subscription, so the two must stay paired.
        UnlockMenuBehaviour.menuClosed += setLevelUnlockAndCallLeaderboard;
        UIManager.Instance.nextButton.OnRelease += nextButtonPressed;
        PerformanceMenu.LeaderboardLoadingIsDone += setLeaderboardLoadingToDone;
        // A yes on the message menu, such as the end-of-beta message shown by callUIControlls,
        // triggers messageConfirmed and reloads the level.
        MessageMenu.yesPressed += messageConfirmed;
        #endregion
        
        //UI SETUPS
        UIManager.Instance.changeLevelScoreMenuBorder("yellow", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0.0f, 0.0f, 0.0f, 1.0f), GameManager.Instance.allMapSettings[GameManager.Instance.currentMapNumber].mapName.ToString(), new Color(0.0f, 0.0f, 0.0f, 1.0f), "none", new Color(0.0f, 0.0f, 0.0f, 0.0f));
        // Must be read before setLevelAchievements below, or the high score check in
        // animateElements would compare against the value this win just wrote.
        originalHighscore = GameManager.Instance.getCurrentLevelHighscore(GameManager.Instance.currentLevelNumber);

        // Example: 42.6 seconds left with a multiplier of 10 gives 426; the cast drops any
        // fraction after the multiply.
        bonusScore = (int) (LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
        highScoreTotal = LevelManager.Instance.harryCtrlScript.currentLevelScore + bonusScore;
        // Captured before the two unlock-setting calls below change the level's unlock data.
        currentUnLock = GameManager.Instance.getCurrentLevelUnlock();
        
        // set unlock data
        GameManager.Instance.setNextLevelData();

        //save score       
        PlayGameServices.submitScore(GameManager.Instance.getCurrentLevelAndroidLeaderboardID(), highScoreTotal, string.Empty);
        // Runs after the score is submitted and before setLevelAchievements;
        // setLevelUnlockAndCallLeaderboard calls it again when an unlock menu closes.
        GameManager.Instance.setCurrentLevelUnlock();
        GameManager.Instance.setLevelAchievements(highScoreTotal);

        //set default settings for the popups and stars
        UIManager.Instance.getPoolObj("poolSoundsSFX").SetActive(false);
        SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX, false, 0.0f, Vector3.zero);
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);

        // Refreshes every star display before any of them are animated.
        foreach (StarAchievementsBehaviour thisStarScript in UIManager.Instance.allStarAchievementScripts)
        {
            thisStarScript.updateStar();
        }
        
        // Clears whatever the end/pause menu showed before, then turns on only the parts the win
        // screen needs.
        UIManager.Instance.hideAllEndPauseMenuContents();

        UIManager.Instance.levelScoreMenuObj.SetActive(true);
        UIManager.Instance.leaderBoardMenuObj.SetActive(true);
        UIManager.Instance.tabletLeftHand.gameObject.SetActive(true);
        UIManager.Instance.tabletRightHand.gameObject.SetActive(true);
        UIManager.Instance.levelScoreMenuBGEffectScript.gameObject.SetActive(true);

        // OFFSET STARTING POINTS
        UIManager.Instance.leaderBoardMenuObj.transform.localPosition = new Vector3(1500.0f, 0.0f, -5.0f);
        // The leaderboard menu starts at x 1500, far to the right of the score menu;
        // callLeaderboard later slides the score menu left to make room.
        UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0, -25.0f, -5.0f);

        UIManager.Instance.endPauseScoreText.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
        // Formatted with thousand separators; saveCoins parses this text back with AllowThousands,
        // so the format and the parse must match.
        UIManager.Instance.levelScoreMenuCoinText.text = LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString("N0");
        var coinBonus = (int) GameManager.Instance.getLevelCompletionBonus(GameManager.Instance.currentLevelNumber);
        // Only displayed here; the bonus value is not added to any total in this class.
        UIManager.Instance.levelBonusCoinsText.text = "$" + coinBonus.ToString();
        UIManager.Instance.showPauseMenu("none");

        // Clears the Y, B and X button shortcuts so no selector from the previous screen stays
        // bound; callUIControlls sets them again at the end.
        UIControllerManager.Instance.currentSelY = null;
        UIControllerManager.Instance.currentSelB = null;
        UIControllerManager.Instance.currentSelX = null;

        // Not awaited, so touch controls are switched off right away while the sequence plays on.
        StartCoroutine(animateElements());

        LevelManager.Instance.activateTouchControls(false);
    }
     
    void messageConfirmed()
    {
        // Reload requested when the player confirms a message menu.
        UIManager.Instance.callLevelReload();
    }

    public override void onDeactivate()
    {        
        // Clears the controller shortcut selectors again on exit so they do not point at this
        // screen's buttons.
        UIControllerManager.Instance.currentSelY = null;
        UIControllerManager.Instance.currentSelB = null;
        UIControllerManager.Instance.currentSelX = null;
    }
    #endregion

    #region -------------- FSM_GameState UPDATE

    void OnEnable()
    {
    }

    /// <summary>
    /// Removes the four handlers added in onActivate; without this a later activation would leave
    /// two copies of each, and a next press would advance two levels.
    /// </summary>
    void OnDisable()
    {
        UIManager.Instance.nextButton.OnRelease -= nextButtonPressed;
        PerformanceMenu.LeaderboardLoadingIsDone -= setLeaderboardLoadingToDone;
        UnlockMenuBehaviour.menuClosed -= setLevelUnlockAndCallLeaderboard;
        MessageMenu.yesPressed -= messageConfirmed;
    }

    #endregion

    #region -------------- UI ANIMATION COROUTINES
    /// <summary>
    /// Master timing coroutine: each wait is a pause between reveals, and its final branch decides
    /// whether an unlock menu, the leaderboard or the coin banking comes next.
    /// </summary>
    IEnumerator animateElements()
    {
        starsUnlocked = 0;
        // Background spin starts at -70 and gets faster as stars are met: -90, -110 and -130 in
        // animateStars, and -150 for the combo.
        UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed = -70.0f;

        //LEVEL CLEAR
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f));
        UIManager.Instance.unhideAndScale(UIManager.Instance.levelClearedTextAnim.gameObject, new Vector3(3.0f, 3.0f, 3.0f), Vector3.one, 0.15f, iTween.EaseType.linear, "none", gameObject);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
        SoundManager.Instance.playSoundUI(UIManager.Instance.levelClearedSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.startShake(new Vector3(20.0f, 20.0f, 0.0f), 0.2f);
        UIManager.Instance.playEffectAnim(UIManager.Instance.levelClearedEffectAnim);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));
        SoundManager.Instance.playSoundUI(UIManager.Instance.scoreRevealedSFX, false, 0.0f, Vector3.zero);
        // The level cleared text is hidden before the score reveal takes its place.
        UIManager.Instance.levelClearedTextAnim.gameObject.SetActive(false);


        //REVEAL SCORE + HIGHSCORE BOOM
        UIManager.Instance.playEffectAnim(UIManager.Instance.highscoreBoomEffectAnim);
        UIManager.Instance.unhideAndScale(UIManager.Instance.endPauseScoreObj.gameObject, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, "none", gameObject);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f));
        
        // Same formula as in onActivate, so the bonus shown matches the bonus already added into
        // highScoreTotal.
        bonusScore = (int) (LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
        UIManager.Instance.timeBonusScoreText.text = bonusScore.ToString();
        // Slides the bonus panel into view at y -220; it leaves again to y -300 a second after the
        // countdowns start.
        UIManager.Instance.moveMenu(UIManager.Instance.timeBonusMoverObj, new Vector3(-118.0f, -220.0f, -50.0f), 0.2f, iTween.EaseType.easeOutBack, "none", gameObject);

        //STARS UNLOCKING
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
        SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.startShake(new Vector3(20.0f, 20.0f, 0.0f), 0.2f);

        //START COUNTDOWNS
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f)); //<- delay start to match stars

        // Both countdowns run side by side over about one second: the score climbs to
        // highScoreTotal while the bonus falls to zero, so the bonus looks as if it moves into the
        // score.
        StartCoroutine(countDownScore(LevelManager.Instance.harryCtrlScript.currentLevelScore, highScoreTotal, UIManager.Instance.endPauseScoreText));
        StartCoroutine(countDownScore(bonusScore, 0, UIManager.Instance.timeBonusScoreText));
        // The stored score becomes the total before the star checks, so the bonus counts toward
        // the stars; for example a score of 9000 plus a bonus of 426 meets a 9200 star target.
        LevelManager.Instance.harryCtrlScript.currentLevelScore = highScoreTotal;

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));
        UIManager.Instance.moveMenu(UIManager.Instance.timeBonusMoverObj, new Vector3(-118.0f, -300.0f, -50.0f), 0.2f, iTween.EaseType.easeOutBack, "none", gameObject);

        
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f)); 
        // Stars are checked in order, 0 to 2, each with its own target, and each check waits for
        // the previous one to finish its animation.
        yield return StartCoroutine(animateStars(0, -90.0f)); 
        yield return StartCoroutine(animateStars(1, -110.0f)); 
        yield return StartCoroutine(animateStars(2, -130.0f));

        #region --------------ANIMATE COMBO================

        // The fourth star script, index 3, is the combo star; it animates when the best combo
        // reaches the level's combo target.
        if (LevelManager.Instance.harryCtrlScript.currentHighestCombo >= GameManager.Instance.getComboTarget(GameManager.Instance.currentLevelNumber))
        {
            // The per-floor combo stat goes up only when the level's CombosAchieved entry is
            // non-zero; the index used is the current map number.
            if (GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].CombosAchieved != 0)
            {
                print("WIN END SCREEN: now adding comgo to floor " + GameManager.Instance.currentMapNumber);
                SteamStats.Instance.floor_combos[GameManager.Instance.currentMapNumber]++;
                SteamStats.Instance.evaluateAchievements(false);
            }

            UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed = -150.0f;
            UIManager.Instance.allStarAchievementScripts[3].animateStar();
        }

        #endregion

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

        //HIGHSCORE ANIM
        if (highScoreTotal > originalHighscore)
        {
            UIManager.Instance.unhideAndScale(UIManager.Instance.newHighScoreObj, new Vector3(2.0f, 2.0f, 2.0f), Vector3.one, 0.15f, iTween.EaseType.linear, "none", gameObject);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
            SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX, false, 0.0f, Vector3.zero);
            UIManager.Instance.startShake(new Vector3(20.0f, 20.0f, 0.0f), 0.2f);
        }

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        //reveal the rest of the menu
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);

        foreach (GameObject thisCoinObj in UIManager.Instance.allStarCoinTextObjs)
        {
            // Each star coin label keeps its x and drops to y -90.
            UIManager.Instance.moveMenu(thisCoinObj, new Vector3(thisCoinObj.transform.localPosition.x, -90.0f, 0.0f), 0.15f, iTween.EaseType.easeInBack, "none", gameObject);
        }
        UIManager.Instance.moveMenu(UIManager.Instance.verticalStarsDividerObj, new Vector3(-380.0f, -70.0f, 0.0f), 0.15f, iTween.EaseType.easeInBack, "none", gameObject);

        ////STATS POPULATION
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
        UIManager.Instance.statsTimeBonusScoreText.text = bonusScore.ToString();
        // The clear time shown is the time left, formatted by getFormatedTimer.
        UIManager.Instance.statsClearTimeScoreText.text = UIManager.Instance.getFormatedTimer(LevelManager.Instance.currentLevelTimeLeft);
        UIManager.Instance.statsHighestComboScoreText.text = LevelManager.Instance.harryCtrlScript.currentHighestCombo.ToString();
        UIManager.Instance.finalStatsMoverObj.gameObject.SetActive(true);

        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);
        // Each stats row slides its label to x -30 and its value to x 30, keeping their y, a tenth
        // of a second apart.
        UIManager.Instance.moveMenu(UIManager.Instance.statsClearTimeObj, new Vector3(-30.0f, UIManager.Instance.statsClearTimeObj.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);
        UIManager.Instance.moveMenu(UIManager.Instance.statsClearTimeScoreText.gameObject, new Vector3(30.0f, UIManager.Instance.statsClearTimeScoreText.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);
        
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.moveMenu(UIManager.Instance.statsTimeBonusObj, new Vector3(-30.0f, UIManager.Instance.statsTimeBonusObj.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);
        UIManager.Instance.moveMenu(UIManager.Instance.statsTimeBonusScoreText.gameObject, new Vector3(30.0f, UIManager.Instance.statsTimeBonusScoreText.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);
        
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.moveMenu(UIManager.Instance.statsHighestComboObj, new Vector3(-30.0f, UIManager.Instance.statsHighestComboObj.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);
        UIManager.Instance.moveMenu(UIManager.Instance.statsHighestComboScoreText.gameObject, new Vector3(30.0f, UIManager.Instance.statsHighestComboScoreText.transform.localPosition.y, 0.0f), 0.15f, iTween.EaseType.linear, "none", gameObject);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f));
        // Masks come off once the three rows have slid in.
        UIManager.Instance.statsMaskLeft.SetActive(false);
        UIManager.Instance.statsMaskRight.SetActive(false);

        // With an unlock, coins and leaderboard wait until the unlock menu closes and
        // setLevelUnlockAndCallLeaderboard runs; without one they follow at once.
        if (currentUnLock != GameManager.upgradeables.none)
        {
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.85f));
            // Each case shows the shared unlock backdrop, then the menu for that item.
            switch (currentUnLock)
            {
                case GameManager.upgradeables.railGun:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockRailGunMenuObj);
                    break;
                case GameManager.upgradeables.rocketLauncher:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockRocketLauncherMenuObj);
                    break;
                case GameManager.upgradeables.lightningGun:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockLightningGunMenuObj);
                    break;
                case GameManager.upgradeables.gatlingGun:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockGatlingGunMenuObj);
                    break;
                case GameManager.upgradeables.freezePowerup:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockFreezeMenuObj);
                    break;
                case GameManager.upgradeables.rocketsPowerup:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockRocketsMenuObj);
                    break;
                case GameManager.upgradeables.bossFight:
                    activateUnlockBase();
                    showUnlockMenu(UIManager.Instance.unlockBossMenuObj);
                    break;
            }

        }
        else if (_GameCenterManager.Instance.isPlayerAuthenticated())
        {//Load Leaderboard + Activate UIcontroller
            // Started without waiting; callLeaderboard banks the coins itself through saveCoins.
            StartCoroutine(callLeaderboard());
        }
        else
        {
            // Not authenticated: no leaderboard, so the coins are banked and the buttons enabled
            // straight away.
            saveCoins();
        }         
    }

    /// <summary>
    /// Shows the unlock backdrop, its effect animation and the weapon background animation; the
    /// last is hidden again in setLevelUnlockAndCallLeaderboard.
    /// </summary>
    void activateUnlockBase()
    {
        
        //TINT BG
        UIManager.Instance.unlockBaseMenuObj.SetActive(true);
        UIManager.Instance.playEffectAnim(UIManager.Instance.unlockMenuEffect);
        UIManager.Instance.levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns on the UI controller so the unlock menu can be used with a gamepad, plays the unlock
    /// sounds and scales the menu up from zero.
    /// </summary>
    void showUnlockMenu(GameObject menuObj)
    {
        UnlockMenuBehaviour unlockBeh = menuObj.GetComponent<UnlockMenuBehaviour>();
        UIManager.Instance.uiControllerManager.gameObject.SetActive(true);

        SoundManager.Instance.playSoundUI(UIManager.Instance.weaponUnlockedSFX, false, 0.0f, Vector3.zero);
        SoundManager.Instance.playSoundUI(UIManager.Instance.weaponUnlockedHolySFX, false, 0.0f, Vector3.zero);
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.unhideAndScale(menuObj, Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, "none", gameObject); 
    }

    /// <summary>
    /// Compares the score, already raised to the total by animateElements, against target starIndex
    /// of the level; a missed star returns at once with no wait.
    /// </summary>
    IEnumerator animateStars(int starIndex, float bgSpeed)
    {
        if (LevelManager.Instance.harryCtrlScript.currentLevelScore >= GameManager.Instance.getStarScoreTargets(GameManager.Instance.currentLevelNumber)[starIndex])
        {
            starsUnlocked++;
            UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed = bgSpeed;
            UIManager.Instance.allStarAchievementScripts[starIndex].animateStar();
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
        }
    }
    #endregion

    #region -------------- LEADERBOARD STUFF - AND SET TO NEW LEVEL + CONTINUE

    /// <summary>
    /// Handler for UnlockMenuBehaviour.menuClosed; it continues the win sequence after an unlock
    /// menu.
    /// </summary>
    void setLevelUnlockAndCallLeaderboard()
    {
        // In demo mode this returns before anything else, so neither the coins nor the leaderboard
        // step runs from here.
        if (GameManager.Instance.demoMode)
        {
            return;
        }

        GameManager.Instance.setCurrentLevelUnlock();

        // hide bgeffect
        UIManager.Instance.levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(false);

        // Same split as the end of animateElements: leaderboard when authenticated, else coins
        // only.
        if (_GameCenterManager.Instance.isPlayerAuthenticated())
        {
            StartCoroutine(callLeaderboard());
        }
        else
        {
            saveCoins();
        }
    }

    /// <summary>
    /// Adds the coin count shown on the score menu to the saved total, saves, and starts two
    /// counters: the total climbs from its old value to the new one while the level coin text falls
    /// to zero.
    /// </summary>
    void saveCoins()
    {
        previousCoinTotal = GameManager.Instance.totalCoinsCollected;
        // The text was written with N0 formatting, so AllowThousands is needed to parse a value
        // such as 1,250 as 1250.
        newCoinTotal = GameManager.Instance.totalCoinsCollected + int.Parse(UIManager.Instance.levelScoreMenuCoinText.text, System.Globalization.NumberStyles.AllowThousands);
            
        GameManager.Instance.totalCoinsCollected = (ObscuredInt)newCoinTotal;
        // Saved before the counters start, so the stored total is already final while the display
        // is still counting.
        GameManager.Instance.saveSettings(1);

        UIManager.Instance.unhideAndScale(UIManager.Instance.totalCoinObj.gameObject, new Vector3(2.0f, 2.0f, 2.0f), Vector3.one, 0.15f, iTween.EaseType.linear, string.Empty, gameObject);
        StartCoroutine(countDownCoins(previousCoinTotal, newCoinTotal, UIManager.Instance.totalCoinsText));

        //Set number
        UIManager.Instance.unhideAndScale(UIManager.Instance.levelScoreMenuCoinText.gameObject, new Vector3(2.0f, 2.0f, 2.0f), Vector3.one, 0.15f, iTween.EaseType.linear, string.Empty, gameObject);
        // Parsed again before the counter first runs, so it still reads the level's coin count
        // rather than a counted-down value.
        StartCoroutine(countDownCoins(int.Parse(UIManager.Instance.levelScoreMenuCoinText.text, System.Globalization.NumberStyles.AllowThousands), 0, UIManager.Instance.levelScoreMenuCoinText));

        // When authenticated this waits on the leaderboard flags; otherwise it runs through at
        // once.
        StartCoroutine(callUIControlls());
    }
    
    /// <summary>
    /// Clones the leaderboard menu as a static board with its close button hidden.
    /// </summary>
    void createLeaderboard()
    {
        newLeaderboard = GameObject.Instantiate(UIManager.Instance.leaderBoardMenuObj);
        boardScript = newLeaderboard.GetComponent<PerformanceMenu>();
        boardScript.currentAnimState = PerformanceMenu.animState.isStatic;
        boardScript.closeButton.gameObject.SetActive(false);
        // Needs an active object named middleCenterUIAnchor; scale and position are set after
        // parenting so they are relative to that anchor.
        newLeaderboard.transform.parent = GameObject.Find("middleCenterUIAnchor").transform;
        newLeaderboard.transform.localScale = new Vector3(0.755f, 0.755f, 0.755f);
        // Starts at x 2550, well right of the score menu; callLeaderboard slides it to x 440.
        newLeaderboard.transform.localPosition = new Vector3(2550.0f, -15.0f, 0.0f);
    }

    /// <summary>
    /// Both flags are set at once, so callUIControlls, started inside saveCoins below, passes its
    /// wait loop on its first check.
    /// </summary>
    IEnumerator callLeaderboard()
    {
        setLeaderboardToVisible();
        setLeaderboardLoadingToDone();

        UIManager.Instance.uiControllerManager.currentSelScript = UIManager.Instance.nextSelector;

        UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
        UIManager.Instance.levelScoreMenuBGEffectScript.gameObject.SetActive(false);
        // Leaderboard and score menus move only after this half second wait.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        SoundManager.Instance.playSoundUI(UIManager.Instance.coinSoundSFX, false, 0.0f, Vector3.zero);
        var paramDict = new Dictionary<string, string>();
        paramDict.Add("Level", GameManager.Instance.getCurrentLevelName());
        // Thousand separators are stripped for the analytics value, for example 1,250 becomes
        // 1250.
        paramDict.Add("CoinBonusCollected", UIManager.Instance.levelScoreMenuCoinText.text.Replace(",", string.Empty));
        FlurryInitializer.Instance.logEvent("PlayerCoindBonusCollected", paramDict);
        // saveCoins starts callUIControlls, which yields once at end of frame when authenticated;
        // by the time it resumes the lines below have created the board and added its button, so
        // its own add finds the button already present.
        saveCoins();

        // Resets the score menu to the origin before sliding it left to x -270, making room for
        // the leaderboard.
        UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0.0f, Vector3.zero);
        UIManager.Instance.moveMenu(UIManager.Instance.levelScoreMenuObj, new Vector3(-270.0f, -25.0f, 0.0f), 0.3f, iTween.EaseType.easeOutBack, "none", gameObject);

        // The clone is made only once per state object and reused on later calls.
        if (newLeaderboard == null)
            createLeaderboard();

        UIManager.Instance.moveMenu(newLeaderboard, new Vector3(440.0f, -15.0f, 0.0f), 0.3f, iTween.EaseType.easeOutBack, "setLeaderboardToVisible", gameObject);
        // Highest combo is shown as at least three digits, for example 7 as 007.
        boardScript.highestComboText.text = GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].HighestCombo.ToString("D3");
        boardScript.bestTimeText.text = UIManager.Instance.getFormatedTimer(GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].BestTime);
        // Adds the leaderboard button to the controller's list; callUIControlls checks Contains
        // first so it is not added twice.
        UIManager.Instance.inGameUIContainer.Add(boardScript.leaderBoardButtonSel);

        UIControllerManager.Instance.saveOldSelectors();
    }

    /// <summary>
    /// Called directly by callLeaderboard; its name is also passed as the string argument to the
    /// leaderboard moveMenu call.
    /// </summary>
    void setLeaderboardToVisible()
    {
        leaderboardIsVisible = true;
    }

    /// <summary>
    /// Handler for PerformanceMenu.LeaderboardLoadingIsDone; callLeaderboard also calls it
    /// directly.
    /// </summary>
    void setLeaderboardLoadingToDone()
    {
        leaderboardIsLoaded = true;
    }

    /// <summary>
    /// Final step of the sequence: it enables the home and reload buttons and sets up controller
    /// navigation for one of three endings.
    /// </summary>
    IEnumerator callUIControlls()
    {
        bool isLoadedAndVisible = false;

        if (_GameCenterManager.Instance.isPlayerAuthenticated())
        {
            // Polls once per frame until both leaderboard flags are set; if one never becomes true
            // the buttons below are never enabled.
            while (!isLoadedAndVisible)
            {
                if (leaderboardIsVisible && leaderboardIsLoaded)
                {
                    isLoadedAndVisible = true;
                }

                yield return new WaitForEndOfFrame();
            }    
        }
        

        UIManager.Instance.homeButton.gameObject.SetActive(true);
        UIManager.Instance.reloadButton.gameObject.SetActive(true);

        if (_GameCenterManager.Instance.isPlayerAuthenticated() && boardScript != null && !UIManager.Instance.inGameUIContainer.Contains(boardScript.leaderBoardButtonSel))
        {
            UIManager.Instance.inGameUIContainer.Add(boardScript.leaderBoardButtonSel);
        }
        
        // Level 6 as the last beta level shows the demo message; any other last beta level shows
        // the localized end-of-beta message; all other levels get the next button.
        if (GameManager.Instance.currentLevelNumber == GameManager.Instance.lastBetaLevel && GameManager.Instance.currentLevelNumber == 6)
        {
            UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
            UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
            UIControllerManager.Instance.currentSelScript = UIManager.Instance.retrySelector;
            UIControllerManager.Instance.activate();
            UIManager.Instance.showDemoMessageMenu();
        }
        else if (GameManager.Instance.currentLevelNumber == GameManager.Instance.lastBetaLevel)              // if it's the last programmed level!!!
        {
            UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
            UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
            UIControllerManager.Instance.currentSelScript = UIManager.Instance.retrySelector;
            UIControllerManager.Instance.activate();
            UIManager.Instance.showMessageMenu(LocalizationManager.GetTermTranslation("MessageMenu/EndOfBeta", false), LocalizationManager.GetTermTranslation("MessageMenu/ThisIsTheEndOfBeta", false), MessageMenu.messageType.infoMessage);
        }
        else
        {
            UIManager.Instance.nextButton.gameObject.SetActive(true);
            UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
            UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);

            UIControllerManager.Instance.currentSelScript = UIManager.Instance.nextSelector;

            // Retry is deselected so only next is highlighted when the controller activates.
            UIManager.Instance.retrySelector.deActivate();
            
            UIControllerManager.Instance.activate();

            // Y, B and X shortcuts go to home, retry and next; set after activate, and cleared
            // again in onDeactivate.
            UIControllerManager.Instance.currentSelY = UIManager.Instance.homeSelector;
            UIControllerManager.Instance.currentSelB = UIManager.Instance.retrySelector;
            UIControllerManager.Instance.currentSelX = UIManager.Instance.nextSelector;
        }

        UIControllerManager.Instance.saveOldSelectors();
        UIManager.Instance.soundSFXButton.gameObject.SetActive(false);

        

        yield return null;
    }

    /// <summary>
    /// Counts from sourceScore to targetScore in about one second of unscaled time, so it still
    /// runs while Time.timeScale is zero, writing the truncated value with thousand separators each
    /// frame.
    /// </summary>
    IEnumerator countDownCoins(int sourceScore, int targetScore, tk2dTextMesh inputTextMesh)
    {
        float lerpValue = 0.0f;

        // Mathf.Lerp clamps its t to 0..1, so the last pass, with lerpValue just over 1, writes
        // exactly targetScore.
        while (lerpValue <= 1.0f)
        {
            lerpValue += Time.unscaledDeltaTime; // duration to count up == 1 in seconds
            var newValue = Mathf.Lerp(sourceScore, targetScore, lerpValue);
            inputTextMesh.text = ((int)newValue).ToString("N0");
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same count as countDownCoins but without separators, matching the plain score text set in
    /// onActivate.
    /// </summary>
    IEnumerator countDownScore(int sourceScore, int targetScore, tk2dTextMesh inputTextMesh)
    {
        float lerpValue = 0.0f;

        while (lerpValue <= 1.0f)
        {
            lerpValue += Time.unscaledDeltaTime; // duration to count up == 1 in seconds
            var newValue = Mathf.Lerp(sourceScore, targetScore, lerpValue);
            inputTextMesh.text = ((int) newValue).ToString();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Only the first level of each group of six starts a new map: level 7 sets map 2, while level
    /// 8 leaves the map unchanged.
    /// </summary>
    void setMapNumber()
    {
        switch (GameManager.Instance.currentLevelNumber) 
        {
            case 1: GameManager.Instance.currentMapNumber = 1;  break;
            case 7: GameManager.Instance.currentMapNumber = 2;  break;
            case 13: GameManager.Instance.currentMapNumber = 3; break;
            case 19: GameManager.Instance.currentMapNumber = 4; break;
            case 25: GameManager.Instance.currentMapNumber = 5; break;
        }
    }

    /// <summary>
    /// Advances to the next level: the level number goes up, the map is set from it, time and pause
    /// are restored, and settings are saved before the scene loads.
    /// </summary>
    void nextButtonPressed()
    {
        GameManager.Instance.currentLevelTries = -1;
        GameManager.Instance.currentLevelNumber += 1;
        // Must follow the increment, since setMapNumber reads the new level number.
        setMapNumber();
        // Restores normal game time, since the end screen itself runs on unscaled time.
        Time.timeScale = 1.0f;
        SettingsManager.Instance.pauseIsOn = false;
        GameManager.Instance.currentLevelShowIntro = true;
        GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);

        // Finishing level 30 makes the number 31, which loads the credits instead of a level.
        if (GameManager.Instance.currentLevelNumber > 30)
        {
            GameManager.Instance.loadLevel("credits", false, false);
        }
        else
        {
            GameManager.Instance.loadLevel("loadingUI", true, true);
            // Lets the asynchronous level load switch scenes as soon as it is ready.
            GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
        }
    }
    #endregion

    /// <summary>
    /// Counts one win in the Steam stats, then evaluates achievements; called first in onActivate.
    /// </summary>
    private void evaluateAchievements()
    {        
        SteamStats.Instance.totalNumWins++;
        SteamStats.Instance.evaluateAchievements(true);
    }


}
