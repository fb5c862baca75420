// The game's scenes, built as the engine would load them: GameObjects with the game's components,
// their inspector values in the plainest working form, and the clip data whose events the game needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using InControl;
using PathologicalGames;

namespace Host
{
	/// <summary>
	/// Builds each scene of the game as plain GameObjects in two steps. A builder fills the static
	/// roots and prefabs, then hands both to Fill.Scene. Fill leaves every field set here as it is
	/// and supplies only the references that are still null.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Program loads this scene first, and Build sends exactly this name to BuildMenu.
		/// </summary>
		public const string Boot = "mainMenu";

		/// <summary>
		/// Maps template names to template objects for the scene now being built. Fill.Make looks a
		/// GameObject field up here by its name, so a field named messageMenuPrefab gets that
		/// template. The dictionary also holds the "__holder" entry that Prefab uses.
		/// </summary>
		static Dictionary<string, GameObject> prefabs;
		/// <summary>
		/// Holds the parentless objects of the scene being built, as Obj records them. Fill
		/// collects the components under these roots, inactive ones included, so any object reached
		/// from here gets its fields filled.
		/// </summary>
		static List<GameObject> roots;

		// Sets the engine's scene builder and the clip data (Engine.Reset clears both; call after it).
		public static void Install()
		{
			// Install gives the engine the builder before anything loads; Program calls Install
			// before Engine.LoadScene.
			Engine.SceneBuilder = Build;
			// One event over 3 seconds, so callHarry falls at 3 × 1 / 1 = 3, the end of the clip.
			Clip("landingAnimation", 3f, "callHarry");
			// Seven events over 6 seconds: callFadeInLogo at 6 × 1 / 7 ≈ 0.86 s, each next one
			// about 0.86 s later, and callComicAnim at 6 × 7 / 7 = 6 s.
			Clip("introAnimation", 6f, "callFadeInLogo", "callFadeOutLogo", "callDestroyANS", "callDestroyTBB", "callBBFadeIn", "callBBFadeOut", "callComicAnim");
		}

		// A clip whose events are spread evenly, the last one at its end.
		static void Clip(string name, float length, params string[] events)
		{
			ClipInfo info = new ClipInfo { length = length };
			// Event i falls at length × (i + 1) / count. Because i + 1 starts at 1, no event lands
			// at time zero and the last one always lands at length.
			for (int i = 0; i < events.Length; i++) info.events.Add(new KeyValuePair<float, string>(length * (i + 1) / events.Length, events[i]));
			// The indexer replaces any clip of the same name, so calling Install again overwrites
			// the entries instead of adding more.
			Engine.Clips[name] = info;
		}

		// What builds the named scene; null for a name the game has no scene of.
		public static Action Build(string name)
		{
			int number;
			Action build;
			// Exact names are tested before the prefixed ones. The number must parse and fall in
			// range: "level_05" and "level_5" both build arcade level 5, while "level_0",
			// "level_31" and "map_6" fall through to null.
			if (name == Boot) build = BuildMenu;
			else if (name == "loadingUI") build = BuildLoading;
			else if (name == "credits") build = BuildCredits;
			else if (name == "level_00") build = BuildTutorial;
			else if (name.StartsWith("level_") && int.TryParse(name.Substring(6), out number) && number >= 1 && number <= 30) build = () => BuildArcade(number);
			else if (name.StartsWith("map_") && int.TryParse(name.Substring(4), out number) && number >= 1 && number <= 5) build = () => BuildEndless(number);
			else return null;
			// Nothing is created yet. The engine gets a closure, and the scene is made only when
			// that closure is invoked.
			return () =>
			{
				// Both collections are new for every scene, so Fill never links a field to a
				// template or root left over from an earlier scene.
				prefabs = new Dictionary<string, GameObject>();
				roots = new List<GameObject>();
				build();
				// Fill runs only after the whole scene exists, so Shared can find the one instance
				// of a type anywhere in it before it falls back to making a blank child.
				Fill.Scene(roots, prefabs);
			};
		}

		// ---------------------------------------------------------------- building blocks

