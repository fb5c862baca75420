// The services that are never signed in, the analytics, news and notices, the switch between
// keys and a pad, the weapons test panel, and the small behaviours and pool samples.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using InControl;
using PathologicalGames;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test drives a GameRun through scripted commands such as click, wait, hold, press and
	/// pad, then checks scene objects, PlayerPrefs and the run's log. Most tests end by asserting
	/// that no errors were logged; the load-button test instead expects exactly one.
	/// </summary>
	public class ServicesTests
	{
		/// <summary>
		/// An object counts as shown only when it exists and is active in the hierarchy, so an
		/// inactive parent hides it too. A missing object reads as not shown rather than throwing.
		/// </summary>
		static bool Shown(string name) { GameObject go = Engine.FindAny(name); return go != null && go.activeInHierarchy; }

		// A first launch, sent home from the tutorial to the entrance portal.
		static GameRun AtPortal() { return new GameRun().Do("wait 1", "click homeButton", "wait 1"); }

		[Fact]
		public void LeaderboardsAndSignInOffline()
		{
			GameRun run = AtPortal();
			Assert.True(Shown("googlePlayOffIconObj") && !Shown("googlePlayOnIconObj"), "signed out icon");
			// Failures logged during the launch are counted first, so the next check requires
			// exactly one new failure whatever the launch already logged.
			int failures = run.Log.Count(l => l.Contains("User failed authentication"));
			run.Do("click googlePlayOnOffButton");
			Assert.Equal(failures + 1, run.Log.Count(l => l.Contains("User failed authentication")));
			// The preference is expected to be 1 even though authentication failed, so the stored
			// choice to sign in is separate from the result.
			Assert.Equal(1, PlayerPrefs.GetInt("SignInGooglePlay", 0));

			run.Do("click mainEnterButton", "wait 1", "click gameTypeEndlessSelectBtn", "wait 1");
			// Entering endless mode requests the player's score on this board. With no sign-in,
			// all three offline placeholders must show, and neither the loading object nor the
			// board button.
			Assert.True(run.Logged("loadCurrentPlayerLeaderboardScore(LEADERBOARD_ID_MAP_01_REGULAR_SINGLE"));
			foreach (string offline in new[] { "endlessLeaderbaordOfflineObj", "endlessMenuWorldRankOfflineObj", "endlessMenuFriendRankOfflineObj" })
				Assert.True(Shown(offline), offline);
			Assert.False(Shown("endlessLeaderboardLoadingObj") || Shown("endlessMenuLeaderboardBtn"), "no loading, no board button");
			// Single fails if there is no instantiated board or more than one; the "(Clone)"
			// suffix is the one Unity gives instantiated copies. Offline, the board must hold no
			// rank items.
			LeaderBoardScores_endless boards = Engine.AllObjects.Select(o => o.GetComponent<LeaderBoardScores_endless>()).Single(b => b != null && b.name.Contains("(Clone)"));
			Assert.Empty(boards.GetComponentsInChildren<LeaderBoard_rankItem>(true));
			Assert.Empty(GameManager.Instance.allFriends);

			// The two-tab board: a pressed tab shows its ranking and hides the other.
			GameObject tabs = new GameObject("leaderBoardUI");
			// The object stays inactive while its behaviour is added and filled, so Awake and
			// OnEnable run only on activation, with the fields already set.
			tabs.SetActive(false);
			LeaderBoard_UI_Behaviour board = tabs.AddComponent<LeaderBoard_UI_Behaviour>();
			Host.Fill.Scene(new[] { tabs }, new Dictionary<string, GameObject>());
			tabs.SetActive(true);
			// The path form "leaderBoardUI/allButton" reaches a child by name. Each tab must show
			// its own scroll object and hide the other.
			run.Do("click leaderBoardUI/allButton");
			Assert.True(board.allScrollObj.activeSelf && !board.friendScrollObj.activeSelf);
			run.Do("click leaderBoardUI/friendButton");
			Assert.True(board.friendScrollObj.activeSelf && !board.allScrollObj.activeSelf);
			Assert.Equal(LeaderBoard_UI_Behaviour.leaderBoardType.social, board.currentLeaderBoardType);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void NoticesAnalyticsAndNews()
		{
			GameRun run = AtPortal();
			// Both sessions start during the launch itself, before any menu is entered.
			Assert.True(run.Logged("[NoodleNews] StartSession(google)"), "news session");
			Assert.True(run.Logged("[FlurryAnalytics] startSession"), "analytics session");
			run.Do("click mainEnterButton", "wait 1", "click gameTypeArcadeSelectBtn", "wait 1");
			Assert.True(run.Logged("[FlurryAnalytics] logEvent SelectedArcadeGameMode"));

			// Opens the second mission's first level and plays it; the intro then writes its
			// notices to notificationTextObj.
			run.Do("click allMissionButtons_1", "wait 0.5", "click allLevelButtonScripts_0/levelButton", "click playButton");
			tk2dTextMesh notice = null;
			// The text mesh may not exist until the level loads, so each poll looks it up again
			// and assigns it inside the condition. The waits below reuse that captured variable.
			run.Until(() => (notice = Engine.FindAny("notificationTextObj")?.GetComponent<tk2dTextMesh>()) != null && notice.color.a > 0f, 8f, "first notice");
			// The three texts must appear in this order, each visible within 4 seconds of the one
			// before. The notice must then fade to zero alpha within 3 seconds.
			foreach (string text in new[] { "READY", "GO!", "WAVE 1" })
				run.Until(() => notice.text == text && notice.color.a > 0f, 4f, text);
			run.Until(() => notice.color.a == 0f, 3f, "notice hidden");
			Assert.Empty(run.Errors);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void APadSwitchesTheTutorialHints(bool pad)
		{
			GameRun run = new GameRun();
			// A fresh run without AtPortal stays in the tutorial. It waits up to 20 seconds for
			// the walking lesson.
			run.Until(() => run.InState("State_StartLevel_harryCanWalkOnly"), 20f, "walking lesson");
			// The pad's first control plugs it in.
			run.Do(pad ? "hold DPadRight" : "hold D").Until(() => run.InState("State_StartLevel_explainingDash"), 10f, "dash lesson");
			// Comparing with pad checks both cases: with the pad, both controller objects show and
			// the keyboard pair does not; with keys, the reverse.
			Assert.Equal(pad, Shown("controllerDashMessageObj") && Shown("controllerNotificationBarObj"));
			Assert.Equal(!pad, Shown("dashTutorialText") && Shown("notificationBarObj"));
			Assert.False(Shown("movementControlsContainer"), "no touch pad on screen");
			// The held direction is released before the dash is sent with the matching input:
			// Action2 on the pad, Slash on the keys.
			run.Do(pad ? "release DPadRight" : "release D", pad ? "pad Action2" : "press Slash", "wait 3");
			Assert.False(Shown("controllerDashMessageObj") || Shown("dashTutorialText"), "hint gone after the dash");
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void WeaponsTestPanel()
		{
			GameRun run = AtPortal().Do("click mainEnterButton", "wait 1", "click gameTypeArcadeSelectBtn", "wait 1",
				"click allMissionButtons_1", "wait 0.5", "click allLevelButtonScripts_0/levelButton", "click playButton");
			// Panel clicks are sent only after the level intro is done.
			run.Until(() => LevelManager.Instance != null && LevelManager.Instance.introIsDone, 10f, "level 1 playing");
			HarryController harry = LevelManager.Instance.harryCtrlScript;
			// The "_1" label targets player one. The rail gun must then show in the controller,
			// the first weapon icon's clip and SettingsManager at once.
			run.Do("click RailGun_1");
			Assert.Equal(HarryController.weaponTypes.railGun, harry.currentWeaponType);
			Assert.Equal("railGun", UIManager.Instance.allWeaponIcons[0].CurrentClip.name);
			Assert.Equal(SettingsManager.weaponTypes.railGun, SettingsManager.Instance.currentWeaponType);
			run.Do("click Pwr Freeze_1");
			Assert.True(LevelManager.Instance.freezeIsOn, "freeze");
			// An unknown label makes RunCommand return false without logging an error, since the
			// test still ends with no errors.
			Assert.False(Host.Program.RunCommand("click No Such Label"));
			// A one-player level has no player two for the _2 buttons.
			Assert.Null(LevelManager.Instance.harryCtrlScript_2);
			Assert.Single(LevelManager.Instance.allHarryCtrlScripts);

			// Waits up to 15 seconds for the next button, then 1.5 seconds more before the end
			// texts are read.
			run.Do("click Win Test 1").Until(() => UIManager.Instance.nextButton.gameObject.activeInHierarchy, 15, "next button").Wait(1.5f);
			// The time bonus is truncated to an int. For example, 40 seconds left with a
			// multiplier of 10 gives 400, so the expected score text is "3955".
			int bonus = (int)(LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
			Assert.Equal((3555 + bonus).ToString(), run.Text("endPauseScoreText"));
			Assert.Equal("350", run.Text("totalCoinsText"));
			Assert.Equal(50, harry.currentHighestCombo);
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void MovingBehaviours()
		{
			GameRun run = new GameRun().Wait(1f);
			GenRotateAnim spin = new GameObject("levelScoreMenuBGEffect").AddComponent<GenRotateAnim>();
			spin.rotAxis = Vector3.forward;
			spin.rotSpeed = 90f;
			SpaceShipDisplayCtrl ship = new GameObject("spaceShip").AddComponent<SpaceShipDisplayCtrl>();
			Transform panel = new GameObject("infoPanel").AddComponent<infoPanelShaker>().transform;
			// Ten animators of a one-second clip, each started at a random frame of the first 15.
			Engine.Clips["idle"] = new ClipInfo { length = 1f };
			List<tk2dSpriteAnimator> anims = Enumerable.Range(0, 10).Select(i =>
			{
				GameObject go = new GameObject("anim" + i);
				// Each object is inactive while its components are configured, so the clip name
				// and offsetRange are in place before they start on activation.
				go.SetActive(false);
				tk2dSpriteAnimator anim = go.AddComponent<tk2dSpriteAnimator>();
				anim.defaultClipName = "idle";
				go.AddComponent<randomizeAnimAtStart>().offsetRange = 15;
				go.SetActive(true);
				return anim;
			}).ToList();
			Assert.All(anims, a => Assert.True(a.Playing));
			// endFrames records the frames on which animators stop, and shakes records the panel's
			// heights rounded down to whole numbers.
			HashSet<int> endFrames = new HashSet<int>(), shakes = new HashSet<int>();
			for (int frame = 1; frame <= 66; frame++)
			{
				run.Wait(Engine.FrameTime);
				// At 90 degrees per second, the 90 degree check expects 60 frames to make one
				// second. The 0 precision compares rounded values.
				if (frame == 60)
				{
					Assert.Equal(90f, spin.transform.localRotation.eulerAngles.z, 0);
					Assert.Equal(-200f, ship.transform.localPosition.x, 0);
				}
				// The first three frames are skipped. After that the panel must stay between 5 and
				// 30 in height and change often enough to give more than five distinct heights.
				if (frame > 3) { Assert.InRange(panel.localPosition.y, 5f, 30f); shakes.Add((int)panel.localPosition.y); }
				// Renaming an animator to "done" records it once. All ten must stop within the 66
				// frames, and more than one distinct stop frame shows that the offsets differed.
				foreach (tk2dSpriteAnimator a in anims.Where(a => !a.Playing && a.name != "done")) { endFrames.Add(frame); a.name = "done"; }
			}
			Assert.True(shakes.Count > 5, "the panel shakes");
			Assert.All(anims, a => Assert.Equal("done", a.name));
			Assert.True(endFrames.Count > 1, "the animators started at different frames");
			Assert.Empty(run.Errors);
		}

		[Fact]
		public void CarouselLanguageBoxAndLoadButton()
		{
			GameRun run = AtPortal();
			// The carousel box at the front (index 1) takes the controller's focus; one turned away leaves the menu.
			GameTypeRotationBehaviour box = new GameObject("gameTypeBox").AddComponent<GameTypeRotationBehaviour>();
			box.selectButton = new GameObject("gameTypeBoxButton").AddComponent<tk2dUIItem>();
			UIControllerSelector select = box.selectButton.gameObject.AddComponent<UIControllerSelector>();
			// Index 1 adds the selector to the game-type container and gives it focus; index 2
			// removes it.
			box.currentIndex = 1;
			box.updateUISelector();
			Assert.Contains(select, MainMenuBehaviour.Instance.allGameTypeMenuUIContainer);
			Assert.Same(select, UIControllerManager.Instance.currentSelScript);
			box.currentIndex = 2;
			box.updateUISelector();
			Assert.DoesNotContain(select, MainMenuBehaviour.Instance.allGameTypeMenuUIContainer);

			run.Do("click languageBtn", "wait 0.5", "click languageFrenchBtn");
			LanguageCheckBox[] boxes = MainMenuBehaviour.Instance.allLanguageCheckBoxScripts;
			// Exactly one box, French, may show its on state, and every other box must show its
			// off state.
			Assert.Equal(new[] { "French" }, boxes.Where(b => b.toggleBtn.onStateGO.activeSelf).Select(b => b.languageName));
			Assert.DoesNotContain(boxes, b => b.languageName != "French" && !b.toggleBtn.offStateGO.activeSelf);

			GameObject button = new GameObject("creditsButton");
			// Built inactive so levelName and the progress text are set before OnClickLoadLevel
			// starts.
			button.SetActive(false);
			OnClickLoadLevel load = button.AddComponent<OnClickLoadLevel>();
			load.button = button.AddComponent<tk2dUIItem>();
			load.levelName = "level_99";
			load.levelLoadedText = new GameObject("progress").AddComponent<tk2dTextMesh>();
			button.SetActive(true);
			// A scene the game has none of: an error, and the menu stays as it is.
			run.Do("click creditsButton", "wait 0.5");
			Assert.Equal("mainMenu", Engine.CurrentScene);
			Assert.True(Shown("mainEnterButton") && MainMenuBehaviour.Instance != null, "the menu stays");
			// Assert.Single both requires one error and returns it for the name check. The later
			// Single confirms that the valid load adds no further error.
			Assert.Contains("level_99", Assert.Single(run.Errors));
			load.levelName = "credits";
			run.Do("click creditsButton", "wait 0.5");
			Assert.Equal("credits", Engine.CurrentScene);
			// While the scene loads, the progress text is written as a percentage.
			Assert.EndsWith("%", load.levelLoadedText.text);
			Assert.Equal("CREDITS", run.Text("creditsText"));
			Assert.Single(run.Errors);
		}

		[Fact]
		public void PoolSamples()
		{
			GameRun run = new GameRun().Wait(1f);
			// The pool objects are named with a "Pool" suffix and are referred to without it, as
			// "Audio" in the delegate log and "Particles" in poolName.
			GameObject audioPool = new GameObject("AudioPool");
			audioPool.AddComponent<OnCreatedDelegateExample>();
			audioPool.SetActive(false);
			audioPool.AddComponent<SpawnPool>();
			ReallySimpleAudioSpawner audio = audioPool.AddComponent<ReallySimpleAudioSpawner>();
			audio.prefab = new GameObject("sound").AddComponent<AudioSource>();
			audio.prefab.clip = new AudioClip("blip", 0.5f);
			audio.prefab.gameObject.AddComponent<OnSpawnedExample>();
			// The prefab is kept inactive so that only spawned copies run.
			audio.prefab.gameObject.SetActive(false);
			audioPool.SetActive(true);
			Assert.True(run.Logged("Delegate ran for pool Audio"));

			GameObject particlePool = new GameObject("ParticlesPool");
			particlePool.AddComponent<SpawnPool>();
			ParticleSystem sparks = new GameObject("sparks").AddComponent<ParticleSystem>();
			sparks.gameObject.AddComponent<OnSpawnedExample>();
			sparks.gameObject.SetActive(false);
			ReallySimpleParticleSpawner spawner = new GameObject("spawner").AddComponent<ReallySimpleParticleSpawner>();
			spawner.poolName = "Particles";
			spawner.prefab = sparks;
			// After 4.5 seconds there must be three sound spawns and five spark spawns, each
			// sound's pitch must lie between 0.7 and 1.4, and a spark despawn must have been
			// logged.
			run.Wait(4.5f);
			Assert.Equal(3, run.Log.Count(l => l.StartsWith("OnSpawnedExample | OnSpawned running for 'sound")));
			Assert.Equal(5, run.Log.Count(l => l.StartsWith("OnSpawnedExample | OnSpawned running for 'sparks")));
			Assert.All(audioPool.GetComponentsInChildren<AudioSource>(), s => Assert.InRange(s.pitch, 0.7f, 1.4f));
			Assert.True(run.Logged("OnDespawned unning for 'sparks"));
			Assert.Empty(run.Errors);
		}
	}
}
