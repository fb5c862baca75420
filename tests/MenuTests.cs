// The main menu, played through the host's mainMenu scene: start, save and load,
// navigation, portal, game type, arcade and endless menus, language, controls, difficulty.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using InControl;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds its own GameRun, which resets the Engine and gives the game a fresh temp
	/// data folder. Tests share saves only when one passes an earlier run's DataPath to Menu or
	/// GameRun, and GameRun's assembly attribute keeps them from running in parallel over the
	/// shared static Engine state.
	/// </summary>
	public class MenuTests
	{
		/// <summary>
		/// The main menu FSM state that launches and home buttons end in; the tests compare
		/// MenuState against it.
		/// </summary>
		const string Portal = "State_mainGUI_showEntrancePortal";

		// A launch after the tutorial was finished once: it stays in the main menu. The portal hands
		// the menu controller its buttons one second after it opens.
		internal static GameRun Menu(string dataPath = null)
		{
			// boot is false so the run does not load the boot scene yet: the PreviouslyLaunched
			// flag is set first, and only then is the boot scene loaded.
			GameRun run = new GameRun(dataPath, false);
			ObscuredPrefs.SetBool("PreviouslyLaunched", true);
			Engine.LoadScene(Host.Scenes.Boot);
			// Wait steps simulated frames, so the clicks that follow find the portal's buttons
			// handed over; the run is returned so calls can be chained.
			return run.Wait(1.1f);
		}

		/// <summary>
		/// The state of the FSM_StateManager named mainMenuFSM, given as its state class name, or
		/// null when there is no such manager or it has no current state.
		/// </summary>
		static string MenuState(GameRun run) { return run.State("mainMenuFSM"); }

		static MessageMenu MessageBox()
		{
			// The MessageMenu on the first active object, or null when none is showing;
			// activeInHierarchy keeps hidden boxes out.
			return Engine.AllObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MessageMenu>()).FirstOrDefault(m => m != null);
		}

		static void PlayLevelOne(GameRun run)
		{
			// Each 0.5 s wait lets the menu change finish before the next click. The level button
			// is the child named levelButton under the first entry of allLevelButtonScripts. The
			// sequence ends on play and leaves the caller to wait for the level.
			run.Do("click mainEnterButton", "wait 0.5", "click gameTypeArcadeSelectBtn", "wait 0.5", "click allMissionButtons_1", "wait 0.5",
				"click allLevelButtonScripts_0/levelButton", "click playButton");
		}

		[Fact]
		public void FirstLaunchPlaysTheTutorialALaterOneOpensTheMenu()
		{
			// A default GameRun boots at once in an empty save folder with PreviouslyLaunched
			// unset, and must reach level_00 within 3 simulated seconds.
			GameRun first = new GameRun();
			first.Until(() => Engine.CurrentScene == "level_00", 3, "the tutorial on a first launch");
			// What the tutorial's final words do.
			GameManager.Instance.CompletedTutorial();
			// Quitting writes the saves that the second run starts on, since it is given the same
			// DataPath.
			first.QuitGame();
			Assert.Empty(first.Errors);

			// The second launch does not use Menu and sets no flag, so it must find the finished
			// tutorial in the first run's saves alone.
			GameRun later = new GameRun(first.DataPath).Wait(2);
			Assert.Equal("mainMenu", Engine.CurrentScene);
			Assert.Equal(Portal, MenuState(later));
			Assert.Empty(later.Errors);
		}

		[Fact]
		public void ProgressIsSavedOnQuitAndLoadedFromTheFileOrElseThePrefs()
		{
			GameRun run = Menu();
			GameManager gm = GameManager.Instance;
			gm.totalCoinsCollected = 1234;
			gm.allMapUnlocks[2].IsUnlocked = true;
			gm.allMapUnlocks[3].isSelectedEasy = true;
			gm.allMapUnlocks[3].isSelectedHard = true;
			gm.allLevelAchievements[7].Highscore = 550;
			gm.currentLevelDifficulty = GameManager.levelDifficulties.hard;
			// QuitGame writes the progress; the path below is where the test expects the save file
			// inside the run's data folder.
			run.QuitGame();
			string file = Path.Combine(run.DataPath, "SavesDir", "saveData.sav");
			Assert.True(File.Exists(file), "no save file");

			// The same checks run twice: first with the save file in place, then with it deleted
			// so that only the prefs are left to load from. Both must give the same values.
			foreach (string from in new[] { "file", "prefs" })
			{
				if (from == "prefs") File.Delete(file);
				GameRun again = Menu(run.DataPath);
				gm = GameManager.Instance;
				Assert.Equal(1234, (int)gm.totalCoinsCollected);
				Assert.True(gm.allMapUnlocks[2].IsUnlocked, "map 2 unlock from " + from);
				// isSelectedMedium was never set, so it must still read false: a load that turned
				// on every selection fails here.
				Assert.True(gm.allMapUnlocks[3].isSelectedEasy && !gm.allMapUnlocks[3].isSelectedMedium && gm.allMapUnlocks[3].isSelectedHard, "map 3 selections from " + from);
				Assert.Equal(GameManager.levelDifficulties.hard, gm.currentLevelDifficulty);
				// The Highscore written above is expected back under highscoreMedium.
				Assert.Equal(550, (int)gm.allLevelAchievements[7].highscoreMedium);
				Assert.Empty(again.Errors);
			}

			// Clearing all saved data takes the save file too: the next start is a new game.
			gm.saveSettings(1);
			gm.clearAllSavedData();
			// A relaunch on the same folder: map 2 locked again and a coin total other than 1234
			// show that nothing from the earlier saves survived the clear.
			Menu(run.DataPath);
			Assert.False(GameManager.Instance.allMapUnlocks[2].IsUnlocked, "map 2 unlock cleared");
			Assert.NotEqual(1234, (int)GameManager.Instance.totalCoinsCollected);
		}

		[Fact]
		public void KeysAndPadMoveConfirmAndGoBackAndAnswerTheMessageBox()
		{
			GameRun run = Menu();
			UIControllerManager ui = UIControllerManager.Instance;
			run.Do("click mainEnterButton", "wait 0.5");
			// Entering the game type menu puts the controller's selection on the arcade button, so
			// the moves below start from it.
			Assert.Equal("gameTypeArcadeSelectBtn", ui.currentSelScript.name);

			// Keys: move, confirm, back.
			run.Do("press RightArrow");
			Assert.Equal("gameTypeEndlessSelectBtn", ui.currentSelScript.name);
			// Return confirms the selection, endless here, and Escape goes back one menu.
			run.Do("press Return", "wait 0.5");
			Assert.Equal("State_mainGUI_showEndlessMenu", MenuState(run));
			run.Do("press Escape", "wait 0.5");
			Assert.Equal("State_mainGUI_showGameTypeMenu", MenuState(run));

			// Pad: move there and back, confirm, B for back, Y for home.
			run.Do("pad DPadRight", "pad DPadLeft");
			Assert.Equal("gameTypeArcadeSelectBtn", ui.currentSelScript.name);
			run.Do("pad Action1", "wait 0.5");
			Assert.Equal("State_mainGUI_showMainMenu", MenuState(run));
			run.Do("pad Action2", "wait 0.5");
			Assert.Equal("State_mainGUI_showGameTypeMenu", MenuState(run));
			run.Do("pad Action4", "wait 1.5");
			Assert.Equal(Portal, MenuState(run));

			// The message box starts on "no"; Return answers it, left then Return says yes.
			run.Do("click exitButton", "wait 0.4", "press Return", "wait 1.2");
			Assert.Equal(Portal, MenuState(run));
			Assert.False(Engine.QuitRequested);
			// No wait follows the last Return: the yes answer requests the quit at once.
			run.Do("click exitButton", "wait 0.4", "press LeftArrow", "press Return");
			Assert.True(Engine.QuitRequested);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void PortalTogglesSoundAndMusicEntersAndAsksBeforeQuitting()
		{
			GameRun first = Menu();
			// One click on each turns its multiplier from on to 0, as the asserts below show.
			first.Do("click soundSFXOnOffButton", "click musicOnOffButton");
			Assert.Equal(0f, (float)GameManager.Instance.soundSFXMultiplier);
			Assert.Equal(0f, (float)GameManager.Instance.musicMultiplier);
			first.QuitGame();
			Assert.Empty(first.Errors);

			// A relaunch shows the saved settings; one click on each turns it back on.
			GameRun run = Menu(first.DataPath);
			MainMenuBehaviour menu = MainMenuBehaviour.Instance;
			GameManager gm = GameManager.Instance;
			// The off icons are shown and the sound pool object is inactive on the relaunch, so
			// the settings came back from the save.
			Assert.True(menu.soundSFXOffIconObj.activeSelf && menu.musicOffIconObj.activeSelf);
			Assert.False(menu.soundSFXPoolObj.activeSelf);
			run.Do("click soundSFXOnOffButton", "click musicOnOffButton");
			Assert.Equal(1f, (float)gm.soundSFXMultiplier);
			Assert.Equal(1f, (float)gm.musicMultiplier);
			Assert.False(menu.soundSFXOffIconObj.activeSelf || menu.musicOffIconObj.activeSelf);

			run.Do("click mainEnterButton", "wait 0.5");
			Assert.Equal("State_mainGUI_showGameTypeMenu", MenuState(run));
			// Going home needs a longer wait than a move between menus before exit is clicked on
			// the portal.
			run.Do("click homeButton", "wait 1.2");

			run.Do("click exitButton", "wait 0.3");
			MessageMenu box = MessageBox();
			Assert.Equal(LocalizationManager.GetTermTranslation("MessageMenu/AreYouSure"), box.infoText.text);
			// The quit question offers yes and no but no close button.
			Assert.True(box.yesBtn.gameObject.activeSelf && box.noBtn.gameObject.activeSelf && !box.closeBtn.gameObject.activeSelf, "yes and no only");
			run.Do("click noBtn", "wait 0.5");
			Assert.Equal(Portal, MenuState(run));
			Assert.False(Engine.QuitRequested);
			run.Do("click exitButton", "wait 0.3", "click yesBtn");
			Assert.True(Engine.QuitRequested);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void GameTypeLeadsToTheMapOrEndlessMenuAndBack()
		{
			GameRun run = Menu();
			run.Do("click mainEnterButton", "wait 0.5", "click gameTypeArcadeSelectBtn", "wait 0.5");
			Assert.Equal("State_mainGUI_showMainMenu", MenuState(run));
			Assert.Equal(GameManager.gameMode.arcade, GameManager.Instance.currentGameMode);
			run.Do("click backButton", "wait 0.5");
			Assert.Equal("State_mainGUI_showGameTypeMenu", MenuState(run));
			run.Do("click gameTypeEndlessSelectBtn", "wait 0.5");
			Assert.Equal("State_mainGUI_showEndlessMenu", MenuState(run));
			Assert.Equal(GameManager.gameMode.endless, GameManager.Instance.currentGameMode);
			run.Do("click backButton", "wait 0.5");
			Assert.Equal("State_mainGUI_showGameTypeMenu", MenuState(run));
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void LevelSelectShowsLocksStarsAndInfoAndPlaysTheChosenLevel()
		{
			GameRun run = Menu();
			GameManager gm = GameManager.Instance;
			MainMenuBehaviour menu = MainMenuBehaviour.Instance;
			gm.allLevelAchievements[1].StarsAchieved = 2;
			gm.allLevelAchievements[1].Highscore = 350;
			run.Do("click mainEnterButton", "wait 0.5", "click gameTypeArcadeSelectBtn", "wait 0.5", "click allMissionButtons_1", "wait 0.5");
			// Button indices are zero-based: entry 0 is level 1, labelled "01".
			LevelButtonBehavoiur first = menu.allLevelButtonScripts[0], second = menu.allLevelButtonScripts[1];
			Assert.Equal("01", first.levelText.text);
			Assert.True(first.star2Full.gameObject.activeSelf && !first.star3Full.gameObject.activeSelf, "two stars on level 1");
			Assert.True(second.lockedObj.activeSelf, "level 2 locked on a new game");

			// A click on the locked level 2 leaves levelInfoButton hidden.
			run.Do("click allLevelButtonScripts_1/levelButton");
			Assert.False(menu.levelInfoButton.gameObject.activeSelf);
			run.Do("click allLevelButtonScripts_0/levelButton", "click levelInfoButton", "wait 0.3");
			Assert.Equal("State_mainGUI_showLevelInfo", MenuState(run));
			Assert.Equal("350", run.Text("levelInfoHighscoreText"));
			run.Do("click levelInfoMenuCloseButton", "wait 0.5");
			Assert.Equal("State_mainGUI_showMissionMapMenu", MenuState(run));

			// A locked map keeps the map; once map 2 and its first level are open, play starts level 7.
			run.Do("click allMissionButtons_2");
			// A click on a locked map keeps the current map number at 1.
			Assert.Equal(1, gm.currentMapNumber);
			gm.allMapUnlocks[2].IsUnlocked = true;
			gm.allLevelAchievements[7].Unlocked = true;
			// Map 2's first level button stands for level 7, the entry unlocked in
			// allLevelAchievements above.
			run.Do("click allMissionButtons_2", "click allLevelButtonScripts_0/levelButton");
			// Back to the maps and into map 2 again: the chosen level keeps its frame.
			run.Do("click backButton", "wait 0.5", "click allMissionButtons_2", "wait 0.5");
			// The frame's animator keeps the last clip it played as CurrentClip; no frames are
			// drawn.
			Assert.Equal("Level_Select_Mission_Selection_Active", first.levelFrame.CurrentClip.name);
			run.Do("click allLevelButtonScripts_0/levelButton", "click playButton");
			run.Until(() => Engine.CurrentScene == "level_07", 5, "level_07 loaded");
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void EndlessMenuShowsRecordsTakesMapAndDifficultyAndPlaysTheMap()
		{
			GameRun run = Menu();
			GameManager gm = GameManager.Instance;
			MainMenuBehaviour menu = MainMenuBehaviour.Instance;
			gm.allMapUnlocks[2].IsUnlocked = true;
			gm.allEndlessAchievements[1].HighestScore = 4321;
			gm.allEndlessAchievements[1].HighestWave = 12;
			run.Do("click mainEnterButton", "wait 0.5", "click gameTypeEndlessSelectBtn", "wait 0.5");
			Assert.Equal("MAP 01", run.Text("endlessMenuMapNameText"));

			// Mission button indices are one below the map number: _2 is map 3, still locked, so
			// the name stays. _1 is map 2, unlocked above, and shows the records stored at
			// allEndlessAchievements[1].
			run.Do("click endlessAllMissionBtnScripts_2/missionBtn");
			Assert.Equal("MAP 01", run.Text("endlessMenuMapNameText"));
			run.Do("click endlessAllMissionBtnScripts_1/missionBtn");
			Assert.Equal("MAP 02", run.Text("endlessMenuMapNameText"));
			Assert.Equal("4321", run.Text("endlessMenuHighescoreText"));
			Assert.Equal("12", run.Text("endlessMenuHighestWaveText"));

			run.Do("click endlessMenuHardBtn");
			Assert.Equal(GameManager.levelDifficulties.hard, gm.currentLevelDifficulty);
			run.Do("click endlessMenuNormalBtn");
			// The normal button selects the medium difficulty.
			Assert.Equal(GameManager.levelDifficulties.medium, gm.currentLevelDifficulty);
			// Each map or difficulty loads the scores again into a new board, which takes the old one's place.
			Assert.Single(Engine.AllObjects, o => o.name.Contains("(Clone)") && o.GetComponent<LeaderBoardScores_endless>() != null);

			// Never signed in: the leaderboard and the ranks show offline.
			run.Until(() => menu.endlessLeaderbaordOfflineObj.activeSelf, 3, "offline leaderboard");
			// Both rank fields show offline too, and the leaderboard button stays hidden.
			Assert.True(menu.endlessMenuWorldRankOfflineObj.activeSelf && menu.endlessMenuFriendRankOfflineObj.activeSelf);
			Assert.False(menu.endlessMenuLeaderboardBtn.gameObject.activeSelf);

			run.Do("click playButton");
			// Play loads the scene of the map chosen above, map_02.
			run.Until(() => Engine.CurrentScene == "map_02", 5, "map_02 loaded");
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void ChosenLanguageTranslatesAndIsKeptAfterRestart()
		{
			GameRun run = Menu();
			run.Do("click languageBtn", "wait 0.3", "click languageFrenchBtn");
			// The French checkbox is on as soon as it is clicked.
			Assert.True(MainMenuBehaviour.Instance.allLanguageCheckBoxScripts.Single(b => b.languageName == "French").toggleBtn.IsOn);
			run.Do("click languageCloseBtn", "wait 0.5", "click exitButton", "wait 0.3");
			// The quit question then comes in French.
			Assert.Equal("Voulez-vous vraiment quitter ?", MessageBox().infoText.text);
			run.QuitGame();

			// The relaunch on the same folder must still show French, so the chosen language was
			// saved by the quit.
			GameRun again = Menu(run.DataPath);
			again.Do("click exitButton", "wait 0.3");
			Assert.Equal("Voulez-vous vraiment quitter ?", MessageBox().infoText.text);
			Assert.Empty(run.Errors);
			Assert.Empty(again.Errors);
		}

		[Fact]
		public void ReboundKeyMovesInALevelIsSavedAndResetGivesDefaults()
		{
			GameRun run = Menu();
			// After the slot click, the next key pressed, J, becomes slot 0's binding and its
			// label.
			run.Do("click customCtrlBtn", "wait 0.3", "click allCtrlScripts_0/slotButton", "press J");
			Assert.Equal("J", MainMenuBehaviour.Instance.allCtrlScripts[0].keyText.text);
			run.Do("click customCtrlSaveBtn", "wait 0.5");
			Assert.Equal(Portal, MenuState(run));

			PlayLevelOne(run);
			run.Until(() => run.InState("State_Level_isPlaying"), 10, "level_01 playing");
			Transform harry = LevelManager.Instance.harryCtrlScript.transform;
			float x = harry.position.x;
			run.Do("hold A", "wait 0.5", "release A");
			// A no longer moves the character: its x stays the same.
			Assert.Equal(x, harry.position.x);
			run.Do("hold J", "wait 0.5", "release J");
			// J walks it more than 10 units left in half a simulated second.
			Assert.True(harry.position.x < x - 10, "J walks left");
			Assert.Empty(run.Errors);

			// The save button wrote it: a restart without quitting has it; reset brings back A.
			GameRun again = Menu(run.DataPath);
			// Menu here is a restart on the same folder with no QuitGame before it, so the binding
			// comes from the save button alone.
			Assert.Equal(KeyCode.J, GameManager.Instance.customCtrls[0].key);
			again.Do("click customCtrlBtn", "wait 0.3");
			Assert.Equal("J", MainMenuBehaviour.Instance.allCtrlScripts[0].keyText.text);
			// The back button resets the bindings to their defaults, both in GameManager and on
			// the slot label.
			again.Do("click customCtrlBackBtn");
			Assert.Equal(KeyCode.A, GameManager.Instance.customCtrls[0].key);
			Assert.Equal("A", MainMenuBehaviour.Instance.allCtrlScripts[0].keyText.text);
			Assert.Empty(again.Errors);
		}

		// The difficulty is kept over a relaunch: the group shows it and level 1 starts with its health.
		[Theory]
		[InlineData(0, GameManager.levelDifficulties.easy, 8)]
		[InlineData(2, GameManager.levelDifficulties.hard, 1)]
		public void DifficultyChosenOnTheLoadSaveScreenSetsHealthTanks(int button, GameManager.levelDifficulties difficulty, int tanks)
		{
			GameRun first = Menu();
			first.Do("click loadSaveButton", "wait 0.3");
			Assert.Equal("state_mainGUI_showLoadSaveScreen", MenuState(first));
			// toggleBtns_ plus the index picks a button in the difficulty group; closing goes back
			// to the portal.
			first.Do("click difficultyGroupButton/toggleBtns_" + button, "click loadSaveCloseButton", "wait 0.5");
			Assert.Equal(Portal, MenuState(first));
			first.QuitGame();
			Assert.Empty(first.Errors);

			GameRun run = Menu(first.DataPath);
			// After the relaunch the group's SelectedIndex and that button's IsOn state are
			// restored from the saves.
			Assert.Equal(button, MainMenuBehaviour.Instance.difficultyGroupButton.SelectedIndex);
			Assert.True(MainMenuBehaviour.Instance.difficultyGroupButton.toggleBtns[button].IsOn);
			PlayLevelOne(run);
			run.Until(() => run.InState("State_Level_isPlaying"), 10, "level_01 playing");
			Assert.Equal(difficulty, GameManager.Instance.currentLevelDifficulty);
			// The first health text shows the tank count for the difficulty: 8 on easy and 1 on
			// hard, as the InlineData rows give.
			Assert.Equal(tanks.ToString(), run.Text("allHealthTexts_0"));
			Assert.Empty(run.Errors);
		}
	}
}