		static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			// Only parentless objects enter roots; Fill reaches children through their roots.
			if (parent != null) go.transform.SetParent(parent, false); else roots.Add(go);
			// Set after SetParent with worldPositionStays false, so x and y are offsets from the
			// parent; z is always 0.
			go.transform.localPosition = new Vector3(x, y, 0f);
			if (tag != null) go.tag = tag;
			// The object is deactivated after it is made, so components added to it later do not
			// run while it stays inactive.
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Always makes a new object, which becomes a root when no parent is given.
		/// </summary>
		static T Make<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }

		// A button with its selector on the same object, as the menu navigation expects.
		static UIControllerSelector Button(string name, Transform parent, float x, float y)
		{
			GameObject go = Obj(name, parent, x, y);
			go.AddComponent<tk2dUIItem>();
			// The item is added before the selector, the same order Fill.Make uses when it adds a
			// blank selector.
			return go.AddComponent<UIControllerSelector>();
		}

		/// <summary>
		/// Finds the item that Button put on the selector's own object; it does not search
		/// children.
		/// </summary>
		static tk2dUIItem Item(UIControllerSelector button) { return button.GetComponent<tk2dUIItem>(); }

		// A state machine on a child of `owner` with one child a state, by class name; `start` is entered in its Start.
		static FSM_StateManager Fsm(string name, Transform owner, string start, params string[] states)
		{
			FSM_StateManager fsm = Make<FSM_StateManager>(name, owner);
			// The state machine receives its start state as a class name string; an empty string
			// is passed where a scene has no start state.
			fsm.startState = start;
			foreach (string state in states)
			{
				// Assembly.GetType needs a namespace-qualified name. These bare class names
				// therefore match only state classes in the global namespace of the game's
				// assembly.
				Type type = typeof(GameManager).Assembly.GetType(state);
				// A missing class is logged and skipped, so the machine ends up with fewer states
				// instead of the build failing.
				if (type == null) { Debug.LogWarning("HOST~ no state class " + state); continue; }
				// Each state sits on its own child object named after its class.
				Obj(state, fsm.transform).AddComponent(type);
			}
			return fsm;
		}

		static BoxCollider Box(GameObject go, float w, float h)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			// The depth of 100 gives the flat 2D box a thickness.
			box.size = new Vector3(w, h, 100f);
			// Every box made here is a trigger; the stage walls add their colliders directly and
			// do not use this.
			box.isTrigger = true;
			return box;
		}

		// An inactive holder of templates that Instantiate and the pools copy.
		static GameObject Prefab(string name, params Type[] components)
		{
			// On first use this makes one inactive root named "prefabs" and caches it under
			// "__holder". Later templates become its children, so they stay inactive in the
			// hierarchy. Because the holder is a root, Fill fills the templates too.
			if (!prefabs.TryGetValue("__holder", out GameObject holder)) prefabs["__holder"] = holder = Obj("prefabs", null, 0, 0, null, false);
			GameObject go = Obj(name, holder.transform);
			foreach (Type t in components) go.AddComponent(t);
			// The template is keyed by its name. A second template with the same name replaces the
			// entry, but the earlier object stays under the holder.
			prefabs[name] = go;
			return go;
		}

		static TextAsset Data(string file)
		{
			// Reads the file from the Data folder beside the application on every call, with no
			// cache; a missing file makes File.ReadAllText throw and aborts the build.
			return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
		}

		static Transform Camera(bool follow)
		{
			// Tagged MainCamera.
			GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dCamera>();
			// Only playing scenes ask for a following, shaking camera.
			if (follow) { cam.AddComponent<CameraBehaviour>(); cam.AddComponent<CameraShake>(); }
			// An empty root anchor at the origin.
			Obj("middleCenterUIAnchor");
			// Returns the camera's transform so Stage can hang the interface on it.
			return cam.transform;
		}

		// ---------------------------------------------------------------- the managers the boot scene keeps

		static GameManager Managers()
		{
			// If a GameManager instance already exists, it is returned and none of the manager
			// objects below are created again.
			if (GameManager.Instance != null) return GameManager.Instance;
			GameManager gm = Make<GameManager>("_GameManager");
			gm.currentMapNumber = 1;
			gm.currentLevelDifficulty = GameManager.levelDifficulties.medium;
			gm.yellowTextColor = new Color(1f, 0.85f, 0f);
			gm.blueTextColor = new Color(0.2f, 0.6f, 1f);
			gm.greyTextColor = new Color(0.5f, 0.5f, 0.5f);
			string[] keyNames = { "left", "right", "fire", "powerup", "punish", "dash" };
			// Each row matches keyNames, and the columns are key, KeyPlayerOne and keyPlayerTwo.
			// For example, "fire" is RightShift, LeftShift for player one and LeftControl for
			// player two.
			KeyCode[,] keys = {
				{ KeyCode.A, KeyCode.A, KeyCode.LeftArrow }, { KeyCode.D, KeyCode.D, KeyCode.RightArrow },
				{ KeyCode.RightShift, KeyCode.LeftShift, KeyCode.LeftControl }, { KeyCode.Space, KeyCode.W, KeyCode.UpArrow },
				{ KeyCode.E, KeyCode.Q, KeyCode.Keypad1 }, { KeyCode.Slash, KeyCode.RightControl, KeyCode.Keypad0 } };
			// Six slots, one per row of the table; the custom controls menu edits slot i through
			// ctrlIndex i.
			gm.customCtrls = new CustomControls[6];
			for (int i = 0; i < 6; i++)
				gm.customCtrls[i] = new CustomControls { keyName = keyNames[i], key = keys[i, 0], KeyPlayerOne = keys[i, 1], keyPlayerTwo = keys[i, 2] };

			// Index = level number 0..30 (0 the tutorial), map number 0..5 (0 no map), endless map - 1.
			gm.allLevelSettings = new LevelSettings[31];
			gm.allLevelAchievements = new LevelAchievements[31];
			// All 31 level files, level_00.xml to level_30.xml, are read here, so a missing one
			// stops the boot scene from building.
			for (int i = 0; i <= 30; i++)
			{
				// The star score targets are the level file's scoreTarget1..3.
				XmlDocument level = new XmlDocument();
				// The "00" format pads the number, so i = 7 reads Levels/level_07.xml.
				level.LoadXml(Data("Levels/level_" + i.ToString("00") + ".xml").text);
				// The attributes scoreTarget1, scoreTarget2 and scoreTarget3 are read from the
				// document's first child node. An absent attribute throws, and a value that is not
				// an integer makes int.Parse throw.
				ObscuredInt[] starScores = Enumerable.Range(1, 3).Select(n => (ObscuredInt)int.Parse(level.FirstChild.Attributes["scoreTarget" + n].Value)).ToArray();
				// Every level gets the same star coins, 10, 20 and 30.
				gm.allLevelSettings[i] = new LevelSettings { starScores = starScores, starCoins = new ObscuredInt[] { 10, 20, 30 } };
				// As resetSettings leaves a new game: level 1 open, the tutorial's three stars given.
				gm.allLevelAchievements[i] = new LevelAchievements { unlockedMedium = i <= 1, starsAchievedMedium = i == 0 ? 3 : 0 };
			}
			gm.allMapSettings = new MapSettings[6];
			gm.allMapUnlocks = new MapUnlocks[6];
			for (int i = 0; i <= 5; i++)
			{
				// Map 3 is named "MAP 03", and slot 0 is "none".
				gm.allMapSettings[i] = new MapSettings { mapName = i == 0 ? "none" : "MAP " + i.ToString("00") };
				// Only slots 0 and 1 start unlocked.
				gm.allMapUnlocks[i] = new MapUnlocks { isUnlockedMedium = i <= 1 };
			}
			// Five entries, one for each endless map at index map − 1.
			gm.allEndlessAchievements = Enumerable.Range(0, 5).Select(i => new EndlessAchievements()).ToArray();

			// Weapons and powerups: settings and unlocks pair by index; the first of each is owned.
			GameManager.upgradeables[] weapons = { GameManager.upgradeables.machineGun, GameManager.upgradeables.railGun, GameManager.upgradeables.rocketLauncher, GameManager.upgradeables.gatlingGun, GameManager.upgradeables.lightningGun };
			GameManager.upgradeables[] powerups = { GameManager.upgradeables.speedPowerup, GameManager.upgradeables.freezePowerup, GameManager.upgradeables.rocketsPowerup };
			// The unlock level is index × 5: machineGun 0, railGun 5, rocketLauncher 10,
			// gatlingGun 15 and lightningGun 20. The names come from the enum's ToString, such as
			// "railGun".
			gm.allWeaponSettings = weapons.Select((w, i) => new WeaponSettings { elementName = w.ToString(), unlocksAtLevel = i * 5, maxLevels = 3, prices = new ObscuredInt[] { 100, 200, 300 } }).ToArray();
			// Only index 0 starts at level 1, so machineGun is the only weapon owned at the start.
			gm.allWeaponUnlocks = weapons.Select((w, i) => new WeaponUnlocks { elementName = w.ToString(), upgradeType = w, currentLevel = i == 0 ? 1 : 0 }).ToArray();
			// The unlock level is index × 8: speedPowerup 0, freezePowerup 8 and rocketsPowerup
			// 16.
			gm.allPowerupSettings = powerups.Select((p, i) => new PowerupSettings { elementName = p.ToString(), unlocksAtLevel = i * 8, maxLevels = 3, prices = new ObscuredInt[] { 100, 200, 300 } }).ToArray();
			gm.allPowerupUnlocks = powerups.Select((p, i) => new PowerupUnlocks { elementName = p.ToString(), upgradeType = p, currentLevel = i == 0 ? 1 : 0 }).ToArray();
			// Armor i is suit i + 1 (speed, shield, combo).
			gm.allArmorSettings = new[] { 500, 1000, 1500 }.Select(p => new ArmorSettings { price = p }).ToArray();
			// Three default unlock entries, one for each armor price above.
			gm.allArmorUnlocks = new[] { new ArmorUnlocks(), new ArmorUnlocks(), new ArmorUnlocks() };
			// An empty list rather than null.
			gm.allFriends = new List<string>();

			Make<SettingsManager>("_SettingsManager");
			Make<SoundManager>("_SoundManager");
			Make<SteamStats>("_SteamStats");
			// Fill skips every field of this type whose type is a UnityEngine.Object, so whatever
			// it links to stays unset here.
			Make<UIControllerManager>("_UIControllerManager");
			// The three input components share one object.
			GameObject controls = Obj("_NoodleControlsManager");
			controls.AddComponent<TouchManager>();
			controls.AddComponent<InControlManager>();
			controls.AddComponent<NoodleControlsManager>();
			// The analytics and news clients run in a full game (their code default is the demo).
			Make<NewsInitializer>("_NewsInitializer").isDemoMode = gm.demoMode;
			Make<_GameCenterManager>("_GameCenterManager");
			// This gets the same demo flag as the news client.
			Make<FlurryInitializer>("_FlurryInitializer").isDemoMode = gm.demoMode;
			return gm;
		}

		static void Notifications()
		{
			NotificationManager nm = Make<NotificationManager>("_NotificationManager");
			// The label is a child of the manager, and the field holds its GameObject rather than
			// the text mesh.
			nm.notificationTextObj = Make<tk2dTextMesh>("notificationTextObj", nm.transform).gameObject;
			// Exactly two countdown strings.
			nm.countDownTexts = new[] { "READY", "GO!" };
		}

		static void MessageMenuPrefabs()
		{
			// The template's root carries the MessageMenu, and its three buttons are children set
			// below.
			MessageMenu box = Prefab("messageMenuPrefab", typeof(MessageMenu)).GetComponent<MessageMenu>();
			box.yesSel = Button("yesBtn", box.transform, -150, -100);
			box.noSel = Button("noBtn", box.transform, 150, -100);
			box.closeSel = Button("closeBtn", box.transform, 0, -100);
			box.yesBtn = Item(box.yesSel);
			box.noBtn = Item(box.noSel);
			box.closeBtn = Item(box.closeSel);
			// Navigation order is yes, then no, then close.
			box.allMessageMenuUISelectors = new List<UIControllerSelector> { box.yesSel, box.noSel, box.closeSel };
			// Kept inactive, so a copy is enabled only once its type is set (showMessageMenu).
			box.gameObject.SetActive(false);
			// Nothing of the demo box is set here; Fill gives its fields blank children or shared
			// objects.
			Prefab("messageMenuDemoPrefab", typeof(MessageMenuDemo));
		}

		// The endless leaderboard overlay; its close button is the one selector the controller moves on.
		static void LeaderboardPrefab()
		{
			// The template's root carries the leaderboard script.
			LeaderBoardScores_endless board = Prefab("endlessLeaderboardPrefab", typeof(LeaderBoardScores_endless)).GetComponent<LeaderBoardScores_endless>();
			board.closeSelector = Button("closeButton", board.transform, 0, -400);
			board.closeButton = Item(board.closeSelector);
			// Only the close selector is added to the container.
			board.leaderboardUIContainer.Add(board.closeSelector);
		}

		// ---------------------------------------------------------------- mainMenu (boot)

		static void BuildMenu()
		{
			// Managers comes first because the difficulty group below sends its messages to the
			// GameManager's object.
			GameManager gm = Managers();
			Camera(false);
			Notifications();
			Make<TutorialLoadingScreen>("TutorialLoadingScreen");
			MessageMenuPrefabs();
			Prefab("performanceMenuPrefab", typeof(PerformanceMenu));
			LeaderboardPrefab();

			MainMenuBehaviour menu = Make<MainMenuBehaviour>("MainMenu");
			Transform m = menu.transform;
			// The start state is also the first state listed, so it gets a state object like the
			// others.
			menu.fsmScript = Fsm("mainMenuFSM", m, "State_mainGUI_showEntrancePortal",
				"State_mainGUI_showEntrancePortal", "State_mainGUI_showGameTypeMenu", "State_mainGUI_showMainMenu", "State_mainGUI_showMissionMapMenu",
				"State_mainGUI_showLevelInfo", "State_mainGUI_showAchievementsMenu", "State_mainGUI_showEndlessMenu", "State_mainGUI_showLanguageMenu",
				"State_mainGUI_showExitMenu", "state_mainGUI_showCustomCtrlScreen", "state_mainGUI_showLoadSaveScreen");
			// Every button that the menus navigate carries its selector; each menu's container lists them.
			// The portal, its first button the door in the middle.
			string[] portalButtons = { "mainEnterButton", "soundSFXOnOffButton", "musicOnOffButton", "loadSaveButton", "customCtrlBtn", "languageBtn", "fbButton", "twitterButton", "googlePlayOnOffButton", "exitButton" };
			// Button 0 sits at the origin. The rest run along y = 400 at x = −800 + 180 × (i − 1),
			// so soundSFXOnOffButton is at −800 and exitButton at 640.
			menu.allPortalUIContainer = portalButtons.Select((n, i) => Button(n, m, i == 0 ? 0 : -800 + 180 * (i - 1), i == 0 ? 0 : 400)).ToList();
			// Each item is taken by its index in portalButtons, so these two lists must stay in
			// the same order.
			menu.mainEnterButton = Item(menu.allPortalUIContainer[0]);
			menu.soundSFXOnOffButton = Item(menu.allPortalUIContainer[1]);
			menu.musicOnOffButton = Item(menu.allPortalUIContainer[2]);
			menu.loadSaveButton = Item(menu.allPortalUIContainer[3]);
			menu.customCtrlBtn = Item(menu.allPortalUIContainer[4]);
			menu.languageBtn = Item(menu.allPortalUIContainer[5]);
			menu.fbButton = Item(menu.allPortalUIContainer[6]);
			menu.twitterButton = Item(menu.allPortalUIContainer[7]);
			menu.googlePlayOnOffButton = Item(menu.allPortalUIContainer[8]);
			menu.exitButton = Item(menu.allPortalUIContainer[9]);

			// The load/save screen: easy, medium, hard and the close button; a change of the group
			// sets the game's difficulty.
			menu.difficultyGroupButton = Make<tk2dUIToggleButtonGroup>("difficultyGroupButton", m);
			// The group sends "updateDifficulty" to the GameManager's object.
			menu.difficultyGroupButton.sendMessageTarget = gm.gameObject;
			menu.difficultyGroupButton.SendMessageOnChangeMethodName = "updateDifficulty";
			menu.difficultyGroupButton.toggleBtns = new tk2dUIToggleButton[3];
			for (int i = 0; i < 3; i++)
			{
				// The three toggles sit at x = −300, 0 and 300, each holding its item, its
				// selector and the toggle on one object.
				UIControllerSelector sel = Button("toggleBtns_" + i, menu.difficultyGroupButton.transform, -300 + 300 * i, 0);
				menu.difficultyGroupButton.toggleBtns[i] = sel.gameObject.AddComponent<tk2dUIToggleButton>();
				menu.difficultyGroupButton.toggleBtns[i].uiItem = Item(sel);
				// The toggles fill container entries 0, 1 and 2, if the container held nothing
				// before.
				menu.allSaveLoadMenuUIContainer.Add(sel);
			}
			menu.allSaveLoadMenuUIContainer.Add(Button("loadSaveCloseButton", m, 0, -300));
			// Index 3 is the close button added just above, following the three toggles.
			menu.loadSaveCloseButton = Item(menu.allSaveLoadMenuUIContainer[3]);

			// The shared buttons and the game type menu (arcade left, endless right).
			menu.backButtonSel = Button("backButton", m, -800, -450);
			menu.homeButtonSel = Button("homeButton", m, -650, -450);
			menu.playButtonSel = Button("playButton", m, 800, -450);
			menu.backButton = Item(menu.backButtonSel);
			menu.homeButton = Item(menu.homeButtonSel);
			menu.playButton = Item(menu.playButtonSel);
			menu.gameTypeMenuObj = Obj("gameTypeMenuObj", m);
			// Arcade is entry 0 and endless is entry 1, and the item fields below read them in
			// that order.
			menu.allGameTypeMenuUIContainer = new List<UIControllerSelector> { Button("gameTypeArcadeSelectBtn", menu.gameTypeMenuObj.transform, -300, 0), Button("gameTypeEndlessSelectBtn", menu.gameTypeMenuObj.transform, 300, 0) };
			menu.gameTypeArcadeSelectBtn = Item(menu.allGameTypeMenuUIContainer[0]);
			menu.gameTypeEndlessSelectBtn = Item(menu.allGameTypeMenuUIContainer[1]);

			// The endless menu: map 1, normal, hard (the menu selects entries 1 and 2 by index), maps 2..5.
			Transform endlessGroup = Make<tk2dUIToggleButtonGroup>("endlessDifficultyGroup", m).transform;
			UIControllerSelector normal = Button("endlessMenuNormalBtn", endlessGroup, -200, -250);
			UIControllerSelector hard = Button("endlessMenuHardBtn", endlessGroup, 200, -250);
			menu.endlessMenuNormalBtn = Item(normal);
			menu.endlessMenuHardBtn = Item(hard);
			menu.endlessMenuPlayerInfoText = Make<tk2dTextMesh>("endlessMenuPlayerInfoText", m);
			// The player info text also carries a Localize component.
			menu.endlessMenuPlayerInfoText.gameObject.AddComponent<I2.Loc.Localize>();
			menu.endlessAllMissionBtnScripts = new MissionButtonBehaviour[5];
			for (int i = 0; i < 5; i++)
			{
				// Maps 1 to 5 sit at x = −600 to 600 in steps of 300, and mapNumber is 1-based.
				MissionButtonBehaviour b = Obj("endlessAllMissionBtnScripts_" + i, m, -600 + 300 * i, 300).AddComponent<MissionButtonBehaviour>();
				b.mapNumber = i + 1;
				UIControllerSelector sel = Button("missionBtn", b.transform, 0, 0);
				b.missionBtn = Item(sel);
				menu.endlessAllMissionBtnScripts[i] = b;
				// The loop leaves the container as map1, map2, map3, map4, map5.
				menu.allEndlessMenuUIContainer.Add(sel);
			}
			// Inserting at 1 turns that into map1, normal, hard, map2, map3, map4, map5.
			menu.allEndlessMenuUIContainer.InsertRange(1, new[] { normal, hard });

			// The arcade main menu: map buttons 1..5 (slot 0 is no map) and achievements.
			menu.allMissionButtons = new Transform[6];
			for (int i = 1; i <= 5; i++)
			{
				// The five map buttons run along y = 350 at x = −600 to 600, each with a
				// MissionButtonBehaviour on the button itself.
				UIControllerSelector sel = Button("allMissionButtons_" + i, m, -600 + 300 * (i - 1), 350);
				MissionButtonBehaviour mission = sel.gameObject.AddComponent<MissionButtonBehaviour>();
				mission.mapNumber = i;
				mission.missionBtn = Item(sel);
				menu.allMissionButtons[i] = sel.transform;
				menu.allMainMenuUIContainer.Add(sel);
			}
			UIControllerSelector achievements = Button("achievementsButton", m, 700, -250);
			menu.achievementsButton = Item(achievements);
			menu.allMainMenuUIContainer.Add(achievements);

			// The mission map: six level buttons (two rows), the map buttons, the level info button.
			menu.allLevelButtonScripts = new LevelButtonBehavoiur[6];
			for (int i = 0; i < 6; i++)
			{
				// A 3 × 2 grid: i % 3 gives x = −300, 0 or 300, the first three sit at y = 100 and
				// the rest at −150.
				LevelButtonBehavoiur level = Obj("allLevelButtonScripts_" + i, m, -300 + 300 * (i % 3), i < 3 ? 100 : -150).AddComponent<LevelButtonBehavoiur>();
				UIControllerSelector sel = Button("levelButton", level.transform, 0, 0);
				level.levelButton = Item(sel);
				menu.allLevelButtonScripts[i] = level;
				menu.allMissionMapUIContainer.Add(sel);
			}
			// The first five main menu entries are the map buttons, because achievements was added
			// after them. The mission map list thus holds six levels, five maps and the level info
			// button, twelve entries.
			menu.allMissionMapUIContainer.AddRange(menu.allMainMenuUIContainer.Take(5));
			UIControllerSelector levelInfo = Button("levelInfoButton", m, 600, -150);
			menu.levelInfoButton = Item(levelInfo);
			menu.allMissionMapUIContainer.Add(levelInfo);

			// Custom controls, hidden until shown: six key slots (slot i edits customCtrls[i]), reset (back) and save.
			menu.customCtrlMenuObj = Obj("customCtrlMenuObj", m, 0, 0, null, false);
			Transform ctrl = menu.customCtrlMenuObj.transform;
			menu.allCtrlScripts = new CustomCtrlSlotBehaviour[6];
			for (int i = 0; i < 6; i++)
			{
				// Two columns by parity, x = −250 for even i and 250 for odd, and rows by i / 2
				// with integer division, y = 250, 100, −50.
				CustomCtrlSlotBehaviour slot = Obj("allCtrlScripts_" + i, ctrl, i % 2 == 0 ? -250 : 250, 250 - 150 * (i / 2)).AddComponent<CustomCtrlSlotBehaviour>();
				slot.ctrlIndex = i;
				UIControllerSelector sel = Button("slotButton", slot.transform, 0, 0);
				slot.slotButton = Item(sel);
				menu.allCtrlScripts[i] = slot;
				menu.allCustomCtrlUIContainer.Add(sel);
			}
			menu.allCustomCtrlUIContainer.Add(Button("customCtrlBackBtn", ctrl, -200, -300));
			menu.allCustomCtrlUIContainer.Add(Button("customCtrlSaveBtn", ctrl, 200, -300));
			// The six slots take entries 0 to 5, so back is 6 and save is 7.
			menu.customCtrlBackBtn = Item(menu.allCustomCtrlUIContainer[6]);
			menu.customCtrlSaveBtn = Item(menu.allCustomCtrlUIContainer[7]);

			// Both arrays are sized but left empty for Fill to fill slot by slot.
			menu.gameTypeAllBoxScripts = new GameTypeRotationBehaviour[3];
			menu.gameTypeAllTargetObjs = new Transform[3];
			// These names also form the object names, the languageName values and the button field
			// names.
			string[] languages = { "English", "French", "Spanish", "Mexico", "German", "Russian", "Polish", "Chinese", "Japanese" };
			menu.allLanguageCheckBoxScripts = languages.Select(l => Make<LanguageCheckBox>("languageCheckBox" + l, m)).ToArray();
			// The name comes from the object: "languageCheckBoxFrench" becomes "French".
			foreach (LanguageCheckBox box in menu.allLanguageCheckBoxScripts) box.languageName = box.name.Substring("languageCheckBox".Length);
			// The language menu: the close button first (the menu starts on it), then a button a language.
			menu.allLanguageMenuUIContainer.Add(Button("languageCloseBtn", m, 0, -400));
			// The close button is entry 0, added before any language button.
			menu.languageCloseBtn = Item(menu.allLanguageMenuUIContainer[0]);
			for (int i = 0; i < languages.Length; i++)
			{
				// A 3 × 3 grid: x = −400, 0 or 400 by i % 3, and y = 300, 100 or −100 by i / 3.
				UIControllerSelector sel = Button("language" + languages[i] + "Btn", m, -400 + 400 * (i % 3), 300 - 200 * (i / 3));
				// Finds the public field, such as languageFrenchBtn, by name; if MainMenuBehaviour
				// has no such field, GetField returns null and the call throws.
				typeof(MainMenuBehaviour).GetField("language" + languages[i] + "Btn").SetValue(menu, Item(sel));
				menu.allLanguageMenuUIContainer.Add(sel);
			}
		}

		// ---------------------------------------------------------------- loadingUI

		static void BuildLoading()
		{
			Managers();
			Camera(false);
			Make<TutorialLoadingScreen>("TutorialLoadingScreen");
			// The loading scene has only these components and whatever Fill adds for their empty
			// fields.
			Make<LoadingUIBehaviour>("LoadingUIBehaviour");
		}

		static void BuildCredits()
		{
			Managers();
			Camera(false);
			// The credits scene is a single text mesh.
			Make<tk2dTextMesh>("creditsText").text = "CREDITS";
		}

		// ---------------------------------------------------------------- levels

		// What every playing scene has: managers, camera, notifications, walls, pools, the player.
		static HarryController Stage(LevelManager.levelModes mode, int levelNumber, UIManager ui, params string[] uiStates)
		{
			Managers();
			// The interface rides on the camera, so its buttons stay on screen for the menu navigation.
			ui.transform.SetParent(Camera(true), false);
			// The interface was a root, because Make made it parentless. It now sits under the
			// camera root, and if it stayed in roots Fill would collect its components twice.
			roots.Remove(ui.gameObject);
			Notifications();
			MessageMenuPrefabs();
			Obj("poolSoundsSFX");
			// The walls are tagged "wall" at x = ±1000 and use plain colliders, not the trigger
			// boxes Box makes.
			Obj("leftWall", null, -1000, 0, "wall").AddComponent<BoxCollider>().size = new Vector3(50, 2000, 100);
			Obj("rightWall", null, 1000, 0, "wall").AddComponent<BoxCollider>().size = new Vector3(50, 2000, 100);

			// The enemy pool starts with enemy_01 and enemy_02; the tutorial adds a disc to it.
			Pool("enemies", "enemy_01", "enemy_02");
			Pool("bullets", "bullet");

			LevelManager lm = Make<LevelManager>("_LevelManager");
			lm.currentLevelMode = mode;
			lm.currentLevelNumber = levelNumber;
			// Endless scenes start in the endless init state and all others in State_Level_init;
			// both states exist on every stage.
			string start = mode == LevelManager.levelModes.endlessLevel ? "State_Level_init_endless" : "State_Level_init";
			lm.fsmManager = Fsm("levelFSM", lm.transform, start, "State_Level_init", "State_Level_init_endless", "State_Level_isPlaying",
				"State_Level_isPaused", "State_Level_isPlaying_endless", "State_Level_isPaused_endless");

			// The tutorial's interface machine gets an empty start state; every other mode starts
			// on the start level screen.
			ui.fsmManager = Fsm("uiFSM", ui.transform, mode == LevelManager.levelModes.tutorialLevel ? "" : "State_GUI_showingStartLevel", uiStates);
			// The pause menu's buttons (back first) and the end screen's home, retry and next, with their selectors.
			UIControllerSelector back = Button("pauseBackButton", ui.transform, -450, -300), home = Button("homeButton", ui.transform, -150, -300),
				retry = Button("reloadButton", ui.transform, 150, -300), sound = Button("soundSFXButton", ui.transform, 450, 300);
			ui.homeSelector = home;
			ui.retrySelector = retry;
			ui.nextSelector = Button("nextButton", ui.transform, 450, -300);
			ui.pauseBackButton = Item(back);
			ui.homeButton = Item(home);
			ui.reloadButton = Item(retry);
			ui.nextButton = Item(ui.nextSelector);
			ui.soundSFXButton = Item(sound);
			// The pause menu runs back, home, retry, sound, with back first.
			ui.pauseMenuSelectors = new List<UIControllerSelector> { back, home, retry, sound };
			// The end screen uses home, retry and next.
			ui.inGameUIContainer = new List<UIControllerSelector> { home, retry, ui.nextSelector };
			// Builds the chain fireButtonContainer, fireButton, fireButton_up, and the field gets
			// the innermost transform.
			ui.fireButton_up = Obj("fireButton_up", Obj("fireButton", Obj("fireButtonContainer", ui.transform).transform).transform).transform;
			PowerupButtonBehaviour powerup = Make<PowerupButtonBehaviour>("allPowerupButtons_0", ui.transform);
			// The field holds the ring's transform, not the renderer.
			powerup.powerupMeterRing = Make<Renderer>("powerupMeterRing", powerup.transform).transform;
			ui.allPowerupButtons = new[] { powerup };
			// These arrays are sized but empty, so Fill fills each slot with a blank named child,
			// such as allScoreTexts_1. A weapon icon slot also gets a sprite, because Fill.Make
			// adds one before an animator.
			ui.allStarAchievementScripts = new StarAchievementsBehaviour[4];
			ui.allStarCoinTextObjs = new GameObject[4];
			ui.allScoreTexts = new tk2dTextMesh[2];
			ui.allCoinsTexts = new tk2dTextMesh[2];
			ui.allHealthTexts = new tk2dTextMesh[2];
			ui.allWeaponIcons = new tk2dSpriteAnimator[2];

			// A root marker at x = −300.
			Obj("HarryTargetPos", null, -300, 0);
			HarryController harry = Harry("Harry", 0, -600);
			lm.harryCtrlScript = harry;
			// Harry builds its machine with an empty start state, and this line replaces it
			// outside the tutorial.
			if (mode != LevelManager.levelModes.tutorialLevel) harry.fsmManager.startState = "State_Harry_initialize";
			return harry;
		}

		static void Pool(string poolName, params string[] templates)
		{
			SpawnPool pool = Make<SpawnPool>("pool_" + poolName);
			pool.poolName = poolName;
			foreach (string t in templates)
			{
				// Templates are inactive children of the pool, each with a 60 × 120 trigger box.
				GameObject go = Obj(t, pool.transform, 0, 0, null, false);
				Box(go, 60, 120);
				// The behaviour follows the template name: "bullet", "disc", and anything else
				// becomes an enemy.
				if (t == "bullet") go.AddComponent<BulletBehaviour>();
				else if (t == "disc") go.AddComponent<DiscBehavioiur>();
				else go.AddComponent<EnemyBehaviour>();
				// The pool receives each template's transform.
				pool.prefabList.Add(go.transform);
			}
		}

		static HarryController Harry(string name, int playerNumber, float x)
		{
			GameObject go = Obj(name, null, x, 0);
			Box(go, 80, 160);
			// Movement, input and controller share one object, and the controller gets direct
			// links to the other two below.
			HarryMovement move = go.AddComponent<HarryMovement>();
			InputManagerANS input = go.AddComponent<InputManagerANS>();
			HarryController harry = go.AddComponent<HarryController>();
			harry.playerNumber = playerNumber;
			harry.moveScript = move;
			harry.inputScript = input;
			// The input script links back to the controller.
			input.harryCtrlScript = harry;
			GameObject coll = Obj("charColl", go.transform);
			// A wider 140 × 160 trigger on a child, separate from the 80 × 160 body box.
			Box(coll, 140, 160);
			move.charCollScript = coll.AddComponent<CharCollBehaviour>();
			// The spawn point is its own root at the player's x, so it stays put when the player
			// moves.
			move.spawningPos = Obj("spawningPos", null, x, 0).transform;
			harry.triggerScript = Make<TriggerAmmo>("weapon", go.transform);
			// The shield shows only while it is on (an active one eats the next hit).
			GameObject shield = Obj("shieldAnim", go.transform, 0, 0, null, false);
			// The sprite is added before the animator on the shield, the same order Fill.Make
			// uses.
			shield.AddComponent<tk2dSprite>();
			harry.shieldAnim = shield.AddComponent<tk2dSpriteAnimator>();
			harry.fsmManager = Fsm("harryFSM", go.transform, "", "State_Harry_initialize", "State_Harry_isComingIn", "State_Harry_isIdle",
				"State_Harry_isIdleWithAim", "State_Harry_isIdleWithGunDown", "State_Harry_isWalking", "State_Harry_isShootingAndRunning",
				"State_Harry_isAgainstWall", "State_Harry_isBeaming", "State_Harry_isDashing", "State_Harry_isListeningToMusic");
			return harry;
		}

		static void Portals(LevelManager lm)
		{
			// One portal on each side, at x = −800 named portal_1 and at 800 named portal_2.
			foreach (int x in new[] { -800, 800 })
			{
				PortalSpawner portal = Obj("portal_" + (x < 0 ? 1 : 2), null, x, 0).AddComponent<PortalSpawner>();
				// The alert circles show only while a portal is about to open (an active one counts as an open portal).
				portal.alertCircle = Obj("alertCircle", portal.transform, 0, 0, null, false);
				portal.alertCircleHard = Obj("alertCircleHard", portal.transform, 0, 0, null, false);
				// Each portal is added to the level manager's portal list.
				lm.allPortalScripts.Add(portal);
			}
		}

		/// <summary>
		/// The arcade levels and the tutorial share these interface states.
		/// </summary>
		static readonly string[] arcadeUI = { "State_GUI_showingStartLevel", "State_GUI_updateGUI", "State_GUI_showingPausedScreen", "State_GUI_showingWinEndScreen", "State_GUI_showingDialogue" };

		static void BuildArcade(int number)
		{
			UIManager ui = Make<UIManager>("_UIManager");
			// Stage builds the level manager as a root named "_LevelManager", which is found again
			// below.
			Stage(LevelManager.levelModes.normalLevel, number, ui, arcadeUI);
			// Finds the first root of that name; without one, GetComponent on null throws.
			LevelManager lm = roots.Find(r => r.name == "_LevelManager").GetComponent<LevelManager>();
			// The level number is padded to two digits, so level 5 reads Levels/level_05.xml.
			lm.levelXML = Data("Levels/level_" + number.ToString("00") + ".xml");
			lm.gameObject.AddComponent<WaveManager>();
			Portals(lm);
			// The developers' panel (OnGUI buttons that `click` presses by label).
			Make<WeaponsTestGui>("weaponsTestGui");
			// The end screen's unlock popups, hidden until a first win unlocks their weapon, powerup or boss.
			foreach (string popup in new[] { "unlockRailGunMenuObj", "unlockRocketLauncherMenuObj", "unlockLightningGunMenuObj", "unlockGatlingGunMenuObj", "unlockFreezeMenuObj", "unlockRocketsMenuObj", "unlockBossMenuObj" })
			{
				// Each popup is a hidden child of the interface with its own close item.
				UnlockMenuBehaviour unlock = Obj(popup, ui.transform, 0, 0, null, false).AddComponent<UnlockMenuBehaviour>();
				unlock.closeButton = Make<tk2dUIItem>("closeButton", unlock.transform);
				// Sets the UIManager field of the same name as the popup, such as
				// unlockRailGunMenuObj, by reflection.
				typeof(UIManager).GetField(popup).SetValue(ui, unlock.gameObject);
			}
		}

		static void BuildEndless(int map)
		{
			// The endless interface class goes through the same Stage, with its own list of
			// states.
			UIManager_endless ui = Make<UIManager_endless>("_UIManager_endless");
			Stage(LevelManager.levelModes.endlessLevel, 0, ui, "State_GUI_showingStartLevel", "State_GUI_endless_updateGUI", "State_GUI_endless_showingPausedScreen",
				"State_GUI_endless_showingUpgradeMenu", "State_GUI_endless_showingWinEndScreen", "State_GUI_endless_showingWinEndScreen_outOfTime",
				"State_GUI_endless_showingWinEndScreen_player1Died", "State_GUI_endless_showingWinEndScreen_player2Died", "State_GUI_endless_showingWinEndScreen_scientistDied");
			LevelManager lm = roots.Find(r => r.name == "_LevelManager").GetComponent<LevelManager>();
			Portals(lm);
			// The end-of-wave countdown label holds a whole number from the start (EndlessWaves parses it).
			ui.waveNotificationEndOfWaveNumberText = Make<tk2dTextMesh>("waveNotificationEndOfWaveNumberText", ui.transform);
			// "0" is stored as text, so the first parse of the label reads zero.
			ui.waveNotificationEndOfWaveNumberText.text = "0";

			EndlessManager em = Make<EndlessManager>("_EndlessManager");
			EndlessWaves waves = em.gameObject.AddComponent<EndlessWaves>();
			em.waveScript = waves;
			// One map file feeds every wave: map 2 reads Endless/map_02.xml.
			TextAsset file = Data("Endless/map_" + map.ToString("00") + ".xml");
			// Three waves, wave_01 to wave_03, each with two sub-waves on the same file at
			// difficulty 1, 2 or 3.
			waves.allWaves = Enumerable.Range(1, 3).Select(w => new WaveSettings { waveName = "wave_" + w.ToString("00"),
				allSubWaves = new[] { new SubWaveSettings { xmlFile = file, difficulty = w }, new SubWaveSettings { xmlFile = file, difficulty = w } } }).ToArray();
			// Four weapons priced 10 + 10 × i: 10, 20, 30 and 40.
			em.allWeaponUnlocks = new[] { HarryController.weaponTypes.gatlingGun, HarryController.weaponTypes.rocketLauncher, HarryController.weaponTypes.railGun, HarryController.weaponTypes.lightningGun }
				.Select((w, i) => new EndlessWeaponUnlocks { weaponType = w, price = 10 + 10 * i }).ToArray();
			// Four powerups with the same prices.
			em.allPowerupUnlocks = new[] { HarryController.powerupTypes.speedUp, HarryController.powerupTypes.freeze, HarryController.powerupTypes.rockets, HarryController.powerupTypes.bubble }
				.Select((p, i) => new EndlessPowerupUnlocks { powerupType = p, price = 10 + 10 * i }).ToArray();
			// An empty array, so there are no perks.
			em.allPerkUnlocks = new EndlessPerkUnlocks[0];

			// The wave end shows "WAVE CLEARED" for a moment, then the upgrade menu of each player.
			ui.waveNotificationWaveClearedContainer = Obj("waveNotificationWaveClearedContainer", ui.transform, 0, 0, null, false);
			Make<tk2dTextMesh>("waveClearedText", ui.waveNotificationWaveClearedContainer.transform).text = "WAVE CLEARED";
			// Both menus read em's unlock arrays, so those must be set before this call.
			ui.upgradeMenuPlayer1 = UpgradeMenu("upgradeMenuPlayer1", 1, ui.transform, em);
			ui.upgradeMenuPlayer2 = UpgradeMenu("upgradeMenuPlayer2", 2, ui.transform, em);
			// Player one's icons, then the done button, as the controller moves on them.
			ui.upgradeMenuPlayer1Selectors = ui.upgradeMenuPlayer1.allUpgradeIcons.Select(i => (UIControllerSelector)i.GetComponent<UIControllerSelectorEndlessUpgradeIcons>())
				.Concat(new[] { ui.upgradeMenuPlayer1.doneButton.GetComponent<UIControllerSelector>() }).ToList();

			// The end screen retries and goes home with the pause menu's buttons; its rank shows offline
			// until a signed-in player's rank comes.
			ui.winEndEndlessRetrySelector = ui.retrySelector;
			ui.winEndEndlessHomeSelector = ui.homeSelector;
			ui.winEndEndlessMenuSelectors = new List<UIControllerSelector> { ui.retrySelector, ui.homeSelector };
			ui.winMenuScript = Make<EndlessWinMenuBehaviour>("winMenuScript", ui.transform);
			ui.winMenuScript.rankOnObj = Obj("rankOnObj", ui.winMenuScript.transform, 0, 0, null, false);
			ui.winMenuScript.rankOffObj = Obj("rankOffObj", ui.winMenuScript.transform, 0, 0, null, false);
			ui.winMenuScript.rankLoadingObj = Obj("rankLoadingObj", ui.winMenuScript.transform, 0, 0, null, false);
			// Only the offline object starts active; the other three rank objects are hidden.
			ui.winMenuScript.rankOfflineObj = Obj("rankOfflineObj", ui.winMenuScript.transform);
			LeaderboardPrefab();
		}

		// A player's upgrade menu, out of sight until a wave ends: a done button and one icon an upgrade
		// of EndlessManager (click the icon to show its info box, click again or its purchaseButton to buy).
		static EndlessUpgradeMenuBehaviour UpgradeMenu(string name, int playerNumber, Transform parent, EndlessManager em)
		{
			// Inactive and placed at y = −1500 below the interface.
			EndlessUpgradeMenuBehaviour menu = Obj(name, parent, 0, -1500, null, false).AddComponent<EndlessUpgradeMenuBehaviour>();
			menu.playerNumber = playerNumber;
			// The done button is a full Button, so the selector list above can find its
			// UIControllerSelector.
			menu.doneButton = Item(Button("doneButton", menu.transform, 0, -300));
			menu.waitingContainerObj = Obj("waitingContainerObj", menu.transform, 0, 0, null, false);
			// Shown (and faded through its renderer) when an upgrade costs more than the player has.
			GameObject warning = Obj("noMoneyWarning", menu.transform, 0, 0, null, false);
			menu.noMoneyWarningText = Make<TextMesh>("noMoneyWarningText", warning.transform);
			// A renderer is added beside the text mesh.
			menu.noMoneyWarningText.gameObject.AddComponent<Renderer>();
			menu.noMoneyWarningText.text = "NOT ENOUGH COINS";
			menu.noMoneyWarningBar = Make<tk2dSprite>("noMoneyWarningBar", warning.transform);
			// Weapons in the top row, powerups below.
			List<UpgradeIconEndless> icons = new List<UpgradeIconEndless>();
			foreach (EndlessWeaponUnlocks w in em.allWeaponUnlocks)
			{
				// The icon count so far places weapon icons at x = −300, −100, 100 and 300 on y =
				// 100.
				UpgradeIconEndless icon = UpgradeIcon("upgrade_" + w.weaponType, menu.transform, -300 + 200 * icons.Count, 100);
				icon.upgradeCategory = UpgradeIconEndless.upgradeCategories.weapon;
				icon.weaponType = w.weaponType;
				icons.Add(icon);
			}
			foreach (EndlessPowerupUnlocks p in em.allPowerupUnlocks)
			{
				// Subtracting the weapon count restarts the columns, so powerups take the same x
				// values on y = −100.
				UpgradeIconEndless icon = UpgradeIcon("upgrade_" + p.powerupType, menu.transform, -300 + 200 * (icons.Count - em.allWeaponUnlocks.Length), -100);
				icon.upgradeCategory = UpgradeIconEndless.upgradeCategories.powerup;
				icon.powerupType = p.powerupType;
				icons.Add(icon);
			}
			menu.allUpgradeIcons = icons.ToArray();
			return menu;
		}

		// An icon is a button whose selector shows its info box when the controller lands on it.
		static UpgradeIconEndless UpgradeIcon(string name, Transform parent, float x, float y)
		{
			GameObject go = Obj(name, parent, x, y);
			go.AddComponent<tk2dUIItem>();
			// The item, the icon selector and the icon share one object; the selector list above
			// reads the selector from here.
			go.AddComponent<UIControllerSelectorEndlessUpgradeIcons>();
			UpgradeIconEndless icon = go.AddComponent<UpgradeIconEndless>();
			// The info box starts hidden under its icon, holding a purchase item, a price text and
			// a purchase box.
			icon.infoBox = Obj("infoBox", go.transform, 0, 0, null, false).AddComponent<EndlessUpgradeMenuInfoBox>();
			icon.infoBox.purchaseButton = Make<tk2dUIItem>("purchaseButton", icon.infoBox.transform);
			icon.infoBox.priceTextMesh = Make<tk2dTextMesh>("priceTextMesh", icon.infoBox.transform);
			icon.infoBox.purchaseBox = Obj("purchaseBox", icon.infoBox.transform);
			return icon;
		}

		// ---------------------------------------------------------------- level_00, the tutorial

		static void BuildTutorial()
		{
			UIManager ui = Make<UIManager>("_UIManager");
			HarryController harry = Stage(LevelManager.levelModes.tutorialLevel, 0, ui, arcadeUI);
			LevelManager lm = roots.Find(r => r.name == "_LevelManager").GetComponent<LevelManager>();
			lm.levelXML = Data("Levels/level_00.xml");
			// The tutorial turns off both the timed and the extra waves.
			lm.callTimedWaves = false;
			lm.callExtraWaves = false;
			lm.gameObject.AddComponent<WaveManager>();
			// The scientist's discs come from the enemy pool.
			SpawnPool enemies = roots.Find(r => r.name == "pool_enemies").GetComponent<SpawnPool>();
			// The disc template matches the pool's other templates: inactive, with a 40 × 40
			// trigger box and DiscBehavioiur.
			GameObject disc = Obj("disc", enemies.transform, 0, 0, null, false);
			Box(disc, 40, 40);
			disc.AddComponent<DiscBehavioiur>();
			enemies.prefabList.Add(disc.transform);

			StartLevelStateManager s = Make<StartLevelStateManager>("StartLevelStateManager");
			Transform t = s.transform;
			// The start state is also listed first among the nine lesson states.
			s.fsmManager = Fsm("startLevelFSM", t, "State_StartLevel_init", "State_StartLevel_init", "State_StartLevel_isPlayingIntro",
				"State_StartLevel_isAnimatingSpaceShip", "State_StartLevel_harryCanWalkOnly", "State_StartLevel_explainingDash", "State_StartLevel_explainingWeapon",
				"State_StartLevel_explainingCombo", "State_StartLevel_explainingPowerup", "State_StartLevel_finalWords");
			// The intro and landing clips send their events to this object.
			s.introAnimCtrl = s.gameObject.AddComponent<Animation>();
			// Clips do not start on their own.
			s.introAnimCtrl.playAutomatically = false;
			// The clip names match the entries registered by Install's Clip calls, where the event
			// times are kept.
			s.introAnimCtrl.AddClip(new AnimationClip("landingAnimation"), "landingAnimation");
			s.introAnimCtrl.AddClip(new AnimationClip("introAnimation"), "introAnimation");
			// Stage called Camera(true), so the camera root carries a CameraBehaviour to find.
			s.cameraScript = roots.Find(r => r.name == "Main Camera").GetComponent<CameraBehaviour>();
			s.moveOutSpaceShipCtrl = Obj("moveOutSpaceShipCtrl", t);
			s.moveOutSpaceShipCtrl.AddComponent<infoPanelShaker>();
			// The hint messages show only when a lesson calls them.
			Func<string, GameObject> hidden = n => Obj(n, t, 0, 0, null, false);
			s.dashTutorialText = hidden("dashTutorialText");
			s.notificationBarObj = hidden("notificationBarObj");
			s.leftRightMessageObj = hidden("leftRightMessageObj");
			s.fireButtonMessageObj = hidden("fireButtonMessageObj");
			s.powerupMessageObj = hidden("powerupMessageObj");
			s.comboMessageObj = hidden("comboMessageObj");
			s.tvOSNotificationBarObj = hidden("tvOSNotificationBarObj");
			s.tvOSMoveMessageObj = hidden("tvOSMoveMessageObj");
			s.tvOSFireMessageObj = hidden("tvOSFireMessageObj");
			s.tvOSDashMessageObj = hidden("tvOSDashMessageObj");
			s.tvOSPowerMessageObj = hidden("tvOSPowerMessageObj");
			s.controllerNotificationBarObj = hidden("controllerNotificationBarObj");
			s.controllerMoveMessageObj = hidden("controllerMoveMessageObj");
			s.controllerFireMessageObj = hidden("controllerFireMessageObj");
			s.controllerDashMessageObj = hidden("controllerDashMessageObj");
			s.controllerPowerMessageObj = hidden("controllerPowerMessageObj");
			// Seven hidden comic panels, comicPanel_0 to comicPanel_6, each with an active
			// panelContent child.
			s.allComicPanels = Enumerable.Range(0, 7).Select(i => { GameObject p = Obj("comicPanel_" + i, t, 0, 0, null, false); Obj("panelContent", p.transform); return p; }).ToArray();

			Scientist_Base scientist = Make<Scientist_Base>("Scientist");
			// Make leaves the object at the origin, so it is moved to x = 450 afterwards.
			scientist.transform.localPosition = new Vector3(450, 0, 0);
			// Its machine has an empty start state and two states, chatting and throwing discs.
			scientist.fsmManager = Fsm("scientistFSM", scientist.transform, "", "State_Scientist_isChatting", "State_Scientist_isThrowingDisks");
			s.scientistScript = scientist;

			// The path to the right: the dash zone, the talk zone by the scientist, the door, the walls.
			Box(Obj("triggerDash", null, -100, 0, "triggerDash"), 100, 300);
			GameObject talk = Obj("chattingTrigger", null, 250, 0, "triggerTalkToScientist");
			Box(talk, 100, 300);
			s.chattingTrigger = talk;
			// The door at x = 900 is tagged "wall" and blocks like the walls.
			s.mainEntranceDoor = Obj("mainEntranceDoor", null, 900, 0, "wall");
			Box(s.mainEntranceDoor, 50, 2000);
			// This wall stands at 950, inside Stage's right wall at 1000.
			s.rightWall = Obj("rightWallTutorial", null, 950, 0, "wall");
			Box(s.rightWall, 50, 2000);
			s.rightWallRB = Obj("rightWallRB", null, 950, 0);
			// Each x matches the name at the same index; for example, scientistThrowingPos and
			// scientistHackingPosA both stand at 700.
			float[] spots = { 450, 700, 700, 750, 800, 850, 900, 200 };
			string[] names = { "scientistChattingPos", "scientistThrowingPos", "scientistHackingPosA", "scientistHackingPosB", "scientistHackingPosC", "scientistHackingPosD", "scientistHackingPosE", "harryChattingPos" };
			Transform[] pos = names.Select((n, i) => Obj(n, null, spots[i], 0).transform).ToArray();
			// The fields are assigned in the same order as names.
			s.scientistChattingPos = pos[0]; s.scientistThrowingPos = pos[1]; s.scientistHackingPosA = pos[2]; s.scientistHackingPosB = pos[3];
			s.scientistHackingPosC = pos[4]; s.scientistHackingPosD = pos[5]; s.scientistHackingPosE = pos[6]; s.harryChattingPos = pos[7];
		}
	}
}
