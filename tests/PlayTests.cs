// Playing the game: the tutorial, an arcade level and its end, an endless run and its end,
// by the player's keys through the host's scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using PathologicalGames;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Drives whole play sessions through the host's scenes by the player's own inputs: the
	/// tutorial's lessons, an arcade level from its first waves to its end screen and the next
	/// level, and an endless run from its subwaves and upgrade menu to each kind of ending. Each
	/// test starts a GameRun and sends it scripted actions ("wait", "click", "press", "hold",
	/// "release", "pad") with Do. Each then blocks on Until with a time limit and a label until a
	/// state or text appears, and reads the game's singletons to check what the screen should show.
	/// Level1 and Map1 bring a first launch to a playing arcade level or endless map. Fight keeps
	/// firing and turning toward enemies, Talk pages through a dialogue, and LevelFile reads the
	/// shipped level XML the arcade results are checked against. Several tests build a second
	/// GameRun on the first run's DataPath and then read the records and coins that the first run
	/// saved.
	/// </summary>
	public class PlayTests
	{
		// ---------------------------------------------------------------- helpers

		// From the first launch's tutorial home, through the menus, into level_01.
		static GameRun Level1()
		{
			GameRun run = new GameRun();
			// The one-second waits let each menu finish appearing before its button is clicked;
			// levelButton is the child of the first level button script in the first mission.
			run.Do("wait 1", "click homeButton", "wait 1", "click mainEnterButton", "wait 1", "click gameTypeArcadeSelectBtn", "wait 1",
				"click allMissionButtons_1", "wait 0.5", "click allLevelButtonScripts_0/levelButton", "click playButton");
			// Until hands back the run, so a caller can chain on from the playing level; after 10
			// s without the state the test fails with the label.
			return run.Until(() => run.InState("State_Level_isPlaying"), 10, "level_01 playing");
		}

		/// <summary>
		/// The endless counterpart of Level1: from the first launch's home screen to the first
		/// endless mission's map, playing.
		/// </summary>
		static GameRun Map1()
		{
			GameRun run = new GameRun();
			run.Do("wait 1", "click homeButton", "wait 1", "click mainEnterButton", "wait 1", "click gameTypeEndlessSelectBtn", "wait 1",
				"click endlessAllMissionBtnScripts_0/missionBtn", "wait 1", "click playButton");
			return run.Until(() => run.InState("State_Level_isPlaying_endless"), 10, "map_01 playing");
		}

		// Fire held, turning (A / D) to face the nearest enemy, until the condition holds.
		static void Fight(GameRun run, Func<bool> done, float seconds, string what)
		{
			// Fire stays held for the whole loop and is released only once the condition holds, so
			// every frame in between is spent shooting.
			run.Do("hold RightShift");
			float start = Time.realtimeSinceStartup;
			while (!done())
			{
				// Measured in real time rather than game time, so a fight that never finishes
				// fails with its label instead of looping forever.
				Assert.True(Time.realtimeSinceStartup - start < seconds, "not reached in " + seconds + " s: " + what);
				HarryController harry = LevelManager.Instance.harryCtrlScript;
				float x = harry.transform.position.x;
				// Takes the active enemy nearest Harry along x only; with none active, enemy is
				// null and the loop just steps.
				GameObject enemy = Engine.AllObjects.Where(g => g.activeInHierarchy && g.tag == "enemy")
					.OrderBy(g => Mathf.Abs(g.transform.position.x - x)).FirstOrDefault();
				// Turns only when the enemy's side differs from Harry's facing: with Harry at x
				// 300 facing right (spriteDirection 1) and an enemy at 100, "left" is true and
				// "facing left" false, so A is pressed. Otherwise one engine step passes so the
				// condition can change.
				if (enemy != null && (enemy.transform.position.x < x) != (harry.spriteDirection < 0)) run.Do(enemy.transform.position.x < x ? "press A" : "press D");
				else Engine.Step();
			}
			run.Do("release RightShift");
		}

		// The attributes of a level file as the game ships it.
		static XmlAttributeCollection LevelFile(int number)
		{
			XmlDocument doc = new XmlDocument();
			// The number is padded to two digits, so 1 reads Data/Levels/level_01.xml next to the
			// test binaries.
			doc.Load(Path.Combine(AppContext.BaseDirectory, "Data", "Levels", "level_" + number.ToString("00") + ".xml"));
			// The attributes of the document's first node, read as the level element, carry the
			// score targets.
			return doc.FirstChild.Attributes;
		}

		// Waits for the dialogue, advances it with Return to its end; the lines shown.
		static List<string> Talk(GameRun run)
		{
			List<string> lines = new List<string>();
			// Fails if no dialogue opens within 10 s.
			run.Until(() => run.InState("State_GUI_showingDialogue"), 10, "dialogue");
			// At most ten lines are read; a dialogue still open after ten presses fails the assert
			// below rather than hanging.
			for (int i = 0; i < 10 && run.InState("State_GUI_showingDialogue"); i++)
			{
				// Each line is read before Return is pressed, so the returned list holds every
				// line in the order shown.
				lines.Add(run.Text("dialogueText"));
				run.Do("press Return", "wait 0.5");
			}
			Assert.False(run.InState("State_GUI_showingDialogue"), "dialogue did not end");
			return lines;
		}

		// ---------------------------------------------------------------- tutorial

		[Fact]
		public void Tutorial_FromTheLandingThroughEveryLessonToTheOpenDoor()
		{
			// A fresh run is a first launch, which lands in the tutorial scene.
			GameRun run = new GameRun();
			run.Until(() => run.InState("State_StartLevel_harryCanWalkOnly"), 10, "ship landed");
			Assert.Equal("level_00", Engine.CurrentScene);

			// Holding D walks Harry right into the dash zone; D stays held through the dash until
			// the scientist is reached.
			run.Do("hold D").Until(() => run.InState("State_StartLevel_explainingDash"), 5, "dash zone reached");
			Assert.True(StartLevelStateManager.Instance.dashTutorialText.activeSelf);
			// Slash is the dash key, as the arcade test's dashing state shows.
			run.Do("press Slash").Until(() => run.InState("State_StartLevel_explainingWeapon"), 5, "scientist reached");
			run.Do("release D");
			Assert.Contains("Take this gun and shoot my five mugs.", Talk(run));

			// Holding fire until the state moves on to the power-up lesson means all five mugs
			// were hit; the counter text confirms the count.
			run.Do("hold RightShift").Until(() => run.InState("State_StartLevel_explainingPowerup"), 20, "five mugs shot");
			Assert.Equal("5/5 MUGS SHOT", StartLevelStateManager.Instance.hitMugsInfo.text);
			run.Do("release RightShift");
			Assert.Contains("When it is full, use the power-up.", Talk(run));

			// The tutorial's power-up meter is the first of the UI's power-up buttons.
			PowerupButtonBehaviour meter = UIManager.Instance.allPowerupButtons[0];
			// 1 is a full meter; fire is held so hits keep filling it.
			run.Do("hold RightShift").Until(() => meter.currentMultiMeterValue >= 1f, 20, "power meter full");
			// Space is pressed only after fire is released and the meter is full, and the power-up
			// must be active at once.
			run.Do("release RightShift", "press Space");
			Assert.True(meter.powerupIsActivated);
			run.Until(() => run.InState("State_StartLevel_finalWords"), 15, "power-up used up");
			Assert.Contains("I will open the gate. Good luck!", Talk(run));

			GameObject door = StartLevelStateManager.Instance.mainEntranceDoor;
			// The gate counts as open once its object is deactivated.
			run.Until(() => !door.activeSelf, 10, "door open");
			run.Do("hold D").Until(() => LevelManager.Instance.harryCtrlScript.transform.position.x > door.transform.position.x, 3, "through the door");
			// The first launch's saved prefs must record PreviouslyLaunched.
			Assert.Contains("PreviouslyLaunched", File.ReadAllText(Path.Combine(run.DataPath, "playerprefs.txt")));
			Assert.Empty(run.Errors);
		}

		// ---------------------------------------------------------------- arcade play

		[Fact]
		public void ArcadePlay_MoveDashPauseFireAtFireballAndEnemies_WavesFromTheLevelFile()
		{
			GameRun run = Level1();
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			// Positions are compared in scene units: 0.3 s of walking must cover more than 100.
			float x = harry.transform.position.x;
			run.Do("hold D", "wait 0.3", "release D");
			Assert.True(harry.transform.position.x > x + 100f, "walked right");
			x = harry.transform.position.x;
			run.Do("press Slash");
			// The dash state is read from the Harry state machine right after the key.
			Assert.Equal("State_Harry_isDashing", run.State("harryFSM"));
			run.Wait(0.5f);
			// Half a second of dashing must cover more than 200 units, twice the walking test's
			// distance.
			Assert.True(harry.transform.position.x > x + 200f, "dashed right");

			// The timer text is kept so the pause can be shown to freeze it for two seconds.
			string clock = run.Text("levelTimerText");
			run.Do("press Escape", "wait 2");
			Assert.Equal("State_GUI_showingPausedScreen", run.State("uiFSM"));
			Assert.Equal(clock, run.Text("levelTimerText"));
			run.Do("press Escape");
			Assert.Equal("State_GUI_updateGUI", run.State("uiFSM"));
			// Resuming must bring game time back to normal speed.
			Assert.Equal(1f, Time.timeScale);

			// A pad, plugged in at its first control, walks; its fire control bursts a fireball (the effects
			// pool's kind) in the line of fire after two hits, and the ball goes back to its pool.
			x = harry.transform.position.x;
			run.Do("hold DPadLeft", "wait 0.3", "release DPadLeft");
			Assert.True(harry.transform.position.x < x - 100f, "walked left with the pad");
			// The ball is placed 300 units ahead in the direction Harry faces, since
			// spriteDirection's sign gives that direction.
			GameObject ball = Fireball(harry.transform.position.x + harry.spriteDirection * 300f);
			run.Do("hold Action1").Until(() => !ball.activeSelf, 2, "fireball burst by bullets").Do("release Action1");
			// Spawned again, the same ball is whole: its hit points, particles and collisions are back.
			SpawnPool effects = PoolManager.Pools["effects"];
			// Spawning the effects pool's fireBall prefab must hand back this very instance, which
			// shows the burst returned it to the pool.
			Assert.Same(ball.transform, effects.Spawn(effects.prefabs["fireBall"], Vector3.zero, Quaternion.identity));
			FireBallCollider again = ball.GetComponentInChildren<FireBallCollider>(false);
			// After respawning, the ball's two hit points, its active particles and its collision
			// detection must all be back.
			Assert.True(again.hitPoints == 2 && again.particles.gameObject.activeSelf && again.anim.GetComponent<Rigidbody>().detectCollisions, "whole again");

			// The file's first wave must be announced before the fight toward the last wave
			// starts.
			run.Until(() => run.Text("notificationTextObj") == "WAVE 1", 5, "the file's first wave");
			Fight(run, () => run.Text("notificationTextObj") == "LAST WAVE", 30, "the file's last wave");
			// Reaching the last wave by fighting must also have scored, so some enemy was hit.
			Assert.True(harry.currentLevelScore > 0, "enemies shot");
			Assert.Empty(run.Errors);
		}

		/// <summary>
		/// Builds a fireball, spawns it from a new pool at x on the ground line, and returns the
		/// live copy.
		/// </summary>
		static GameObject Fireball(float x)
		{
			GameObject template = new GameObject("fireBall");
			// The template stays inactive; only the spawned copy takes part in play.
			template.SetActive(false);
			GameObject anim = new GameObject("lavaBubble");
			anim.transform.SetParent(template.transform, false);
			// The animation child carries a collider and the Rigidbody whose detectCollisions the
			// arcade test checks after respawn.
			anim.AddComponent<BoxCollider>();
			anim.AddComponent<Rigidbody>();
			GameObject particles = new GameObject("lavaParticles");
			particles.transform.SetParent(template.transform, false);
			GameObject hit = new GameObject("fireBallCollider");
			hit.transform.SetParent(template.transform, false);
			BoxCollider box = hit.AddComponent<BoxCollider>();
			// The hit box is a trigger, 300 units tall, on its own child so bullets hit the
			// collider script's object.
			box.size = new Vector3(80f, 300f, 100f);
			box.isTrigger = true;
			FireBallCollider ball = hit.AddComponent<FireBallCollider>();
			// FireBallCollider is wired to the animator and particle system it restores when whole
			// again.
			ball.anim = anim.AddComponent<tk2dSpriteAnimator>();
			ball.particles = particles.AddComponent<ParticleSystem>();
			SpawnPool pool = new GameObject("effectsPool").AddComponent<SpawnPool>();
			return pool.Spawn(template.transform, new Vector3(x, 0f, 0f), Quaternion.identity).gameObject;
		}

		// ---------------------------------------------------------------- arcade end

		[Fact]
		public void ArcadeEnd_ScoreTimeBonusStarsUnlockAndCoinsSaved_NextLevelLoads()
		{
			GameRun run = Level1();
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			// Game time left is read after the win, when the level clock has stopped.
			Fight(run, () => run.InState("State_GUI_showingWinEndScreen"), 60, "level cleared");
			int score = harry.currentLevelScore, coins = harry.currentLevelMoney;
			// The bonus is truncated to an int: 42.5 s left with a multiplier of 10 gives 425.
			int bonus = (int)(LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
			// The star targets are level 1's file's scoreTarget1..3.
			XmlAttributeCollection level = LevelFile(1);
			// Stars are the number of targets the total meets: with targets 600, 1200 and 1800 and
			// a total of 1300, two stars.
			int stars = new[] { "scoreTarget1", "scoreTarget2", "scoreTarget3" }.Count(a => score + bonus >= int.Parse(level[a].Value));
			// The extra 1.5 s passes before the end screen's texts are read.
			run.Until(() => UIManager.Instance.nextButton.gameObject.activeInHierarchy, 15, "next button").Wait(1.5f);
			Assert.Equal((score + bonus).ToString(), run.Text("endPauseScoreText"));
			Assert.Equal(bonus.ToString(), run.Text("statsTimeBonusScoreText"));
			// "N0" adds the current culture's group separators, so 1234 coins reads 1,234.
			Assert.Equal(coins.ToString("N0"), run.Text("totalCoinsText"));
			// Only the first three star objects belong to the level's stars.
			Assert.Equal(stars, UIManager.Instance.allStarAchievementScripts.Take(3).Count(s => s.starFullObj.activeSelf));

			run.Do("click nextButton").Until(() => Engine.CurrentScene == "level_02", 10, "level_02 loaded");
			Assert.Equal(2, GameManager.Instance.currentLevelNumber);
			Assert.Empty(run.Errors);

			// A second run on the same data path reloads what the first saved, so the asserts
			// below read stored records, not live values.
			new GameRun(run.DataPath);
			LevelAchievements level1 = GameManager.Instance.allLevelAchievements[1];
			Assert.Equal(score + bonus, level1.Highscore);
			Assert.Equal(stars, level1.StarsAchieved);
			// Clearing level 1 must leave level 2 unlocked.
			Assert.True(GameManager.Instance.allLevelAchievements[2].Unlocked);
			Assert.Equal(coins, (int)GameManager.Instance.totalCoinsCollected);
		}

		[Fact]
		public void ArcadeEnd_AtTheLastBetaLevel_EndOfBetaMessageAndNoNextButton()
		{
			GameRun run = new GameRun();
			run.Until(() => Engine.CurrentScene == "level_00", 5, "first launch's tutorial");
			GameManager gm = GameManager.Instance;
			gm.currentGameMode = GameManager.gameMode.arcade;
			// Jumps straight to the last beta level and its map instead of playing through the
			// menus.
			gm.currentLevelNumber = gm.lastBetaLevel;
			// Six levels to a map: level 12 gives 11 / 6 + 1 = map 2, level 13 gives map 3.
			gm.currentMapNumber = (gm.lastBetaLevel - 1) / 6 + 1;
			Engine.LoadScene("level_" + ((int)gm.lastBetaLevel).ToString("00"));
			run.Until(() => run.InState("State_Level_isPlaying"), 10, "last beta level playing");
			Fight(run, () => run.InState("State_GUI_showingWinEndScreen"), 60, "level cleared");
			run.Until(() => UIManager.Instance.homeButton.gameObject.activeInHierarchy, 15, "end screen's buttons").Wait(0.5f);
			Assert.False(UIManager.Instance.nextButton.gameObject.activeInHierarchy);
			// The message is found as any active object with a MessageMenu component.
			MessageMenu message = Engine.AllObjects.Select(g => g.GetComponent<MessageMenu>()).FirstOrDefault(m => m != null && m.gameObject.activeInHierarchy);
			Assert.NotNull(message);
			Assert.Equal("END OF BETA", message.headlineText.text);
			Assert.Empty(run.Errors);
		}

		// The first win of level 5 unlocks the rail gun: its popup closes by a confirm key or by its close
		// button, then the level's coins are saved and next loads level 6.
		[Theory]
		[InlineData("press Return")]
		[InlineData("click closeButton")]
		public void ArcadeEnd_UnlockPopupCloses_CoinsSaved_NextLoads(string close)
		{
			GameRun run = new GameRun();
			run.Until(() => Engine.CurrentScene == "level_00", 5, "first launch's tutorial");
			GameManager.Instance.currentGameMode = GameManager.gameMode.arcade;
			GameManager.Instance.currentLevelNumber = 5;
			Engine.LoadScene("level_05");
			run.Until(() => run.InState("State_Level_isPlaying"), 10, "level 5 playing");
			// The test button wins the level at once; the popup is waited for, then given half a
			// second before the close input.
			run.Do("click Win Test 1").Until(() => UIManager.Instance.unlockRailGunMenuObj.activeInHierarchy, 15, "rail gun popup").Wait(0.5f);
			run.Do(close).Until(() => UIManager.Instance.nextButton.gameObject.activeInHierarchy, 5, "next button");
			run.Do("click nextButton").Until(() => Engine.CurrentScene == "level_06", 10, "level_06 loaded");
			Assert.Empty(run.Errors);

			// Reloading from the saved data shows the coins stored after the win and popup.
			new GameRun(run.DataPath);
			Assert.Equal(350, (int)GameManager.Instance.totalCoinsCollected);
		}

		// The in-level menus by keys alone, then by pad alone: the pause menu resumes and retries (the
		// retry box starts on no), the end screen's next goes on.
		[Theory]
		[InlineData("press", "Escape", "Return", "RightArrow", "LeftArrow")]
		[InlineData("pad", "Command", "Action1", "DPadRight", "DPadLeft")]
		public void ArcadeMenus_ResumeRetryAndNextByKeysOrPad(string how, string pause, string confirm, string right, string left)
		{
			GameRun run = Level1();
			// Builds each action from the test's input kind, as in "press Escape" or "pad
			// Command".
			Func<string, string> input = name => how + " " + name;
			run.Do(input(pause), "wait 0.5");
			Assert.Equal("State_GUI_showingPausedScreen", run.State("uiFSM"));
			run.Do(input(confirm), "wait 0.3");
			Assert.Equal("State_GUI_updateGUI", run.State("uiFSM"));

			LevelManager level = LevelManager.Instance;
			// Pause, right twice to reach retry, confirm; the retry box opens on no, so left moves
			// to yes before confirming.
			run.Do(input(pause), "wait 0.5", input(right), input(right), input(confirm), "wait 0.5", input(left), input(confirm));
			// A retry reloads the scene, so a new LevelManager instance shows the level really
			// restarted rather than only resuming.
			run.Until(() => !ReferenceEquals(LevelManager.Instance, level) && run.InState("State_Level_isPlaying"), 10, "level_01 again");

			run.Do("click Win Test 1").Until(() => UIManager.Instance.nextButton.gameObject.activeInHierarchy, 15, "next button").Wait(0.5f);
			// On the end screen the confirm input presses next.
			run.Do(input(confirm)).Until(() => Engine.CurrentScene == "level_02", 10, "level_02 loaded");
			Assert.Empty(run.Errors);
		}

		// ---------------------------------------------------------------- endless play

		[Fact]
		public void EndlessPlay_SubwavesFromThePortals_WaveCleared_UpgradeBoughtWithTheRunsCoins()
		{
			GameRun run = Map1();
			EndlessWaves waves = EndlessManager.Instance.waveScript;
			UIManager_endless ui = (UIManager_endless)UIManager.Instance;
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			run.Until(() => run.Text("waveNotificationTextMesh") == "WAVE 01", 5, "wave 1 shown");
			Assert.False(ui.waveNotificationWaveClearedContainer.activeSelf);
			// The fight stops as soon as the wave's last subwave has spawned, which is its second:
			// index 1.
			Fight(run, () => waves.lastSubWaveSpawned, 30, "wave 1's second subwave");
			Assert.Equal(1, waves.currentSubWaveIndex);
			// Fighting on until the cleared notice shows means every enemy of the wave was
			// defeated.
			Fight(run, () => ui.waveNotificationWaveClearedContainer.activeSelf, 30, "wave cleared");
			// The bonus text is a plus sign and the bonus time to one decimal, such as "+5.0" for
			// 5 seconds.
			Assert.Equal("+" + waves.waveBonusTime.ToString("0.0"), run.Until(() => ui.waveNotificationBonusTextMesh.gameObject.activeSelf, 3, "bonus").Text("waveNotificationBonusTextMesh"));

			run.Until(() => run.InState("State_GUI_endless_showingUpgradeMenu"), 10, "upgrade menu");
			// Takes the first upgrade that is neither locked nor already owned.
			UpgradeIconEndless icon = ui.upgradeMenuPlayer1.allUpgradeIcons.First(i => !i.isLocked && i.infoBox.priceTextMesh.text != "OWNED");
			int money = harry.currentLevelMoney;
			// Two clicks on the icon must leave it owned and paid for from this run's coins.
			icon.GetComponent<tk2dUIItem>().Click();
			icon.GetComponent<tk2dUIItem>().Click();
			Assert.Equal("OWNED", icon.infoBox.priceTextMesh.text);
			Assert.True(harry.currentLevelMoney < money, "coins paid");
			// A double click on done.
			ui.upgradeMenuPlayer1.doneButton.Click();
			ui.upgradeMenuPlayer1.doneButton.Click();
			// After the double click on done, the game must be back in play and go on to wave 2.
			run.Until(() => run.InState("State_GUI_endless_updateGUI"), 2, "back to play").Until(() => waves.waveCounter == 2, 10, "wave 2");
			Assert.Empty(run.Errors);
		}

		// The endless menus by keys alone, then by pad alone: the controller starts on the first upgrade,
		// buys it and goes down to done; the end screen shows the rank offline and retries.
		[Theory]
		[InlineData("press", "Return", "DownArrow", "LeftArrow")]
		[InlineData("pad", "Action1", "DPadDown", "DPadLeft")]
		public void EndlessMenus_UpgradeAndRetryByKeysOrPad(string how, string confirm, string down, string left)
		{
			GameRun run = Map1();
			UIManager_endless ui = (UIManager_endless)UIManager.Instance;
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			// The first wave is fought until the upgrade menu appears; the half-second wait lets
			// it settle.
			Fight(run, () => run.InState("State_GUI_endless_showingUpgradeMenu"), 40, "upgrade menu");
			run.Wait(0.5f);
			UpgradeIconEndless first = ui.upgradeMenuPlayer1.allUpgradeIcons[0];
			// The first upgrade's info box being shown means the controller starts on it.
			Assert.True(first.infoBox.gameObject.activeSelf, "the first upgrade's box");
			int money = harry.currentLevelMoney;
			run.Do(how + " " + confirm);
			Assert.Equal("OWNED", first.infoBox.priceTextMesh.text);
			Assert.True(harry.currentLevelMoney < money, "coins paid");
			// Two steps down from the first upgrade reach done, and confirm leaves the menu.
			run.Do(how + " " + down, how + " " + down, how + " " + confirm);
			Assert.Equal("State_GUI_endless_updateGUI", run.State("uiFSM"));

			// The run ends as HarryController.callDeath ends it.
			ui.fsmManager.changeState<State_GUI_endless_showingWinEndScreen>();
			run.Wait(1f);
			EndlessWinMenuBehaviour win = ui.winMenuScript;
			// With no leaderboard connection, only the offline rank object may show.
			Assert.True(win.rankOfflineObj.activeSelf && !win.rankOnObj.activeSelf && !win.rankOffObj.activeSelf && !win.rankLoadingObj.activeSelf, "only offline");
			LevelManager level = LevelManager.Instance;
			// Confirm, then left, then confirm again must restart the map.
			run.Do(how + " " + confirm, "wait 0.5", how + " " + left, how + " " + confirm);
			// A new LevelManager instance proves the map reloaded rather than resumed.
			run.Until(() => !ReferenceEquals(LevelManager.Instance, level) && run.InState("State_Level_isPlaying_endless"), 10, "map_01 again");
			Assert.Empty(run.Errors);
		}

		// ---------------------------------------------------------------- endless end

		[Fact]
		public void EndlessEnd_OutOfTime_ShowsItAndSavesTheRecords()
		{
			GameRun run = Map1();
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			// An enemy is shot first, so the saved high score is above zero.
			Fight(run, () => harry.currentLevelScore > 0, 20, "an enemy shot");
			run.Until(() => run.InState("State_GUI_endless_showingWinEndScreen_outOfTime"), 40, "time out");
			run.Wait(0.7f);
			// The reason text is read 0.7 s after the end state, then the score 3 s later.
			Assert.Equal("OUT OF TIME", run.Text("youDiedText"));
			run.Wait(3f);
			Assert.Equal(harry.currentLevelScore.ToString(), run.Text("totalScoreTextMesh"));
			Assert.Empty(run.Errors);

			new GameRun(run.DataPath);
			EndlessAchievements records = GameManager.Instance.allEndlessAchievements[0];
			Assert.Equal(harry.currentLevelScore, records.HighestScore);
			// The run never left wave 1, so the saved highest wave is 1.
			Assert.Equal(1, records.HighestWave);
			Assert.True(records.BestTime >= 30f);
		}

		[Theory]
		[InlineData("State_GUI_endless_showingWinEndScreen", "YOU DIED")]
		[InlineData("State_GUI_endless_showingWinEndScreen_player1Died", "PLAYER 1 DIED")]
		[InlineData("State_GUI_endless_showingWinEndScreen_player2Died", "PLAYER 2 DIED")]
		[InlineData("State_GUI_endless_showingWinEndScreen_scientistDied", "SCIENTIST DIED")]
		public void EndlessEnd_EachReasonShowsItsText(string endState, string text)
		{
			GameRun run = Map1();
			// The end states are entered as HarryController.callDeath enters them.
			FSM_StateManager fsm = UIManager.Instance.fsmManager;
			// changeState is generic and each end state is given by name, so the type is looked up
			// in the game's assembly and the method invoked with no arguments.
			typeof(FSM_StateManager).GetMethod("changeState").MakeGenericMethod(typeof(GameManager).Assembly.GetType(endState)).Invoke(fsm, null);
			run.Wait(0.7f);
			Assert.Equal(endState, run.State("uiFSM"));
			Assert.Equal(text, run.Text("youDiedText"));
			// Each end screen must stop game time.
			Assert.Equal(0f, Time.timeScale);
			Assert.Empty(run.Errors);
		}
	}
}
