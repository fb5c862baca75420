/*
 * Runs the endless-mode end screen after a run ends. onActivate freezes time, clears player input
 * and sounds, fills in the stat texts, saves per-map records, and starts two coroutines that run
 * side by side. animateElements reveals the title, total score, survival time, wave reached and
 * stat rows, then sets animationIsDone. getAndSetScoreOnSteam runs only for an authenticated
 * player outside demo mode: it loads the stored leaderboard score, submits the new total and
 * builds the leaderboard panel. It then waits for animationIsDone before showing the rank or an
 * offline notice. Subclasses change only the title text, through setYouDiedText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class State_GUI_endless_showingWinEndScreen : FSM_GameState
{
    [HideInInspector]
    public UIManager_endless uiScript;

    /// <summary>
    /// Set by the Play Games callbacks; getAndSetScoreOnSteam polls these each frame to move from
    /// the download step to the upload step.
    /// </summary>
    bool downloadScoreIsDone;
    bool uploadScoreIsDone;
    /// <summary>
    /// Set by a failed or null leaderboard callback; decides whether the rank area shows the
    /// offline state instead of the rank.
    /// </summary>
    bool foundError;

    string currentUserID;
    /// <summary>
    /// Rank and stored score come from the loaded leaderboard entry; oldSteamScore is compared with
    /// the new total to pick the best score and to decide on the highscore stamp.
    /// </summary>
    int currentUserRank;
    int oldSteamScore;

    /// <summary>
    /// The larger of the stored leaderboard score and this run's total, shown in the single-player
    /// best-score row.
    /// </summary>
    int bestAllTimeScore;

    /// <summary>
    /// Set at the end of animateElements so the rank reveal never overlaps the stat animations.
    /// </summary>
    bool animationIsDone;

    /// <summary>
    /// Created by createLeaderboard after the upload step; showLeaderboard relies on it, and the
    /// leaderboard button stays hidden until the rank reveal, which comes after that point.
    /// </summary>
    LeaderBoardScores_endless leaderBoardScript;

    void Awake()
    {
        // GameObject.Find returns null for a missing or inactive object, so an active object with
        // this exact name must exist in the scene.
        uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
    }

    public override void onActivate()
    {
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

        uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();

        // Two-player runs show the multi stats container and hide the single one; other modes just
        // turn the single one on.
        if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
        {
			uiScript.winEndEndlessStatsContainerMulti.gameObject.SetActive(true);
			uiScript.winEndEndlessStatsContainerSingle.gameObject.SetActive(false);
        }
        else
        {
			uiScript.winEndEndlessStatsContainerSingle.gameObject.SetActive(true);
        }
	
        // Switches the pause panel to its end-of-run layout: the back button and pause controls
        // are hidden, and the base and win elements are shown.
        uiScript.pauseBackButton.gameObject.SetActive(false);
        uiScript.pauseEndlessPauseElements.SetActive(false);
        uiScript.pauseEndlessBaseElements.SetActive(true);
        uiScript.pauseEndlessWinElements.SetActive(true);

        // timeScale 0 freezes scaled-time gameplay. The waits below use
        // CoroutineUtil.WaitForRealSeconds, and the polling loops use WaitForEndOfFrame, which
        // still advances every frame while time is frozen.
        Time.timeScale = 0;

        // For every player controller, releases held left/right input and removes the gatling idle
        // sound and the rail gun, so none of them carry on behind the end screen.
        foreach (HarryController harry in LevelManager.Instance.allHarryCtrlScripts)
        {
            harry.inputScript.callLeftOrRightReleased();
            harry.triggerScript.deleteGatlingIdleSound();
            harry.triggerScript.deleteRailGun();
        }
        if (uiScript.currentIdleSFX != null)
        {
            SoundManager.Instance.despawnSound(uiScript.currentIdleSFX, "soundsSFX");
        }

        uiScript.stopAllScreenshakes();

        // Gives the end screen controller navigation, with retry as the starting X selector and
        // home as the starting Y selector.
        uiScript.uiControllerManager.gameObject.SetActive(true);
		UIControllerManager.Instance.setUIContainer(uiScript.winEndEndlessMenuSelectors);
		UIControllerManager.Instance.currentSelX = uiScript.winEndEndlessRetrySelector;
		UIControllerManager.Instance.currentSelY = uiScript.winEndEndlessHomeSelector;

        // GameObject.Find returns null when the pool is absent or inactive, hence the check before
        // disabling it.
        GameObject soundGO = GameObject.Find("poolSoundsSFX");
        if (soundGO != null)
        {
            soundGO.gameObject.SetActive(false);
        }

        SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX);
        SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

        // The room name and the room number both come from currentMapNumber.
        uiScript.winEndEndlessRoomText.text = GameManager.Instance.getMapName(GameManager.Instance.currentMapNumber);
        uiScript.winEndEndlessRoomNumberText.text = GameManager.Instance.currentMapNumber.ToString();

        uiScript.showPauseMenu("none");

        // Demo mode skips all leaderboard wiring; the score download and upload start only for an
        // authenticated player.
        if (!GameManager.Instance.demoMode)
        {
            uiScript.winMenuScript.leaderboardButton.OnRelease += showLeaderboard;
            // These GPG handlers are removed when this screen is destroyed.
            GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += androidRetrievePlayerScoresSuccess;
            GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += androidRetrievePlayerScoresFailed;
            GPGManager.submitScoreSucceededEvent += uploadScoreSuccess;
            GPGManager.submitScoreFailedEvent += uploadScoreError;
            currentUserID = _GameCenterManager.Instance.getPlayerUsername();
            if (_GameCenterManager.Instance.isPlayerAuthenticated())
            {
                StartCoroutine(getAndSetScoreOnSteam());
            }
        }

        // setStats fills the texts before animateElements starts revealing them.
        setStats();

        // Hidden until the rank reveal in getAndSetScoreOnSteam turns it back on.
        uiScript.winMenuScript.leaderboardButton.gameObject.SetActive(false);

        StartCoroutine(animateElements());

        // saveStats runs right away, so local records are kept even when the leaderboard calls
        // fail or never start.
        saveStats();

        // A yes from MessageMenu reloads the level; a no does nothing.
        MessageMenu.yesPressed += messageConfirmed;
        MessageMenu.noPressed += messageDeclined;

		// Dialogue advancing, pausing and touch controls stay off while the end screen is up.
		LevelManager.Instance.activateDialogueAdvancer(false);
		UIManager.Instance.activatePause(false);

        LevelManager.Instance.activateTouchControls(false);
    }

    /// <summary>
    /// Removes the button and MessageMenu handlers that onActivate added, so a later activation
    /// does not stack a second copy, and turns controller navigation off.
    /// </summary>
    public override void onDeactivate()
    {
        uiScript.winMenuScript.leaderboardButton.OnRelease -= showLeaderboard;
        MessageMenu.yesPressed -= messageConfirmed;
        MessageMenu.noPressed -= messageDeclined;
        uiScript.uiControllerManager.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= androidRetrievePlayerScoresSuccess;
        GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= androidRetrievePlayerScoresFailed;
        GPGManager.submitScoreSucceededEvent -= uploadScoreSuccess;
        GPGManager.submitScoreFailedEvent -= uploadScoreError;
    }

    /// <summary>
    /// Base title text. Each subclass overrides this to name why the run ended, and animateElements
    /// calls it just before punching the title in.
    /// </summary>
    public virtual void setYouDiedText()
    {
        uiScript.winMenuScript.youDiedText.text = "YOU DIED";
    }

    /// <summary>
    /// Reveals the results one at a time on real-time waits: title, total score, survival time,
    /// wave reached, then the stat rows. Each reveal punches the scale, waits 0.15 s, plays a
    /// sound, shakes the screen and starts an effect. The waits add up to 3.6 s in both single- and
    /// two-player runs, after which animationIsDone is set.
    /// </summary>
    IEnumerator animateElements()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        setYouDiedText();
        uiScript.punchScale(uiScript.winMenuScript.youDiedText.gameObject, new Vector3(5, 5, 5), 0.15f);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

        SoundManager.Instance.playSoundUI(UIManager.Instance.levelClearedSFX);
        UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
        uiScript.winMenuScript.youDiedEffect.gameObject.SetActive(true);
        // The completion handler hides the effect and then clears itself, so it runs once per
        // reveal and does not stay attached to the animator.
        uiScript.winMenuScript.youDiedEffect.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            uiScript.winMenuScript.youDiedEffect.gameObject.SetActive(false);
            uiScript.winMenuScript.youDiedEffect.AnimationCompleted = null;
        };

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));

        // The title is hidden before the total score takes its place.
        uiScript.winMenuScript.youDiedText.gameObject.SetActive(false);


        // In two-player runs, getTotalScore is the sum of both players' scores.
        uiScript.winMenuScript.totalScoreTextMesh.text = getTotalScore().ToString();
        uiScript.punchScale(uiScript.winMenuScript.totalScoreTextMesh.gameObject, new Vector3(5, 5, 5), 0.15f);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

        SoundManager.Instance.playSoundUI(UIManager.Instance.scoreRevealedSFX);
        UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
        uiScript.winMenuScript.totalScoreEffect.gameObject.SetActive(true);
        uiScript.winMenuScript.totalScoreEffect.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            uiScript.winMenuScript.totalScoreEffect.gameObject.SetActive(false);
            uiScript.winMenuScript.totalScoreEffect.AnimationCompleted = null;
        };

        //Dead for
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

        uiScript.punchScale(uiScript.winMenuScript.deadForScaleObj, new Vector3(5, 5, 5), 0.15f);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

        SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
        UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
        uiScript.winMenuScript.deadEffect.gameObject.SetActive(true);


        // Survival time is the wave script's totalWaveTime, formatted by the UI manager.
        uiScript.winMenuScript.deadTimeTextMesh.text = uiScript.getFormatedTimer(EndlessManager.Instance.waveScript.totalWaveTime);


        // The row switches from its off look to its on look at the same moment its value is
        // written.
        uiScript.winMenuScript.deadOffObj.SetActive(false);
        uiScript.winMenuScript.deadOnObj.SetActive(true);
        uiScript.winMenuScript.deadEffect.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            uiScript.winMenuScript.deadEffect.gameObject.SetActive(false);
            uiScript.winMenuScript.deadEffect.AnimationCompleted = null;
        };


        //Wave for
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

        uiScript.punchScale(uiScript.winMenuScript.waveForScaleObj, new Vector3(5, 5, 5), 0.15f);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

        SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
        UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
        uiScript.winMenuScript.waveEffect.gameObject.SetActive(true);

        uiScript.winMenuScript.waveTextMesh.text = EndlessManager.Instance.waveScript.waveCounter.ToString();

        uiScript.winMenuScript.waveOffObj.SetActive(false);
        uiScript.winMenuScript.waveOnObj.SetActive(true);
        uiScript.winMenuScript.waveEffect.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            uiScript.winMenuScript.waveEffect.gameObject.SetActive(false);
            uiScript.winMenuScript.waveEffect.AnimationCompleted = null;
        };

        //stats
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

        // Each stat row slides to local x 0 while keeping its y and z, with a 0.15 s gap between
        // rows. Two-player runs slide the matching player 1 and player 2 rows together.
        if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
        {
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

            uiScript.moveMenu(uiScript.winMenuScript.player0StatsEnemiesKilled.gameObject, new Vector3(0, uiScript.winMenuScript.player0StatsEnemiesKilled.transform.localPosition.y, uiScript.winMenuScript.player0StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

            uiScript.moveMenu(uiScript.winMenuScript.player0StatsHighestCombo.gameObject, new Vector3(0, uiScript.winMenuScript.player0StatsHighestCombo.transform.localPosition.y, uiScript.winMenuScript.player0StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
			
			
            // The best-score row slides in with no value written here; getAndSetScoreOnSteam
            // writes bestAllTimeScore into it once the leaderboard score is known.
            uiScript.moveMenu(uiScript.winMenuScript.player0StatsBestAllTimeScore.gameObject, new Vector3(0, uiScript.winMenuScript.player0StatsBestAllTimeScore.transform.localPosition.y, uiScript.winMenuScript.player0StatsBestAllTimeScore.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
        }

        if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
        {
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

            uiScript.moveMenu(uiScript.winMenuScript.player1StatsEnemiesKilled.gameObject, new Vector3(0, uiScript.winMenuScript.player1StatsEnemiesKilled.transform.localPosition.y, uiScript.winMenuScript.player1StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            uiScript.moveMenu(uiScript.winMenuScript.player2StatsEnemiesKilled.gameObject, new Vector3(0, uiScript.winMenuScript.player2StatsEnemiesKilled.transform.localPosition.y, uiScript.winMenuScript.player2StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

            uiScript.moveMenu(uiScript.winMenuScript.player1StatsHighestCombo.gameObject, new Vector3(0, uiScript.winMenuScript.player1StatsHighestCombo.transform.localPosition.y, uiScript.winMenuScript.player1StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            uiScript.moveMenu(uiScript.winMenuScript.player2StatsHighestCombo.gameObject, new Vector3(0, uiScript.winMenuScript.player2StatsHighestCombo.transform.localPosition.y, uiScript.winMenuScript.player2StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
            SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);

            uiScript.moveMenu(uiScript.winMenuScript.player1StatsNumberOfRevives.gameObject, new Vector3(0, uiScript.winMenuScript.player1StatsNumberOfRevives.transform.localPosition.y, uiScript.winMenuScript.player1StatsNumberOfRevives.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
            uiScript.moveMenu(uiScript.winMenuScript.player2StatsNumberOfRevives.gameObject, new Vector3(0, uiScript.winMenuScript.player2StatsNumberOfRevives.transform.localPosition.y, uiScript.winMenuScript.player2StatsNumberOfRevives.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
        }

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

        // getAndSetScoreOnSteam waits on this flag before showing the rank.
        animationIsDone = true;
    }

    /// <summary>
    /// Play Games submit callback; ends the upload wait in getAndSetScoreOnSteam.
    /// </summary>
    void uploadScoreSuccess(string leaderboard, Dictionary<string, object> extras)
    {
        print("Score uploading SUCCESS");
        uploadScoreIsDone = true;
    }

    /// <summary>
    /// A failed submit still marks the upload done, so the polling loop ends, and sets foundError
    /// so the offline state is shown.
    /// </summary>
    void uploadScoreError(string leaderboard, string error)
    {
        print("Score uploading ERROR");
        foundError = true;
        uploadScoreIsDone = true;
    }

    /// <summary>
    /// A null result counts as a failure. Otherwise the stored value and rank are cast to int, and
    /// bestAllTimeScore becomes the larger of the stored score and the new total: stored 1200 with
    /// total 1500 gives 1500, and stored 2000 with total 1500 gives 2000.
    /// </summary>
    void androidRetrievePlayerScoresSuccess(GPGScore score)
    {
        if (score == null)
        {
            Debug.Log("[Zalmevel] PlayerScores: Null scores results");
            foundError = true;
            downloadScoreIsDone = true;
            return;
        }
        oldSteamScore = (int)score.value;

        bestAllTimeScore = oldSteamScore;

        if (oldSteamScore < getTotalScore())
        {
            bestAllTimeScore = getTotalScore();
        }

        currentUserRank = (int)score.rank;
        print("current user Rank is " + currentUserRank);
       
        downloadScoreIsDone = true;
    }

	/// <summary>
	/// A load failure ends the download wait and marks the error; the upload is still attempted
	/// afterwards.
	/// </summary>
	void androidRetrievePlayerScoresFailed(string leaderboard, string error)
    {
        Debug.Log("[Zalmevel] Gamecenter Scores failed to load: " + error);
        downloadScoreIsDone = true;
        foundError = true;
    }

    /// <summary>
    /// Works step by step: load the player's all-time score and wait for its callback, submit the
    /// new total and wait for that callback, build the leaderboard panel, then wait for
    /// animationIsDone. Each wait polls its flag once per frame, and only the matching success or
    /// failure callback sets that flag.
    /// </summary>
    IEnumerator getAndSetScoreOnSteam()
    {
        // The flag is cleared before the request, so a callback that fires during the call is not
        // lost.
        downloadScoreIsDone = false;

        PlayGameServices.loadCurrentPlayerLeaderboardScore(
                                GameManager.Instance.getEndlessLeaderboardMapName(),
                                GPGLeaderboardTimeScope.AllTime);


        while (!downloadScoreIsDone)
        {
            yield return new WaitForEndOfFrame();
        }


        uploadScoreIsDone = false;
        // The submit runs even when the download failed, and its result never sets foundError back
        // to false.
        PlayGameServices.submitScore(GameManager.Instance.getEndlessLeaderboardAndroidID(), (long)getTotalScore());

        while (!uploadScoreIsDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // The leaderboard panel is built whether or not an error was found.
        createLeaderboard();

        while (!animationIsDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // On any failure, only the offline object is shown in the rank area.
        if (foundError)
        {
            uiScript.winMenuScript.rankOnObj.SetActive(false);
            uiScript.winMenuScript.rankOffObj.SetActive(false);
            uiScript.winMenuScript.rankLoadingObj.SetActive(false);
            uiScript.winMenuScript.rankOfflineObj.SetActive(true);
        }
        else
        {

            uiScript.punchScale(uiScript.winMenuScript.rankForScaleObj, new Vector3(5, 5, 5), 0.15f);

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

            SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
            UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
            uiScript.winMenuScript.rankEffect.gameObject.SetActive(true);
            // The rank number and the leaderboard button appear only when the rank effect's
            // animation completes; the button stays hidden in demo mode.
            uiScript.winMenuScript.rankEffect.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {
                uiScript.winMenuScript.rankEffect.gameObject.SetActive(false);
                uiScript.winMenuScript.rankOnObj.SetActive(true);
                uiScript.winMenuScript.rankOffObj.SetActive(false);
                uiScript.winMenuScript.rankLoadingObj.SetActive(false);
                uiScript.winMenuScript.rankOfflineObj.SetActive(false);

                uiScript.winMenuScript.rankTextMesh.text = currentUserRank.ToString();

                if (!GameManager.Instance.demoMode)
                {
                    uiScript.winMenuScript.leaderboardButton.gameObject.SetActive(true);
                }
                uiScript.winMenuScript.rankEffect.AnimationCompleted = null;
            };


            uiScript.winMenuScript.player0StatsBestAllTimeScore.text = bestAllTimeScore.ToString();

            // A new all-time best gets the highscore stamp: stored 1200 with total 1500 triggers
            // it, while equal scores do not.
            if (oldSteamScore < getTotalScore())
            {
                //All time best score

                uiScript.punchScale(uiScript.winMenuScript.highscoreStamp, new Vector3(5, 5, 5), 0.15f);

                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));

                UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
                SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
            }
        }
    }

    /// <summary>
    /// Saves the current selectors, moves controller focus to the leaderboard panel and makes its
    /// close selector both the current and the exit selector. It then shows the world list, raises
    /// the vignette to sorting order 20 and slides the panel to x 0, y 0, at this object's local z
    /// minus 100.
    /// </summary>
    void showLeaderboard()
    {
        UIControllerManager.Instance.saveOldSelectors();
        UIControllerManager.Instance.setUIContainer(leaderBoardScript.leaderboardUIContainer);
        UIControllerManager.Instance.currentSelScript = leaderBoardScript.closeSelector;
        UIControllerManager.Instance.currentExitScript = leaderBoardScript.closeSelector;
        UIControllerManager.Instance.activate();

        leaderBoardScript.showWorldLeaderboard();
        leaderBoardScript.vignetteObj.SetActive(true);
        leaderBoardScript.vignetteObj.GetComponent<Renderer>().sortingOrder = 20;
        leaderBoardScript.gameObject.SetActive(true);
        ItweenHelpers.moveMenu(leaderBoardScript.gameObject, new Vector3(0f,0f, transform.localPosition.z - 100f), 0.2f, iTween.EaseType.easeOutBack, string.Empty, base.gameObject);
    }

    /// <summary>
    /// Instantiates the leaderboard prefab and asks it to load entries for the current map's
    /// leaderboard. The panel is then parked under middleCenterUIAnchor at x 2550 with 0.755 scale
    /// until showLeaderboard slides it in.
    /// </summary>
    void createLeaderboard()
    {
        GameObject thisLeaderboard = Instantiate(uiScript.endlessLeaderboardPrefab);
        leaderBoardScript = thisLeaderboard.GetComponent<LeaderBoardScores_endless>();

        leaderBoardScript.updateLeaderboards(GameManager.Instance.getEndlessLeaderboardMapName());


        thisLeaderboard.transform.parent = GameObject.Find("middleCenterUIAnchor").transform;
        thisLeaderboard.transform.localScale = new Vector3(0.755f, 0.755f, 0.755f);
        thisLeaderboard.transform.localPosition = new Vector3(2550, -15f, 0);
    }

    void messageConfirmed()
    {
        UIManager.Instance.callLevelReload();
    }

    void messageDeclined()
    {
    }

    /// <summary>
    /// Keeps per-map records as maxima: the highest score, best time and highest wave are each
    /// replaced only by a larger value. The array is indexed by currentMapNumber - 1, so map 1 is
    /// entry 0. Settings are saved even when nothing changed.
    /// </summary>
    void saveStats()
    {
        if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].HighestScore < getTotalScore())
        {
            GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].HighestScore = getTotalScore();
        }
        if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].BestTime < EndlessManager.Instance.waveScript.totalWaveTime)
        {
            GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].BestTime = EndlessManager.Instance.waveScript.totalWaveTime;
        }
        if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].HighestWave < EndlessManager.Instance.waveScript.waveCounter)
        {
            GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber - 1].HighestWave = EndlessManager.Instance.waveScript.waveCounter;
        }

        GameManager.Instance.saveSettings(1);
    }

    /// <summary>
    /// Single-player fills the player 0 rows from harryCtrlScript. Two-player fills the player 1
    /// and player 2 rows from harryCtrlScript and harryCtrlScript_2, including each player's score
    /// and revive count.
    /// </summary>
    void setStats()
    {
        if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			uiScript.winMenuScript.player0StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript.enemiesKilled.ToString();
            // Shows the highest combo minus one, so a currentHighestCombo of 5 displays 4.
            uiScript.winMenuScript.player0StatsHighestCombo.text = (LevelManager.Instance.harryCtrlScript.currentHighestCombo-1).ToString();
            if (!GameManager.Instance.demoMode)
            {
                uiScript.winMenuScript.player0UserNameText.text = _GameCenterManager.Instance.getPlayerUsername();
            }
		}
		else
		{
            uiScript.winMenuScript.player1StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript.enemiesKilled.ToString();
            uiScript.winMenuScript.player2StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript_2.enemiesKilled.ToString();
            uiScript.winMenuScript.player1StatsHighestCombo.text = (LevelManager.Instance.harryCtrlScript.currentHighestCombo - 1).ToString();
            uiScript.winMenuScript.player2StatsHighestCombo.text =( LevelManager.Instance.harryCtrlScript_2.currentHighestCombo - 1).ToString();
            uiScript.winMenuScript.player1StatsScore.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
            uiScript.winMenuScript.player2StatsScore.text = LevelManager.Instance.harryCtrlScript_2.currentLevelScore.ToString();
            uiScript.winMenuScript.player1StatsNumberOfRevives.text = LevelManager.Instance.harryCtrlScript.numberOfRevives.ToString();
            uiScript.winMenuScript.player2StatsNumberOfRevives.text = LevelManager.Instance.harryCtrlScript_2.numberOfRevives.ToString();
		}
    }

    /// <summary>
    /// In single-player the total is player 1's level score; otherwise both players' scores are
    /// added, so 800 and 650 give 1450.
    /// </summary>
    int getTotalScore()
    {
        if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
        {
            return LevelManager.Instance.harryCtrlScript.currentLevelScore;
        }
        else
        {
            return LevelManager.Instance.harryCtrlScript.currentLevelScore + LevelManager.Instance.harryCtrlScript_2.currentLevelScore;
        }
    }
}
