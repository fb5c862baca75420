// The game's rules, through its own classes in the host's scenes: stars and
// unlocks, leaderboard names, the menu's choice of the next selector, the endless subwaves, and
// the state machine's exact-type switch.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Checks the game's rules by calling its managers directly inside loaded scenes: star counts,
	/// high scores and unlocks from level results; which unlock a level announces; which maps open;
	/// leaderboard names; arrow-key movement between menu selectors; the survival of the first of
	/// two managers; endless subwave timing and portal choice; timed waves read under a comma
	/// locale; and exact-type state switches. Most tests set GameManager fields such as the level
	/// number, call one rule method, and compare the result with expected values, checking
	/// run.Errors at the end. The endless and timed-wave tests replace the scene's wave data with
	/// small XML built in the test, so the asserted timings and enemy names follow from that XML
	/// alone.
	/// </summary>
	public class RuleTests
	{
		// A run whose first launch went to the tutorial and then loaded the given scene.
		static GameRun InScene(string scene)
		{
			// One second lets the first launch reach the tutorial before the scene is swapped; 0.1
			// s after loading lets its managers start.
			GameRun run = new GameRun().Wait(1f);
			Engine.LoadScene(scene);
			return run.Wait(0.1f);
		}

		[Fact]
		public void StarsHighscoreBestTimeAndNextLevelUnlock()
		{
			GameRun run = InScene("level_01");
			GameManager gm = GameManager.Instance;
			LevelAchievements level1 = gm.allLevelAchievements[1], level2 = gm.allLevelAchievements[2];
			gm.currentLevelNumber = 1;
			// Level 2 is set to need three stars, so only the 1900 result below unlocks it.
			gm.allLevelSettings[2].unlockLevelAt = 3;   // star targets of level 1 (its file): 600, 1200, 1800
			// Each row is one result. Stars never fall: 700 after 1300 keeps two, and 0 after 1900
			// keeps three.
			float[] timesLeft = { 40f, 70f, 30f, 10f, 20f };
			int[] scores = { 300, 1300, 700, 1900, 0 };
			int[] stars = { 0, 2, 2, 3, 3 };
			for (int i = 0; i < scores.Length; i++)
			{
				LevelManager.Instance.currentLevelTimeLeft = timesLeft[i];
				gm.setLevelAchievements(scores[i]);
				Assert.Equal(stars[i], level1.StarsAchieved);
				if (i < 2) Assert.False(level2.Unlocked, "level 2 needs 3 stars");
			}
			Assert.Equal(1900, level1.Highscore);
			// Best time is the largest time left over the five results.
			Assert.Equal(70f, level1.BestTime);
			Assert.True(level2.Unlocked, "3 stars earned open level 2");
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void UnlockOfTheLevelAndMapsOpenedByTheNext()
		{
			GameRun run = InScene("level_01");
			GameManager gm = GameManager.Instance;
			// Levels 3, 5 and 8 announce no unlock, the rail gun and the freeze power-up.
			var cases = new[] { (3, GameManager.upgradeables.none), (5, GameManager.upgradeables.railGun), (8, GameManager.upgradeables.freezePowerup) };
			foreach (var (level, unlock) in cases)
			{
				gm.currentLevelNumber = level;
				Assert.Equal(unlock, gm.getCurrentLevelUnlock());
			}
			gm.currentLevelNumber = 5;
			// Once the unlock is recorded, level 5 no longer announces it.
			gm.setCurrentLevelUnlock();
			Assert.Equal(GameManager.upgradeables.none, gm.getCurrentLevelUnlock());
			// A locked next level that needs stars is announced as a boss fight, over a weapon.
			gm.currentLevelNumber = 10;
			// Level 11 locked behind five stars turns level 10's announcement into a boss fight.
			gm.allLevelSettings[11].unlockLevelAt = 5;
			Assert.Equal(GameManager.upgradeables.bossFight, gm.getCurrentLevelUnlock());

			gm.currentLevelNumber = 5;
			// Finishing level 5 leaves map 2 closed; finishing level 6, the last of map 1's six,
			// opens it.
			gm.setNextLevelData();
			Assert.False(gm.allMapUnlocks[2].IsUnlocked);
			gm.currentLevelNumber = 6;
			gm.setNextLevelData();
			Assert.True(gm.allMapUnlocks[2].IsUnlocked);
			Assert.False(gm.allMapUnlocks[3].IsUnlocked);
			gm.currentLevelNumber = 30;
			// Level 30 opens no map beyond.
			gm.setNextLevelData();
			Assert.False(gm.allMapUnlocks[3].IsUnlocked || gm.allMapUnlocks[4].IsUnlocked || gm.allMapUnlocks[5].IsUnlocked);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void LeaderboardNames()
		{
			GameRun run = new GameRun();
			GameManager gm = GameManager.Instance;
			gm.currentMapNumber = 3;
			// Easy and medium share the "regular" board; two-player boards have a map name but an
			// empty Android ID.
			var cases = new[] {
				(GameManager.players.singlePlayer, GameManager.levelDifficulties.easy, "map_03_regular_single", "LEADERBOARD_ID_MAP_03_REGULAR_SINGLE"),
				(GameManager.players.singlePlayer, GameManager.levelDifficulties.medium, "map_03_regular_single", "LEADERBOARD_ID_MAP_03_REGULAR_SINGLE"),
				(GameManager.players.singlePlayer, GameManager.levelDifficulties.hard, "map_03_hard_single", "LEADERBOARD_ID_MAP_03_HARD_SINGLE"),
				(GameManager.players.twoPlayer, GameManager.levelDifficulties.medium, "map_03_regular_multi", ""),
				(GameManager.players.twoPlayer, GameManager.levelDifficulties.hard, "map_03_hard_multi", "") };
			foreach (var (players, difficulty, name, id) in cases)
			{
				gm.currentPlayers = players;
				gm.currentLevelDifficulty = difficulty;
				Assert.Equal(name, gm.getEndlessLeaderboardMapName());
				Assert.Equal(id, gm.getEndlessLeaderboardAndroidID());
			}
			// Level IDs pad the number to two digits; level 0 has no ID and gives an empty string.
			gm.currentLevelNumber = 7;
			Assert.Equal("LEADERBOARD_ID_LEVEL_07", gm.getCurrentLevelAndroidLeaderboardID());
			gm.currentLevelNumber = 30;
			Assert.Equal("LEADERBOARD_ID_LEVEL_30", gm.getCurrentLevelAndroidLeaderboardID());
			gm.currentLevelNumber = 0;
			Assert.Equal("", gm.getCurrentLevelAndroidLeaderboardID());
			Assert.Empty(run.Errors);
		}

		static UIControllerSelector Selector(string name, float x, float y, bool visible = true)
		{
			UIControllerSelector sel = new GameObject(name).AddComponent<UIControllerSelector>();
			sel.transform.position = new Vector3(x, y, 0f);
			// Each selector reaches 100 units up or down.
			sel.selectionRangeY = 100f;
			sel.isVisible = visible;
			return sel;
		}

		[Fact]
		public void ArrowKeysPickTheNearestSelectorInTheirDirection()
		{
			GameRun run = new GameRun().Do("wait 1", "click homeButton", "wait 1");
			// Beside the camera; each selector reaches 100 up or down.
			UIControllerSelector a = Selector("a", 300, 200), b = Selector("b", 600, 205), c = Selector("c", 800, 200);
			// offAxis is 200 up, beyond the 100 reach; hidden is not visible; offScreen lies past
			// the camera's view.
			List<UIControllerSelector> menu = new List<UIControllerSelector> { a, c,
				Selector("inLine", 310, 200), Selector("offAxis", 400, 400), Selector("hidden", 450, 200, false), Selector("offScreen", 2500, 200), b };
			UIControllerManager.Instance.setUIContainer(menu);
			// From a: right picks b, right again picks c, down finds nothing below c within reach
			// so c stays, and left goes back to b.
			string[] keys = { "RightArrow", "RightArrow", "DownArrow", "LeftArrow" };
			UIControllerSelector[] expected = { b, c, c, b };
			for (int i = 0; i < keys.Length; i++)
			{
				run.Do("press " + keys[i]);
				Assert.Same(expected[i], UIControllerManager.Instance.currentSelScript);
			}

			// Two players, each on a selector linked to its right neighbour: player two's key follows
			// player two's link.
			UIControllerManager manager = UIControllerManager.Instance;
			UIControllerSelector one = Selector("one", 300, 500), oneRight = Selector("oneRight", 500, 500), two = Selector("two", 300, 600), twoRight = Selector("twoRight", 800, 600);
			one.rightSelScript = oneRight;
			two.rightSelScript = twoRight;
			// L is made player two's right key, so pressing it moves only player two's selection.
			manager.rightKey_Player2 = KeyCode.L;
			manager.setUIContainerMulti(new List<UIControllerSelector> { one, oneRight }, new List<UIControllerSelector> { two, twoRight });
			run.Do("press L");
			Assert.Same(twoRight, manager.currentSelScriptPlayer2);
			Assert.Same(one, manager.currentSelScript);
			Assert.Empty(run.Errors);
		}

		// A second copy of a scene's manager destroys itself and leaves the first in charge.
		[Fact]
		public void ASecondManagerLeavesTheFirstInCharge()
		{
			// A launch after the tutorial: the boot scene's managers, then the tutorial's.
			GameRun run = MenuTests.Menu();
			// Each scene's managers are listed as getters, so each is read again after a copy is
			// made.
			var scenes = new[] {
				(Host.Scenes.Boot, new System.Func<MonoBehaviour>[] { () => TutorialLoadingScreen.Instance, () => NotificationManager.Instance }),
				("level_00", new System.Func<MonoBehaviour>[] { () => NotificationManager.Instance, () => WaveManager.Instance, () => StartLevelStateManager.Instance,
					() => LevelManager.Instance, () => UIManager.Instance, () => CameraShake.Instance }) };
			foreach (var (scene, managers) in scenes)
			{
				Engine.LoadScene(scene);
				run.Wait(0.5f);
				foreach (System.Func<MonoBehaviour> instance in managers)
				{
					MonoBehaviour first = instance();
					// Copies the manager's whole object; after 0.1 s the original must still
					// answer Instance.
					Object.Instantiate(first.gameObject);
					run.Wait(0.1f);
					Assert.Same(first, instance());
					// Every manager of the scene must still exist, so the copy's self-destruction
					// took none of the originals with it.
					Assert.All(managers, manager => Assert.True(manager() != null, "a manager destroyed"));
				}
			}
		}

		[Fact]
		public void EndlessSubwavesFollowTheirTimerAndUnlockedOptions()
		{
			GameRun run = new GameRun().Wait(1f);
			GameManager.Instance.currentGameMode = GameManager.gameMode.endless;
			Engine.LoadScene("map_01");
			// Wave 1 has two subwaves of difficulty 1, whose portal_1 option is open from the start and
			// portal_2 option from wave 2, then one of difficulty 2, whose only option (portal_2) opens
			// at wave 2 too: with none open, the first option of the difficulty is taken.
			System.Func<int, int, string> option = (unlockAt, portal) => "<option unlockAtWave=\"" + unlockAt + "\"><enemy portals=\"" + portal
				+ "\" spawnMinMax=\"1,1\" distBetweenEnemies=\"60\" repeatWave=\"0\" repeatWaveAfterDist=\"0\" enemyType=\"enemy_0" + portal + "\" stageSize=\"1\" spawnDir=\"1\"/></option>";
			TextAsset file = new TextAsset("<endless><difficulty value=\"1\">" + option(0, 1) + option(1, 2) + "</difficulty><difficulty value=\"2\">" + option(1, 2) + "</difficulty></endless>");
			EndlessWaves waves = EndlessManager.Instance.waveScript;
			// One wave of three subwaves: the first two of difficulty 1, the third of difficulty
			// 2, all from the same file.
			waves.allWaves = new[] { new WaveSettings { waveName = "wave_01", allSubWaves = Enumerable.Range(0, 3).Select(i => new SubWaveSettings { xmlFile = file, difficulty = i < 2 ? 1 : 2 }).ToArray() } };
			List<PortalSpawner> portals = LevelManager.Instance.allPortalScripts;

			run.Wait(0.1f).Until(() => waves.currentSubWaveIndex == 0, 10f, "first subwave");
			float first = Time.time;
			run.Until(() => waves.currentSubWaveIndex == 1, 15f, "second subwave");
			// The second subwave follows 10 s after the first, the third 8 s after that; each
			// timer is two seconds shorter than the last.
			Assert.InRange(Time.time - first, 9.9f, 10.2f);
			Assert.Equal(8f, waves.currentSubWaveTimer, 1);
			// In the second subwave portal_2's option is still closed, so it spawns nothing.
			Assert.Equal("", portals.Single(p => p.name == "portal_2").enemyToSpawnString);
			run.Until(() => waves.currentSubWaveIndex == 2, 15f, "third subwave");
			Assert.InRange(Time.time - first, 17.9f, 18.2f);
			Assert.Equal(6f, waves.currentSubWaveTimer, 1);
			Assert.True(waves.lastSubWaveSpawned);
			Assert.Equal("enemy_01", portals.Single(p => p.name == "portal_1").enemyToSpawnString);
			// In the third subwave, no difficulty-2 option is open, so the first one is taken and
			// portal_2 spawns enemy_02.
			Assert.Equal("enemy_02", portals.Single(p => p.name == "portal_2").enemyToSpawnString);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void TimedWavesAtTheirTimes_TwoAtOneTime_DecimalTimesUnderACommaLocale()
		{
			GameRun run = new GameRun().Wait(1f);
			// Three timed waves: two due at 0.5 s, one at 1.5 s, read under a locale whose decimal mark is a comma.
			System.Func<string, string> wave = at => "<timedWave startWaveAfter=\"" + at + "\" waveText=\"\" waveTextTime=\"0.1\"><portal portalName=\"portal_1\" spawnMinMax=\"1,1\""
				+ " distBetweenEnemies=\"60\" repeatWave=\"0\" repeatWaveAfterDist=\"0\" enemyType=\"enemy_01\" stageSize=\"1\" weaponType=\"none\" spawnDir=\"1\"/></timedWave>";
			Engine.LoadScene("level_01");
			LevelManager.Instance.levelXML = new TextAsset("<level levelNumber=\"1\" levelTime=\"120\" scoreTarget1=\"600\" scoreTarget2=\"1200\" scoreTarget3=\"1800\">"
				+ wave("0.5") + wave("0.5") + wave("1.5") + "</level>");
			CultureInfo culture = CultureInfo.CurrentCulture;
			// Under de-DE the decimal mark is a comma, and "0.5" must still read as half a second;
			// the old culture is restored even if an assert fails.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				run.Until(() => NotificationManager.Instance.countDownHasFinished, 10f, "count down").Wait(1f);
				// One second after the count down, both 0.5 s waves have started; a second later
				// the 1.5 s one has too.
				Assert.Equal(2, WaveManager.Instance.currentTimedWaveIndex);
				run.Wait(1f);
				Assert.Equal(3, WaveManager.Instance.currentTimedWaveIndex);
			}
			finally { CultureInfo.CurrentCulture = culture; }
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void StateMachineSwitchesToExactlyTheTypeAsked()
		{
			GameRun run = new GameRun().Wait(1f);
			GameManager.Instance.currentGameMode = GameManager.gameMode.endless;
			Engine.LoadScene("map_01");
			run.Wait(0.1f);
			// The endless init state hands on to endless play from inside its activation.
			Assert.Equal("State_Level_isPlaying_endless", run.State("levelFSM"));
			FSM_StateManager fsm = LevelManager.Instance.fsmManager;
			int tries = GameManager.Instance.currentLevelTries;
			// Switching to the base init state must give exactly that type and count one more try.
			fsm.changeState<State_Level_init>();
			Assert.Equal(typeof(State_Level_init), fsm.currentState.GetType());
			Assert.Equal(tries + 1, GameManager.Instance.currentLevelTries);
			// The endless init state passes on at once to endless play and adds no try.
			fsm.changeState<State_Level_init_endless>();
			Assert.Equal("State_Level_isPlaying_endless", run.State("levelFSM"));
			Assert.Equal(tries + 1, GameManager.Instance.currentLevelTries);
			Assert.Empty(run.Errors);
		}
	}
}
