using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Prime31;
using I2.Loc;

public class State_mainGUI_showEndlessMenu : FSM_GameState {

	private MainMenuBehaviour baseScript;
	private bool downloadScoreIsDone;
	private bool foundError;
	private LeaderBoardScores_endless leaderBoardScript;
	private int rankGlobal;
	private int rankFriend;
	private string currentUserID;

	private void Awake() {
		this.baseScript = this.transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	public override void onActivate() {
		UIControllerManager.Instance.setUIContainer(this.baseScript.allEndlessMenuUIContainer);
		UIControllerManager.Instance.currentSelY = this.baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelB = this.baseScript.backButtonSel;
		UIControllerManager.Instance.currentSelX = this.baseScript.playButtonSel;
		this.baseScript.EndlessMapMenuObj.SetActive(true);

		//download leaderboard

		this.currentUserID = _GameCenterManager.Instance.getPlayerUsername();

		#if UNITY_ANDROID		
		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += androidRetrievePlayerScoresSuccess;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += androidRetrievePlayerScoresFailed;
		#endif

		this.baseScript.backButton.OnRelease += this.backButtonPressed;
		this.baseScript.homeButton.OnRelease += this.homeButtonPressed;
		
		this.baseScript.endlessMenuHardBtn.OnRelease += this.hardButtonPressed;
		this.baseScript.endlessMenuNormalBtn.OnRelease += this.regularButtonPressed;
		if (!GameManager.Instance.demoMode)
			this.baseScript.endlessMenuLeaderboardBtn.OnRelease += this.leaderboardButtonPressed;
		
		this.baseScript.playButton.OnRelease += this.playButtonPressed;
		
		this.baseScript.endlessAllMissionBtnScripts[0].missionBtn.OnRelease += this.map1Pressed;
		this.baseScript.endlessAllMissionBtnScripts[1].missionBtn.OnRelease += this.map2Pressed;
		this.baseScript.endlessAllMissionBtnScripts[2].missionBtn.OnRelease += this.map3Pressed;
		this.baseScript.endlessAllMissionBtnScripts[3].missionBtn.OnRelease += this.map4Pressed;
		this.baseScript.endlessAllMissionBtnScripts[4].missionBtn.OnRelease += this.map5Pressed;
		
		if (!this.baseScript.endlessAllMissionBtnScripts[4].lockIconObj.activeSelf)
			this.baseScript.unlockMapsText.SetActive(false);
		
		//move Back and Play Button
		this.baseScript.moveInBackButton();
		this.baseScript.moveInPlayButton();

		//setup Menu screen
		this.baseScript.moveMenu(this.baseScript.EndlessMapMenuObj, new Vector3(-460, this.baseScript.EndlessMapMenuObj.transform.localPosition.y, this.baseScript.EndlessMapMenuObj.transform.localPosition.z),
			0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
		this.baseScript.moveMenu(this.baseScript.EndlessDifficultyObj, new Vector3(0, -570, this.baseScript.EndlessDifficultyObj.transform.localPosition.z),
			0.3f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		this.updateMapButton(1); //set to map 1
		this.updateDifficultyGroup();

		Localize locTxt = this.baseScript.endlessMenuPlayerInfoText.GetComponent<Localize>();
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			locTxt.SetTerm("MainGUI_UpgradeMenu/GameTypeEndlessInfo", null);
		} else {
			locTxt.SetTerm("MainGUI_UpgradeMenu/GameTypeMultiplayerInfo", null);
		}

		//demoMode
		if (!GameManager.Instance.demoMode)
			this.baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
		
		UIControllerManager.Instance.setSelectorTo(MainMenuBehaviour.Instance.playButtonSel, 0);
		this.setStats();
	}

	public override void onDeactivate() {
		//unbind from onDownloadScores
		#if UNITY_ANDROID
		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= androidRetrievePlayerScoresSuccess;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= androidRetrievePlayerScoresFailed;
		#endif
		#if (UNITY_IPHONE || UNITY_IOS) && !UNITY_TVOS
		_GameCenterManager.OnRetrievePlayerScoreFinished -= iOSRetrievePlayerScoreFinished;
		#endif
		
		this.baseScript.backButton.OnRelease -= this.backButtonPressed;
		this.baseScript.homeButton.OnRelease -= this.homeButtonPressed;

		this.baseScript.endlessMenuHardBtn.OnRelease -= this.hardButtonPressed;
		this.baseScript.endlessMenuNormalBtn.OnRelease -= this.regularButtonPressed;
		if (!GameManager.Instance.demoMode)	
			this.baseScript.endlessMenuLeaderboardBtn.OnRelease -= this.leaderboardButtonPressed;
		this.baseScript.playButton.OnRelease -= this.playButtonPressed;
		
		this.baseScript.endlessAllMissionBtnScripts[0].missionBtn.OnRelease -= this.map1Pressed;
		this.baseScript.endlessAllMissionBtnScripts[1].missionBtn.OnRelease -= this.map2Pressed;
		this.baseScript.endlessAllMissionBtnScripts[2].missionBtn.OnRelease -= this.map3Pressed;
		this.baseScript.endlessAllMissionBtnScripts[3].missionBtn.OnRelease -= this.map4Pressed;
		this.baseScript.endlessAllMissionBtnScripts[4].missionBtn.OnRelease -= this.map5Pressed;

		this.baseScript.moveMenu(this.baseScript.EndlessMapMenuObj, new Vector3(2000, this.baseScript.EndlessMapMenuObj.transform.localPosition.y, this.baseScript.EndlessMapMenuObj.transform.localPosition.z),
			0.3f, iTween.EaseType.easeInBack, "none", this.gameObject);
		this.baseScript.moveMenu(this.baseScript.EndlessDifficultyObj, new Vector3(0, -1000, this.baseScript.EndlessDifficultyObj.transform.localPosition.z),
			0.3f, iTween.EaseType.easeInBack, string.Empty, this.gameObject);
		
		//remove old selectors
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelX = null;
	}

	private void setStats() {

	}

	private void callUpdateMapButton() {
		switch(GameManager.Instance.currentMapNumber) {
		case 1: this.updateMapButton(1); break; //map 1
		case 2: this.updateMapButton(2); break; //map 2
		case 3: this.updateMapButton(3); break; //map 3
		case 4: this.updateMapButton(4); break; //map 4
		case 5: this.updateMapButton(5); break; //map 5
		}
	}

	private void updateMapButton(int mapNumber) {
		GameManager.Instance.currentMapNumber = mapNumber;
		for (int f = 0; f < this.baseScript.endlessAllMissionBtnScripts.Length; f++) {
			if (f + 1 == mapNumber) {
				this.baseScript.endlessAllMissionBtnScripts[f].turnOn();
			} else {
				this.baseScript.endlessAllMissionBtnScripts[f].turnOff();
			}
		}
		this.baseScript.endlessMenuHighescoreText.text = GameManager.Instance.allEndlessAchievements[mapNumber-1].HighestScore.ToString();
		this.baseScript.endlessMenuHighestWaveText.text = GameManager.Instance.allEndlessAchievements[mapNumber - 1].HighestWave.ToString();
		this.baseScript.endlessMenuBestTimeText.text = this.baseScript.getFormatedTimer(GameManager.Instance.allEndlessAchievements[mapNumber-1].BestTime).ToString();

		this.baseScript.endlessMenuMapNameText.text = GameManager.Instance.getMapName(mapNumber);
		this.baseScript.endlessMenuMapNumberText.text = mapNumber.ToString();

		//retrieve leaderboard scores and update leaderboard
		if (!GameManager.Instance.demoMode) {
			Debug.Log("[Zalmevel] getting steam scores");
			StartCoroutine(this.getScoreOnSteam());
		}
	}
	
	private void updateDifficultyGroup() {
		tk2dUIToggleButtonGroup difficultyGroup = this.baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard) {
			difficultyGroup.SelectedIndex = 1;
		} 
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.medium) {
			difficultyGroup.SelectedIndex = 0;
		} 
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.easy) {
			difficultyGroup.SelectedIndex = 0;
		}
	}
	
	private void Update() {
		if (Input.GetKeyUp("escape"))
			this.backButtonPressed();
	}
	
	private void playButtonPressed() {
		this.baseScript.currentLevelToLoad = "map_" + GameManager.Instance.currentMapNumber.ToString("00");
		
		GameManager.Instance.loadLevel("loadingUI",true,true);
		GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
	}
	
	private void leaderboardButtonPressed() {
		//demoMode
		if (GameManager.Instance.demoMode) return;

		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.swipeSFX);
		this.showLeaderboard();
	}

	private void hardButtonPressed() {
		GameManager.Instance.currentLevelDifficulty = GameManager.levelDifficulties.hard;
		tk2dUIToggleButtonGroup buttonGroup = this.baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		buttonGroup.SelectedIndex = 1;
		this.baseScript.playDifficultySwitch();
		callUpdateMapButton();
		UIControllerManager.Instance.setSelectorTo(MainMenuBehaviour.Instance.allEndlessMenuUIContainer[2], 0);
	}
	
	private void regularButtonPressed() {
		GameManager.Instance.currentLevelDifficulty = GameManager.levelDifficulties.medium;
		tk2dUIToggleButtonGroup buttonGroup = this.baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		buttonGroup.SelectedIndex = 0;
		this.baseScript.playDifficultySwitch();
		callUpdateMapButton();
		UIControllerManager.Instance.setSelectorTo(MainMenuBehaviour.Instance.allEndlessMenuUIContainer[1], 0);
	}
	
	private void map1Pressed() {
		if (!this.baseScript.endlessAllMissionBtnScripts[0].lockIconObj.activeSelf)
			this.updateMapButton(1);
	}
	
	private void map2Pressed() {
		if (!this.baseScript.endlessAllMissionBtnScripts[1].lockIconObj.activeSelf)
			this.updateMapButton(2);
	}
	
	private void map3Pressed() {
		if (!this.baseScript.endlessAllMissionBtnScripts[2].lockIconObj.activeSelf)
			this.updateMapButton(3);
	}
	
	private void map4Pressed() {
		if (!this.baseScript.endlessAllMissionBtnScripts[3].lockIconObj.activeSelf)
			this.updateMapButton(4);
	}
	
	private void map5Pressed() {
		if (!this.baseScript.endlessAllMissionBtnScripts[4].lockIconObj.activeSelf)
			this.updateMapButton(5);
	}

	private void backButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX);
		this.moveOutEndlessMenu("callGameTypeMenu");
	}
	
	private void homeButtonPressed() {
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.portalDoorCloseSFX);
		this.moveOutEndlessMenu("callMainMenu");
	}

	private void moveOutEndlessMenu(string onCompleteCall) {
		this.baseScript.moveMenu(this.baseScript.EndlessDifficultyObj, new Vector3(0, -1000, this.baseScript.EndlessDifficultyObj.transform.localPosition.z), 
			0.3f,iTween.EaseType.easeInBack,string.Empty,this.gameObject);
		this.baseScript.moveMenu(this.baseScript.EndlessMapMenuObj, new Vector3(2000, this.baseScript.EndlessMapMenuObj.transform.localPosition.y, this.baseScript.EndlessMapMenuObj.transform.localPosition.z), 
			this.baseScript.menuMoveInOutTime,iTween.EaseType.easeInBack,onCompleteCall,this.gameObject);
	}

	private void callGameTypeMenu() {
		this.baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu>();
	}

	private void callMainMenu() {
		this.baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
		
	private IEnumerator getScoreOnSteam() {
		//demoMode
		if (GameManager.Instance.demoMode) yield break;

		this.downloadScoreIsDone = false;
		this.foundError = false;
		this.baseScript.endlessLeaderboardLoadingObj.SetActive(true);
		this.baseScript.endlessLeaderbaordOfflineObj.SetActive(false);

		this.baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
		this.baseScript.endlessMenuWorldRankOnObj.SetActive(false);
		this.baseScript.endlessMenuWorldRankOfflineObj.SetActive(false);
		this.baseScript.endlessMenuWorldRankLoadingObj.SetActive(true);
		this.baseScript.endlessMenuFriendRankOnObj.SetActive(false);
		this.baseScript.endlessMenuFriendRankOfflineObj.SetActive(false);
		this.baseScript.endlessMenuFriendRankLoadingObj.SetActive(true);

		#if UNITY_ANDROID
			PlayGameServices.loadCurrentPlayerLeaderboardScore(GameManager.Instance.getEndlessLeaderboardAndroidID(), GPGLeaderboardTimeScope.AllTime, false);
		#endif

		#if (UNITY_IPHONE || UNITY_IOS) && !UNITY_TVOS
			_GameCenterManager.OnRetrievePlayerScoreFinished -= iOSRetrievePlayerScoreFinished;
			_GameCenterManager.OnRetrievePlayerScoreFinished += iOSRetrievePlayerScoreFinished;
			_GameCenterManager.Instance.retrieveHighScoreForLeaderboard(GameManager.Instance.getEndlessLeaderboardIosID(), TimeScope.AllTime);
		#endif		

		#if !UNITY_ANDROID && !((UNITY_IPHONE || UNITY_IOS) && !UNITY_TVOS)
			this.foundError = true;
			this.downloadScoreIsDone = true;
		#endif
		
		while (!this.downloadScoreIsDone) {
			yield return new WaitForEndOfFrame();
		}

		this.createLeaderboard();
		while (this.leaderBoardScript.isLoading) {
			yield return new WaitForEndOfFrame();
		}
		if (this.foundError) {
			this.baseScript.endlessLeaderboardLoadingObj.SetActive(false);
			this.baseScript.endlessLeaderbaordOfflineObj.SetActive(true);
			this.baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
			this.baseScript.endlessMenuWorldRankOnObj.SetActive(false);
			this.baseScript.endlessMenuWorldRankOfflineObj.SetActive(true);
			this.baseScript.endlessMenuWorldRankLoadingObj.SetActive(false);
			this.baseScript.endlessMenuFriendRankOnObj.SetActive(false);
			this.baseScript.endlessMenuFriendRankOfflineObj.SetActive(true);
			this.baseScript.endlessMenuFriendRankLoadingObj.SetActive(false);
		} else {
			this.baseScript.endlessLeaderboardLoadingObj.SetActive(false);
			this.baseScript.endlessLeaderbaordOfflineObj.SetActive(false);
			this.baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(true);
			this.baseScript.endlessMenuWorldRankOnObj.SetActive(true);
			this.baseScript.endlessMenuWorldRankOfflineObj.SetActive(false);
			this.baseScript.endlessMenuWorldRankLoadingObj.SetActive(false);
			this.baseScript.endlessMenuFriendRankOnObj.SetActive(true);
			this.baseScript.endlessMenuFriendRankOfflineObj.SetActive(false);
			this.baseScript.endlessMenuFriendRankLoadingObj.SetActive(false);

			this.updateUserRankText();
		}
	}

	private void updateUserRankText() {
		int globalRank = 0, friendRank = 0;
		LeaderBoard_rankItem[] leftLeaderboardItems = this.leaderBoardScript.leftLeaderBoard.transform.GetComponentsInChildren<LeaderBoard_rankItem>(true);
		LeaderBoard_rankItem[] rightLeaderboardItems = this.leaderBoardScript.rightLeaderBoard.transform.GetComponentsInChildren<LeaderBoard_rankItem>(true);
		foreach(var leftItem in leftLeaderboardItems) {
			if ((ObscuredString)leftItem.userNameText.text == GameManager.Instance.currentUserName) {
				friendRank = int.Parse(leftItem.rankText.text.Replace(".",string.Empty));
				break;
			}
		}
		foreach(var rightItem in rightLeaderboardItems) {
			if ((ObscuredString)rightItem.userNameText.text == GameManager.Instance.currentUserName) {
				globalRank = int.Parse(rightItem.rankText.text.Replace(".",string.Empty));
				break;
			}
		}
		
		this.baseScript.endlessMenuFriendRankText.text = friendRank.ToString();
		this.baseScript.endlessMenuWorldRankText.text = globalRank.ToString();
	}

	private void createLeaderboard() {
		if (this.leaderBoardScript != null)
			Destroy(this.leaderBoardScript.gameObject);
		GameObject leaderboard = Instantiate(this.baseScript.endlessLeaderboardPrefab);
		
		this.leaderBoardScript = leaderboard.GetComponent<LeaderBoardScores_endless>();
		this.leaderBoardScript.updateLeaderboards(GameManager.Instance.getEndlessLeaderboardMapName());
		
		leaderboard.transform.parent = GameObject.Find("middleCenterUIAnchor").transform;
		leaderboard.transform.localScale = new Vector3(0.95f,0.95f,0.95f);
		leaderboard.transform.localPosition = new Vector3 (2550,-15,0);
	}
	
	private void showLeaderboard() {
		UIControllerManager.Instance.saveOldSelectors();
		UIControllerManager.Instance.setUIContainer(this.leaderBoardScript.leaderboardUIContainer);
		UIControllerManager.Instance.currentSelScript = this.leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentExitScript = this.leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentSelB = this.leaderBoardScript.closeSelector;
		UIControllerManager.Instance.activate();
		this.leaderBoardScript.showWorldLeaderboard();
		this.leaderBoardScript.vignetteObj.SetActive(true);
		this.leaderBoardScript.vignetteObj.GetComponent<Renderer>().sortingOrder = 20;
		this.leaderBoardScript.gameObject.SetActive(true);
		ItweenHelpers.moveMenu(this.leaderBoardScript.gameObject, new Vector3(0,0, this.transform.localPosition.z - 100),0.2f,iTween.EaseType.easeInOutQuart,string.Empty,this.gameObject);
	}

	#if UNITY_ANDROID
	private void androidRetrievePlayerScoresSuccess(GPGScore score) {
		if (score == null) {
			Debug.Log("[Zalmevel] PlayerScores: Null scores results");
			foundError = true;
			this.downloadScoreIsDone = true;
		} else {
			this.rankGlobal = (int)score.rank;
			this.downloadScoreIsDone = true;
		}
	}
	
	private void androidRetrievePlayerScoresFailed(string leaderboard, string error) {
		Debug.Log("[Zalmevel] PlayerScores: Failed to download player scores: " + error);
		foundError = true;
		this.rankGlobal = 1;
		this.downloadScoreIsDone = true;
	}
	#endif
	
	#if (UNITY_IPHONE || UNITY_IOS) && !UNITY_TVOS
	private void iOSRetrievePlayerScoreFinished(bool success, double score, int rank, string category) {
		if (!success)
			this.foundError = true;
		if (rank != 0)
			this.rankGlobal = rank;
		else this.rankGlobal = 1;
		this.downloadScoreIsDone = true;
	}
	#endif
}
