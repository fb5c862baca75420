/*
 * Keeps one long-lived GameManager that holds the game's tuning tables, the player's saved
 * progress and the state of the level being played. Awake claims the static Instance and builds
 * the full save path. Start then calls loadSettings, which reads the save file when it exists and
 * otherwise reads ObscuredPrefs keys. When a level ends, setLevelAchievements updates stars,
 * combos, best time and the next level's lock, then writes the file. On quit the data is written
 * to both the file and the prefs. In demo mode loading and saving are skipped, and quitting or
 * losing focus wipes every stored preference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to wake. Later copies destroy themselves in Awake, so every
    /// other class reaches the same object through this property.
    /// </summary>
    public static GameManager Instance { get; private set; }

    private string usingPreferences = "usingPreferences";
    /// <summary>
    /// Starts as a relative path. Awake replaces it with the same path under
    /// Application.persistentDataPath, so any read of it before Awake sees only the relative form.
    /// </summary>
    private string saveFileName = "SavesDir/saveData.sav";

    // ====================================================================

    [Header("ZALMEVEL STUFF")]
    public bool debugMode;
    /// <summary>
    /// When true, loadSettings and saveSettings return at once and Start unlocks maps 1 to 5.
    /// PlayTutorial always starts level_00, and turnOffGame wipes both preference stores instead of
    /// saving.
    /// </summary>
    public bool demoMode;
    /// <summary>
    /// Update calls PlayTutorial every frame while this is false. PlayTutorial sets it before doing
    /// anything else, so the check runs only once per session.
    /// </summary>
    public bool hasCheckedForTutorial;

    [Header("RELEASE UNLOCKS")]
    public ObscuredBool[] allMapOverrideUnlocks;
    public bool showLevelSelectOnStart;
    public Transform[] allPlayerPrefabs;
    /// <summary>
    /// allLevelSettings is indexed by level number, with level 0 as the tutorial.
    /// getCurrentLevelUnlock and setLevelAchievements read up to index 30. The weapon and powerup
    /// settings arrays pair with the unlock arrays of the same index.
    /// </summary>
    public MapSettings[] allMapSettings;
    public LevelSettings[] allLevelSettings;
    public WeaponSettings[] allWeaponSettings;
    public PowerupSettings[] allPowerupSettings;
    public ArmorSettings[] allArmorSettings;

    [Header("DIFFICULTY OVERRIDES")]
    public ObscuredInt powerupHealthProbabilityEasy = 25;
    public ObscuredInt powerupHealthProbabilityMedium = 15;
    public ObscuredInt powerupHealthProbabilityHard = 5;

    public ObscuredInt lastBetaLevel = 18;
    public ObscuredBool allHarrySuitsAreUnlocked = false;

    [Header("STATIC SETTINGS")]
    public int maxUserNameCharacter = 16;
    /// <summary>
    /// resetSettings copies this into totalCoinsCollected, so it is the balance a wiped profile
    /// starts with.
    /// </summary>
    public ObscuredInt initialCoinsAvaiable = 10000;
    public ObscuredInt coinValue = 5;
    public ObscuredFloat timeBonusMultiplier = 10f;
    public ObscuredFloat harrySuperWalkSpeed = 1200f;
    public ObscuredFloat harryNormalWalkSpeed = 650f;
    public ObscuredFloat comboTime = 5f;
    public ObscuredFloat extraComboTime = 1f;
    public ObscuredFloat shieldEnergy = 1f;

    public ObscuredBool hasPlayedTutorial = false;
    public ObscuredBool hasBeenPlayedBefore = false;
    /// <summary>
    /// loadSettings resets this to empty before loading. The file loader then overwrites it, and
    /// the prefs loader overwrites it only when its key exists.
    /// </summary>
    public ObscuredString currentUserName = string.Empty;

    // ========================================================
    [Header("SAVE DATA")]
    public CustomControls[] customCtrls;
    public Color yellowTextColor;
    public Color blueTextColor;
    public Color greyTextColor;

    /// <summary>
    /// loadSettings stores the slot it is given here. The prefs code always uses the "_1" suffix,
    /// and the save file has no slot in its tags.
    /// </summary>
    public ObscuredInt currentActivatedSaveSlot;
    /// <summary>
    /// loadSettings applies this to AudioListener.volume. Both save paths write the listener's live
    /// volume instead of this field.
    /// </summary>
    public ObscuredFloat totalAudioVolume;
    public ObscuredFloat soundSFXMultiplier;
    public ObscuredFloat musicMultiplier;
    public ObscuredInt totalStarsCollected;
    /// <summary>
    /// This starting value survives only in demo mode. Otherwise loadSettings sets it to 0 before
    /// reading the stored total.
    /// </summary>
    public ObscuredInt totalCoinsCollected = 12000;

    /// <summary>
    /// Every save and load key for these arrays is built from the element index, so reordering or
    /// inserting entries shifts which stored values each element receives.
    /// </summary>
    public MapUnlocks[] allMapUnlocks;
    public LevelAchievements[] allLevelAchievements;
    public WeaponUnlocks[] allWeaponUnlocks;
    public PowerupUnlocks[] allPowerupUnlocks;
    public ArmorUnlocks[] allArmorUnlocks;
    public EndlessAchievements[] allEndlessAchievements;

    /// <summary>
    /// addFriend refuses duplicates. The list must be non-null before any friend method runs;
    /// resetSettings replaces it with a new empty list.
    /// </summary>
    public List<string> allFriends;
    /// <summary>
    /// updateDifficulty sets this to 8, 4 or 1 for easy, medium and hard. loadSettings and
    /// resetSettings start it at 4.
    /// </summary>
    public ObscuredInt totalHealthTanks;

    // ========================================================
    [Header("CURRENT LEVEL DATA")]
    public int multiplayerWinsPlayerOne;
    public int multiplayerWinsPlayerTwo;

    /// <summary>
    /// Level 0 is the tutorial scene, and levels 1 to 30 are grouped six to a map.
    /// getCurrentLevelName turns the number into the scene name.
    /// </summary>
    public int currentLevelNumber;
    /// <summary>
    /// Maps are counted from 1 here. getCurrentLevelNumber uses it to work out a level number, the
    /// endless leaderboard names embed it, and the Steam star counter is indexed by it.
    /// </summary>
    public int currentMapNumber;

    public gameMode currentGameMode;
    public players currentPlayers;
    public upgradeables currentLevelUnlock;
    public harrySuits currentHarrySuit;
    public levelDifficulties currentLevelDifficulty;
    public connectionType currentConnectionType;

    public int currentLevelTries = 1;
    public bool currentLevelShowIntro = true;

    /// <summary>
    /// loadLevelAsync stores the operation here with allowSceneActivation false. The scene only
    /// switches once some caller sets that flag to true, as PlayTutorial does.
    /// </summary>
    [HideInInspector] public AsyncOperation asyncLevelLoading;
    /// <summary>
    /// Same hold-before-activation rule as asyncLevelLoading, used when loadLevel is called with
    /// isSceneLoader true.
    /// </summary>
    [HideInInspector] public AsyncOperation asyncLevelLoaderScene;
    [HideInInspector] public AsyncOperation tutorialLoading;
    [HideInInspector] public int currentDifficultyIndex;

    [HideInInspector] public bool isShowingMessageMenu;

    [HideInInspector] public float currentComboTime;
    [HideInInspector] public float startedGameTime;
    public bool isListeningToKey;

    // ====================================================================

    void Awake()
    {
        // The first manager keeps itself across scene loads. A duplicate arriving with a later
        // scene destroys itself and returns, so it never changes the save path or logs.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        string currentLanguage = LocalizationManager.CurrentLanguage;
        if (debugMode)
        {
            Debug.Log("LOCALIZATION~ Current Language: " + currentLanguage);
        }

        // Setting up file paths.
        saveFileName = Path.Combine(Application.persistentDataPath, saveFileName);
    }

    void Start()
    {
        startedGameTime = Time.timeSinceLevelLoad;
        // Loads with the slot value set in the inspector. In demo mode this returns at once and
        // the inspector values stay in place.
        loadSettings((int)currentActivatedSaveSlot);

        // Runs after loadSettings, so in demo mode maps 1 to 5 open on top of the inspector
        // defaults. allMapUnlocks needs at least six entries.
        if (demoMode)
        {
			Instance.allMapUnlocks[1].IsUnlocked = true;
			Instance.allMapUnlocks[2].IsUnlocked = true;
			Instance.allMapUnlocks[3].IsUnlocked = true;
			Instance.allMapUnlocks[4].IsUnlocked = true;
			Instance.allMapUnlocks[5].IsUnlocked = true;
        }
    }

    /// <summary>
    /// Chooses between the tutorial and the news check on the first Update. A first launch is
    /// recognised by the absence of the "PreviouslyLaunched" key, which CompletedTutorial writes.
    /// Demo mode always takes the tutorial branch.
    /// </summary>
    public void PlayTutorial()
    {
        hasCheckedForTutorial = true;

        if (demoMode)
        {
            currentGameMode = gameMode.arcade;
            currentLevelNumber = 0;
            currentLevelDifficulty = levelDifficulties.medium;

            if (TutorialLoadingScreen.Instance != null) TutorialLoadingScreen.Instance.ClosePortal();
            // StartCoroutine runs loadLevelAsync up to its first yield before returning, so
            // asyncLevelLoading is already assigned when the next line reads it. Setting
            // allowSceneActivation to true lets level_00 replace the current scene as soon as it
            // finishes loading.
            loadLevel("level_00", true);
            asyncLevelLoading.allowSceneActivation = true;
        }
        else if (!ObscuredPrefs.HasKey("PreviouslyLaunched"))
        {
            currentGameMode = gameMode.arcade;
            currentLevelNumber = 0;
            currentLevelDifficulty = levelDifficulties.medium;

            if (TutorialLoadingScreen.Instance != null) TutorialLoadingScreen.Instance.ClosePortal();
            loadLevel("level_00", true);
            asyncLevelLoading.allowSceneActivation = true;
        }
        else
        {
            NewsInitializer.Instance.checkNoodleNews();
        }
    }

    public void CompletedTutorial()
    {
        // Once this key exists, later launches skip the tutorial. In demo mode turnOffGame deletes
        // it again, so each demo session starts with the tutorial.
        ObscuredPrefs.SetBool("PreviouslyLaunched", true);
        ObscuredPrefs.Save();
    }

    public void ReceivedMemoryWarning(string message)
    {
        Debug.Log("GAMEMANAGER~ Recieved Memory Warning: " + message);
        // Frees assets that are no longer referenced, to reduce memory use after the warning.
        Resources.UnloadUnusedAssets();
    }

    public void OnApplicationQuit()
    {
        turnOffGame();
    }

    /// <summary>
    /// Only demo mode reacts here: losing focus triggers the same wipe as quitting.
    /// </summary>
    public void OnApplicationFocus(bool hasFocus)
    {
        if (demoMode)
        {
            if (!hasFocus)
            {
                turnOffGame();
            }
        }
    }

    /// <summary>
    /// In demo mode, resetSettings first restores the in-memory defaults, then both preference
    /// stores are cleared. Otherwise the data is written to the file and then mirrored into
    /// ObscuredPrefs. loadSettings prefers the file, so the prefs copy is read only when the file
    /// is missing.
    /// </summary>
    private void turnOffGame()
    {
        if (demoMode)
        {
            resetSettings();
            PlayerPrefs.DeleteAll();
            ObscuredPrefs.DeleteAll();
        }
        else
        {
            if (debugMode)
            {
                Debug.Log("LOAD/SAVE~ Saving Data on Application Quit");
            }
            saveSettings(1);
            SaveUsingPreferences();
        }
    }

    #region Tutorial Stuff
    /// <summary>
    /// Coroutine that waits one frame, then loads level_00 with activation held back. Unity stops
    /// reporting load progress at 0.9 while activation is disabled, so the loop ends when the scene
    /// is ready to activate, and the scene switches after that.
    /// </summary>
    public IEnumerator InitializeTutorialScene()
    {
        yield return null;

        AsyncOperation load = Application.LoadLevelAsync("level_00");
        load.allowSceneActivation = false;
        do
        {
            yield return null;
        } while (load.progress < 0.9f);

        load.allowSceneActivation = true;
        yield return null;
    }
    #endregion
    // ====================================================================
    // LOAD & SAVE
    // ====================================================================
    void Update()
    {
        // Update first runs after Start has loaded settings, so PlayTutorial sees the loaded
        // state.
        if (!hasCheckedForTutorial)
        {
            PlayTutorial();
        }

        // Holding Left Command and pressing Tab leaves fullscreen; it never enters fullscreen.
        if (Input.GetKey(KeyCode.LeftCommand) && Input.GetKeyDown(KeyCode.Tab))
        {
            if (Screen.fullScreen)
            {
                Screen.fullScreen = false;
            }
        }
    }

    // INITIALIZE EVERYTHING
    public void loadSettings(int slot)
    {
        if (demoMode)
        {
            return;
        }

        currentActivatedSaveSlot = slot;

        // Reset variables first
        hasBeenPlayedBefore = false;
        hasPlayedTutorial = false;
        soundSFXMultiplier = 1;
        musicMultiplier = 1;
        totalCoinsCollected = 0;
        totalHealthTanks = 4;
        currentUserName = string.Empty;

        // Actual game data load
        if (!demoMode)
        {
            if (ES2.Exists(saveFileName))
            {
                // Load saves from stored file.
                loadSettingsFromFile(saveFileName);
            }
            else
            {
                loadSettingsFromPlayerPrefs();
            }
        }

        getTotalStarsEarned();
        // totalAudioVolume is not among the fields reset above. Both loaders assign it, and the
        // prefs loader falls back to 1 when the key is absent.
        AudioListener.volume = totalAudioVolume;
    }

    // Loads settings from a file.
    private void loadSettingsFromFile(string savePath)
    {
        if (demoMode)
        {
            return;
        }

        if (debugMode)
        {
            Debug.Log("LOAD/SAVE~ Loading from File: " + savePath);
        }

        using (ES2Reader reader = ES2Reader.Create(savePath))
        {
            totalAudioVolume = reader.Read<float>("totalAudioVolume");
            hasBeenPlayedBefore = reader.Read<bool>("hasBeenPlayedBefore");
            hasPlayedTutorial = reader.Read<bool>("hasPlayedTutorial");
            currentUserName = reader.Read<string>("currentUserName");

            soundSFXMultiplier = reader.Read<float>("soundSFXMultiplier");
            musicMultiplier = reader.Read<float>("musicMultiplier");
            totalCoinsCollected = reader.Read<int>("totalCoinsCollected");
            totalHealthTanks = reader.Read<int>("totalHealthTanks");

            // Each control's three bindings are read as names and parsed back into KeyCode values.
            for (int i = 0; i < customCtrls.Length; i++)
            {
                customCtrls[i].key = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_" + i.ToString("00")));
                customCtrls[i].KeyPlayerOne = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_one_" + i.ToString("00")));
                customCtrls[i].keyPlayerTwo = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_two_" + i.ToString("00")));
            }

            for (int i = 0; i < allLevelAchievements.Length; i++)
            {
                // The achievement, endless and map objects read their own tags from the reader,
                // with the array index as their key.
                allLevelAchievements[i].loadAchievements(i, reader);
            }

            for (int i = 0; i < allEndlessAchievements.Length; i++)
            {
                allEndlessAchievements[i].loadDataFromFile(i, reader);
            }

            for (int i = 0; i < allMapUnlocks.Length; i++)
            {
                allMapUnlocks[i].loadUnlocks(i, reader);
            }

            for (int i = 0; i < allWeaponUnlocks.Length; i++)
            {
                allWeaponUnlocks[i].currentLevel = reader.Read<int>("currentLevelWeapon_" + i.ToString("00"));
                // Runs after each item's level is read, once per item, so SettingsManager.Instance
                // must already exist.
                SettingsManager.Instance.updateUpgradeTotals(allWeaponUnlocks[i].upgradeType);
            }

            for (int i = 0; i < allPowerupUnlocks.Length; i++)
            {
                allPowerupUnlocks[i].currentLevel = reader.Read<int>("currentLevelPowerup_" + i.ToString("00"));
                SettingsManager.Instance.updateUpgradeTotals(allPowerupUnlocks[i].upgradeType);
            }

            for (int i = 0; i < allArmorUnlocks.Length; i++)
            {
                allArmorUnlocks[i].isUnlocked = reader.Read<bool>("isUnlockedArmor_" + i.ToString("00"));
                allArmorUnlocks[i].isSelected = reader.Read<bool>("isSelectedArmor_" + i.ToString("00"));

                // Armor index i maps to suit i+1, because suit 0 is none. For example, selected
                // armor 1 gives suit_02_shield. If several armors are selected, the highest index
                // wins.
                if (allArmorUnlocks[i].isSelected)
                {
                    Instance.currentHarrySuit = (harrySuits)(i + 1);
                }
            }

            // Level Settings
            string diff = reader.Read<string>("currentLevelDifficulty");
            currentLevelDifficulty = (levelDifficulties)System.Enum.Parse(typeof(levelDifficulties), diff);

            string connType = reader.Read<string>("currentConnectionType");
            currentConnectionType = (connectionType)System.Enum.Parse(typeof(connectionType), connType);
        }
    }

    // Loads settings from PlayerPrefs.
    private void loadSettingsFromPlayerPrefs()
    {
        if (demoMode)
        {
            return;
        }

        if (debugMode)
        {
            Debug.Log("LOAD/SAVE~ Loading from Preferences...");
        }

        string slotFile = "_1";

        if (ObscuredPrefs.HasKey("totalAudioVolume"))
        {
            totalAudioVolume = ObscuredPrefs.GetFloat("totalAudioVolume");
        }
        else
        {
            // With no stored volume the game starts at full volume.
            totalAudioVolume = 1;
        }

        if (ObscuredPrefs.HasKey("hasBeenPlayedBefore"))
        {
            hasBeenPlayedBefore = ObscuredPrefs.GetBool("hasBeenPlayedBefore");
        }

        if (ObscuredPrefs.HasKey("hasPlayedTutorial"))
        {
            hasPlayedTutorial = ObscuredPrefs.GetBool("hasPlayedTutorial");
        }

        if (ObscuredPrefs.HasKey("currentUserName" + slotFile))
        {
            currentUserName = ObscuredPrefs.GetString("currentUserName" + slotFile);
        }

        if (ObscuredPrefs.HasKey("soundSFXMultiplier" + slotFile))
        {
            soundSFXMultiplier = ObscuredPrefs.GetFloat("soundSFXMultiplier" + slotFile);
        }

        if (ObscuredPrefs.HasKey("musicMultiplier" + slotFile))
        {
            musicMultiplier = ObscuredPrefs.GetFloat("musicMultiplier" + slotFile);
        }

        if (ObscuredPrefs.HasKey("totalCoinsCollected" + slotFile))
        {
            totalCoinsCollected = ObscuredPrefs.GetInt("totalCoinsCollected" + slotFile);
        }

        if (ObscuredPrefs.HasKey("totalHealthTanks" + slotFile))
        {
            totalHealthTanks = ObscuredPrefs.GetInt("totalHealthTanks" + slotFile);
        }

        for (int i = 0; i < customCtrls.Length; i++)
        {
            if (ObscuredPrefs.HasKey("customCtrls_" + i.ToString("00") + slotFile))
            {
                customCtrls[i].key = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_" + i.ToString("00") + slotFile));
            }

            if (ObscuredPrefs.HasKey("customCtrls_one_" + i.ToString("00") + slotFile))
            {
                customCtrls[i].KeyPlayerOne = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_one_" + i.ToString("00") + slotFile));
            }

            if (ObscuredPrefs.HasKey("customCtrls_two_" + i.ToString("00") + slotFile))
            {
                customCtrls[i].keyPlayerTwo = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_two_" + i.ToString("00") + slotFile));
            }
        }

        for (int i = 0; i < allLevelAchievements.Length; i++)
        {
            // Passing no reader, or a null reader for the map unlocks, makes these objects read
            // from preferences by index instead of from a file.
            allLevelAchievements[i].loadAchievements(i);
        }

        for (int i = 0; i < allEndlessAchievements.Length; i++)
        {
            allEndlessAchievements[i].loadDataFromPrefs(i);
        }

        for (int i = 0; i < allMapUnlocks.Length; i++)
        {
            allMapUnlocks[i].loadUnlocks(i, null);
        }

        for (int i = 0; i < allWeaponUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("currentLevelWeapon_" + i.ToString("00") + slotFile))
            {
                allWeaponUnlocks[i].currentLevel = ObscuredPrefs.GetInt("currentLevelWeapon_" + i.ToString("00") + slotFile);
            }

            // Runs whether or not the key existed, so the totals reflect the inspector level when
            // nothing is stored.
            SettingsManager.Instance.updateUpgradeTotals(allWeaponUnlocks[i].upgradeType);
        }

        for (int i = 0; i < allPowerupUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("currentLevelPowerup_" + i.ToString("00") + slotFile))
            {
                allPowerupUnlocks[i].currentLevel = ObscuredPrefs.GetInt("currentLevelPowerup_" + i.ToString("00") + slotFile);
            }

            SettingsManager.Instance.updateUpgradeTotals(allPowerupUnlocks[i].upgradeType);
        }

        for (int i = 0; i < allArmorUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("isUnlockedArmor_" + i.ToString("00") + slotFile))
            {
                allArmorUnlocks[i].isUnlocked = ObscuredPrefs.GetBool("isUnlockedArmor_" + i.ToString("00") + slotFile);
            }

            if (ObscuredPrefs.HasKey("isSelectedArmor_" + i.ToString("00") + slotFile))
            {
                allArmorUnlocks[i].isSelected = ObscuredPrefs.GetBool("isSelectedArmor_" + i.ToString("00") + slotFile);
            }

            // Checked even when the selection key is missing, using the inspector value. The suit
            // mapping is the same i+1 rule as the file loader.
            if (allArmorUnlocks[i].isSelected)
            {
                Instance.currentHarrySuit = (harrySuits)(i + 1);
            }
        }

        // Level Settings
        if (ObscuredPrefs.HasKey("currentLevelDifficulty" + slotFile))
        {
            string diff = ObscuredPrefs.GetString("currentLevelDifficulty" + slotFile);
            currentLevelDifficulty = (levelDifficulties)System.Enum.Parse(typeof(levelDifficulties), diff);
        }

        if (ObscuredPrefs.HasKey("currentConnectionType" + slotFile))
        {
            string connType = ObscuredPrefs.GetString("currentConnectionType" + slotFile);
            currentConnectionType = (connectionType)System.Enum.Parse(typeof(connectionType), connType);
        }
    }

    // Saving Data
    public void saveSettings(int slot)
    {
        if (demoMode)
        {
            return;
        }

        SaveUsingFile();
    }

    // Save to File.
    private void SaveUsingFile()
    {
        if (debugMode)
        {
            Debug.Log("LOAD/SAVE~ Saving data in: " + saveFileName);
        }

        using (ES2Writer writer = ES2Writer.Create(saveFileName))
        {
            // Stores the listener's current volume rather than totalAudioVolume, so a volume
            // changed directly on the AudioListener is what gets saved.
            writer.Write<float>(AudioListener.volume, "totalAudioVolume");
            writer.Write<bool>(hasBeenPlayedBefore, "hasBeenPlayedBefore");
            writer.Write<bool>(hasPlayedTutorial, "hasPlayedTutorial");

            if (currentUserName != null) // Solving write bug
            {
                writer.Write<string>(currentUserName, "currentUserName");
            }

            writer.Write<float>(soundSFXMultiplier, "soundSFXMultiplier");
            writer.Write<float>(musicMultiplier, "musicMultiplier");
            writer.Write<int>(totalCoinsCollected, "totalCoinsCollected");
            writer.Write<int>(totalHealthTanks, "totalHealthTanks");

            for (int i = 0; i < customCtrls.Length; i++)
            {
                // Key codes are stored as names, e.g. "Space", which loadSettingsFromFile parses
                // back into KeyCode values.
                writer.Write<string>(customCtrls[i].key.ToString(), "customCtrls_" + i.ToString("00"));
                writer.Write<string>(customCtrls[i].KeyPlayerOne.ToString(), "customCtrls_one_" + i.ToString("00"));
                writer.Write<string>(customCtrls[i].keyPlayerTwo.ToString(), "customCtrls_two_" + i.ToString("00"));
            }

            for (int i = 0; i < allEndlessAchievements.Length; i++)
            {
                // These objects write their own tags into the same writer, keyed by array index.
                allEndlessAchievements[i].saveData(i, writer);
            }

            for (int i = 0; i < allLevelAchievements.Length; i++)
            {
                allLevelAchievements[i].saveAchievements(i, writer);
            }

            for (int i = 0; i < allMapUnlocks.Length; i++)
            {
                allMapUnlocks[i].saveUnlocks(i, writer);
            }

            for (int i = 0; i < allWeaponUnlocks.Length; i++)
            {
                writer.Write<int>(allWeaponUnlocks[i].currentLevel, "currentLevelWeapon_" + i.ToString("00"));
            }

            for (int i = 0; i < allPowerupUnlocks.Length; i++)
            {
                writer.Write<int>(allPowerupUnlocks[i].currentLevel, "currentLevelPowerup_" + i.ToString("00"));
            }

            for (int i = 0; i < allArmorUnlocks.Length; i++)
            {
                writer.Write<bool>(allArmorUnlocks[i].isUnlocked, "isUnlockedArmor_" + i.ToString("00"));
                writer.Write<bool>(allArmorUnlocks[i].isSelected, "isSelectedArmor_" + i.ToString("00"));
            }

            // Level Settings
            writer.Write<string>(currentLevelDifficulty.ToString(), "currentLevelDifficulty");
            writer.Write<string>(currentConnectionType.ToString(), "currentConnectionType");

            writer.Save();
        }
    }

    // Save to Prefs.
    private void SaveUsingPreferences()
    {
        if (debugMode)
        {
            Debug.Log("LOAD/SAVE~ Saving using Preferences...");
        }

        string slotFile = "_1";

        ObscuredPrefs.SetFloat("totalAudioVolume", AudioListener.volume);
        ObscuredPrefs.SetBool("hasBeenPlayedBefore", hasBeenPlayedBefore);
        ObscuredPrefs.SetBool("hasPlayedTutorial", hasPlayedTutorial);
        ObscuredPrefs.SetInt("currentActivatedSaveSlot", 1);

        ObscuredPrefs.SetString("currentUserName" + slotFile, currentUserName);
        ObscuredPrefs.SetFloat("soundSFXMultiplier" + slotFile, soundSFXMultiplier);
        ObscuredPrefs.SetFloat("musicMultiplier" + slotFile, musicMultiplier);
        ObscuredPrefs.SetInt("totalCoinsCollected" + slotFile, totalCoinsCollected);
        ObscuredPrefs.SetInt("totalHealthTanks" + slotFile, totalHealthTanks);

        for (int i = 0; i < customCtrls.Length; i++)
        {
            ObscuredPrefs.SetString("customCtrls_" + i.ToString("00") + slotFile, customCtrls[i].key.ToString());
            ObscuredPrefs.SetString("customCtrls_one_" + i.ToString("00") + slotFile, customCtrls[i].KeyPlayerOne.ToString());
            ObscuredPrefs.SetString("customCtrls_two_" + i.ToString("00") + slotFile, customCtrls[i].keyPlayerTwo.ToString());
        }

        for (int i = 0; i < allEndlessAchievements.Length; i++)
        {
            // A null writer makes these objects save into preferences rather than a file.
            allEndlessAchievements[i].saveData(i, null);
        }

        for (int i = 0; i < allLevelAchievements.Length; i++)
        {
            allLevelAchievements[i].saveAchievements(i, null);
        }

        for (int i = 0; i < allMapUnlocks.Length; i++)
        {
            allMapUnlocks[i].saveUnlocks(i, null);
        }

        for (int i = 0; i < allWeaponUnlocks.Length; i++)
        {
            ObscuredPrefs.SetInt("currentLevelWeapon_" + i.ToString("00") + slotFile, allWeaponUnlocks[i].currentLevel);
        }

        for (int i = 0; i < allPowerupUnlocks.Length; i++)
        {
            ObscuredPrefs.SetInt("currentLevelPowerup_" + i.ToString("00") + slotFile, allPowerupUnlocks[i].currentLevel);
        }

        for (int i = 0; i < allArmorUnlocks.Length; i++)
        {
            ObscuredPrefs.SetBool("isUnlockedArmor_" + i.ToString("00") + slotFile, allArmorUnlocks[i].isUnlocked);
            ObscuredPrefs.SetBool("isSelectedArmor_" + i.ToString("00") + slotFile, allArmorUnlocks[i].isSelected);
        }

        // Level Settings
        ObscuredPrefs.SetString("currentLevelDifficulty" + slotFile, currentLevelDifficulty.ToString());
        ObscuredPrefs.SetString("currentConnectionType" + slotFile, currentConnectionType.ToString());

        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Clear everything
    /// </summary>
    public void clearAllSavedData()
    {
        ObscuredPrefs.DeleteAll();
        ES2.Delete(saveFileName);
    }

    public void deleteSlotData(int slot)
    {
        // For slot 2 the key becomes "currentUserName_2". Only the name is deleted; the other slot
        // keys remain.
        string slotFile = "_" + slot;

        ObscuredPrefs.DeleteKey("currentUserName" + slotFile);
    }

    // ====================================================================
    // FRIENDS ADDITIONS
    // ====================================================================
    public void addFriend(string friendName)
    {
        // Keeps the list free of duplicates. friendExists compares names with ordinary,
        // case-sensitive string equality.
        if (!friendExists(friendName))
        {
            allFriends.Add(friendName);
        }
    }

    /// <summary>
    /// Linear scan of allFriends; returns true at the first exact match.
    /// </summary>
    public bool friendExists(string friendName)
    {
        foreach (string x in allFriends)
        {
            if (x == friendName)
            {
                return true;
            }
        }

        return false;
    }

    public void removeFriend(string friendName)
    {
        // Removes the first matching entry; an absent name leaves the list unchanged.
        allFriends.Remove(friendName);
    }

    // ====================================================================
    // SETTINGS TO RESET
    // ====================================================================
    public void resetCustomKeys()
    {
        // Index 4 is not written, so it keeps whatever binding it already had.
        customCtrls[0].key = KeyCode.A;
        customCtrls[1].key = KeyCode.D;
        customCtrls[2].key = KeyCode.RightShift;
        customCtrls[3].key = KeyCode.Space;
        customCtrls[5].key = KeyCode.Slash;

        customCtrls[0].KeyPlayerOne = KeyCode.A;
        customCtrls[1].KeyPlayerOne = KeyCode.D;
        customCtrls[2].KeyPlayerOne = KeyCode.LeftShift;
        customCtrls[3].KeyPlayerOne = KeyCode.W;
        customCtrls[5].KeyPlayerOne = KeyCode.RightControl;

        customCtrls[0].keyPlayerTwo = KeyCode.LeftArrow;
        customCtrls[1].keyPlayerTwo = KeyCode.RightArrow;
        customCtrls[2].keyPlayerTwo = KeyCode.LeftControl;
        customCtrls[3].keyPlayerTwo = KeyCode.UpArrow;
        customCtrls[5].keyPlayerTwo = KeyCode.Keypad0;
    }

    /// <summary>
    /// Restores a new-profile state in memory; nothing is written to storage. It needs at least one
    /// map, weapon and powerup, and at least two level achievements.
    /// </summary>
    public void resetSettings()
    {
        currentLevelDifficulty = levelDifficulties.medium;

        soundSFXMultiplier = 1;
        musicMultiplier = 1;
        totalCoinsCollected = initialCoinsAvaiable;
        totalStarsCollected = 0;

        resetCustomKeys();

        int mapOrder = 0;

        // Every map is locked first, then map 0 is opened for medium and selected for all three
        // difficulties.
        foreach (MapUnlocks x in allMapUnlocks)
        {
            x.IsUnlocked = false;
            x.isUnlockedMedium = false;
            mapOrder += 1;
        }

        allMapUnlocks[0].isUnlockedMedium = true;

        allMapUnlocks[0].isSelectedEasy = true;
        allMapUnlocks[0].isSelectedMedium = true;
        allMapUnlocks[0].isSelectedHard = true;

        foreach (LevelAchievements x in allLevelAchievements)
        {
            x.resetAchievements();
        }

        // Level 1 is opened, and level 0, the tutorial, is given a full 3 stars on each
        // difficulty. The star totals subtract these 3 so the tutorial does not count toward
        // progress.
        allLevelAchievements[1].Unlocked = true;
        allLevelAchievements[0].starsAchievedEasy = 3;
        allLevelAchievements[0].starsAchievedMedium = 3;
        allLevelAchievements[0].starsAchievedHard = 3;

        foreach (WeaponUnlocks x in allWeaponUnlocks)
        {
            x.currentLevel = 0;
        }

        // After the reset only the first weapon and the first powerup are owned, at level 1.
        allWeaponUnlocks[0].currentLevel = 1;

        foreach (PowerupUnlocks x in allPowerupUnlocks)
        {
            x.currentLevel = 0;
        }

        allPowerupUnlocks[0].currentLevel = 1;

        foreach (ArmorUnlocks x in allArmorUnlocks)
        {
            x.isSelected = false;
            x.isUnlocked = false;
        }

        allFriends = new List<string>();
        totalHealthTanks = 4;
        currentHarrySuit = harrySuits.none;

        hasPlayedTutorial = false;
        hasBeenPlayedBefore = false;

    }

    // ====================================================================
    // LEVEL FUNCTIONS
    // ====================================================================
    // gets Progress Percentage
    public float getProgressData()
    {
        int totalStarsAvaiable = getTotalStarsAvaiable();
        float totalStarsEarned = getTotalStarsEarned();

        return totalStarsEarned / totalStarsAvaiable;
    }

    // Gets Total Stars Avaiable
    public int getTotalStarsAvaiable()
    {
        int numOfStars = 0;

        for (int i = 0; i < allLevelAchievements.Length; i++)
        {
            numOfStars += 3;
        }

        return Mathf.Clamp(numOfStars - 3, 0, 10000);
    }

    // Gets Total Stars Earned
    public int getTotalStarsEarned()
    {
        int numOfStarsEarned = 0;
        int mapNum = 0;

        foreach (LevelAchievements x in allLevelAchievements)
        {
            numOfStarsEarned += x.StarsAchieved;
            mapNum += 1;
        }

        return Mathf.Clamp(numOfStarsEarned - 3, 0, 10000);
    }

    // Gets Highscore based on level number
    public int getCurrentLevelHighscore(int levelNumber)
    {
        // These getters index allLevelAchievements directly, so a level number outside the array
        // throws.
        return allLevelAchievements[levelNumber].Highscore;
    }

    // Gets Stars based on level number
    public int getCurrentLevelStarsAchieved(int levelNumber)
    {
        return allLevelAchievements[levelNumber].StarsAchieved;
    }

    // Gets Total Combos based on level number
    public int getCurrentLevelCombosAchieved(int levelNumber)
    {
        return allLevelAchievements[levelNumber].CombosAchieved;
    }

    // Gets the unlock earned in the current level
    public upgradeables getCurrentLevelUnlock()
    {
        upgradeables toReturn = upgradeables.none;

        for (int i = 0; i < allWeaponSettings.Length; i++)
        {
            if ((int)allWeaponSettings[i].unlocksAtLevel == currentLevelNumber && (int)allWeaponUnlocks[i].currentLevel == 0)
            {
                toReturn = allWeaponUnlocks[i].upgradeType;
            }
        }

        for (int i = 0; i < allPowerupSettings.Length; i++)
        {
            if ((int)allPowerupSettings[i].unlocksAtLevel == currentLevelNumber && (int)allPowerupUnlocks[i].currentLevel == 0)
            {
                toReturn = allPowerupUnlocks[i].upgradeType;
            }
        }

        // A boss fight is reported when the next level needs stars to open and is still locked. It
        // takes precedence over any weapon or powerup found above because it is checked last. The
        // index is kept at 30 or below before allLevelSettings and allLevelAchievements are read.
        if (currentLevelNumber + 1 <= 30 && (int)allLevelSettings[currentLevelNumber + 1].unlockLevelAt > 0 && !allLevelAchievements[currentLevelNumber + 1].Unlocked)
            toReturn = upgradeables.bossFight;

        Instance.currentLevelUnlock = toReturn;
        return toReturn;
    }

    /// <summary>
    /// Grants the items that getCurrentLevelUnlock would report for this level by raising them from
    /// 0 to 1. Items already owned keep their level.
    /// </summary>
    public void setCurrentLevelUnlock()
    {
        for (int i = 0; i < allWeaponSettings.Length; i++)
        {
            if ((int)allWeaponSettings[i].unlocksAtLevel == currentLevelNumber && (int)allWeaponUnlocks[i].currentLevel == 0)
            {
                allWeaponUnlocks[i].currentLevel = 1;
            }
        }

        for (int i = 0; i < allPowerupSettings.Length; i++)
        {
            if ((int)allPowerupSettings[i].unlocksAtLevel == currentLevelNumber && (int)allPowerupUnlocks[i].currentLevel == 0)
            {
                allPowerupUnlocks[i].currentLevel = 1;
            }
        }
    }

    /// <summary>
    /// Records a finished run of the current level and saves. The next level's lock is judged on
    /// the star total from before this run's stars are added. For example, if the next level needs
    /// 20 stars, the player had 19 and this run earns a first star, the next level stays locked on
    /// this call. A next level that needs 0 stars always opens.
    /// </summary>
    public void setLevelAchievements(int lvlScore)
    {
        int totalStars = getTotalStarsEarned();

        if (currentLevelNumber + 1 <= 30)
        {
            int lvlUnlockStars = (int)getUnlockLevelAtStar(currentLevelNumber + 1);

            if (totalStars >= lvlUnlockStars)
            {
                allLevelAchievements[currentLevelNumber + 1].Unlocked = true;
            }
        }

        // Set Highscore
        if (lvlScore > allLevelAchievements[currentLevelNumber].Highscore)
        {
            allLevelAchievements[currentLevelNumber].Highscore = lvlScore;
        }

        // Set Stars 
        if ((lvlScore < (int)getStarScoreTargets(currentLevelNumber)[0]) && allLevelAchievements[currentLevelNumber].StarsAchieved <= 0)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 0;
        }

        // Stars only ever rise: each threshold raises the count only if it is lower. With targets
        // 1000, 2000 and 3000 and a score of 2500 on a level that had 1 star, the second check
        // sets 2 and the third does nothing. The target array needs at least three entries.
        if ((lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[0])
            && allLevelAchievements[currentLevelNumber].StarsAchieved < 1)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 1;
        }

        if ((lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[1])
            && allLevelAchievements[currentLevelNumber].StarsAchieved < 2)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 2;
        }

        if ((lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[2])
            && allLevelAchievements[currentLevelNumber].StarsAchieved < 3)
        {
            // The first time a level reaches 3 stars, the Steam star counter for the current map
            // is increased and achievements are evaluated. Later runs already at 3 skip this.
            allLevelAchievements[currentLevelNumber].StarsAchieved = 3;
            SteamStats.Instance.floor_stars[currentMapNumber]++;
            SteamStats.Instance.evaluateAchievements(false, false);
        }

        // Set combo achievements if the combo is max
        int currentHighestCombo = LevelManager.Instance.harryCtrlScript.currentHighestCombo;

        // Unlike stars, this flag follows only the latest run: reaching the combo target sets it
        // to 1, and falling short sets it back to 0.
        if (currentHighestCombo >= (int)getComboTarget(currentLevelNumber))
        {
            allLevelAchievements[currentLevelNumber].CombosAchieved = 1;
        }

        if (currentHighestCombo < (int)getComboTarget(currentLevelNumber))
        {
            allLevelAchievements[currentLevelNumber].CombosAchieved = 0;
        }

        //set highest combo
        if (LevelManager.Instance.harryCtrlScript.currentHighestCombo > allLevelAchievements[currentLevelNumber].HighestCombo)
        {
            allLevelAchievements[currentLevelNumber].HighestCombo = LevelManager.Instance.harryCtrlScript.currentHighestCombo;
        }

        // get best time
        if (LevelManager.Instance.currentLevelTimeLeft > allLevelAchievements[currentLevelNumber].BestTime)
        {
            allLevelAchievements[currentLevelNumber].BestTime = LevelManager.Instance.currentLevelTimeLeft;
        }

        getTotalStarsEarned();
        // Saves to the file only; the prefs copy is written when the game quits.
        saveSettings((int)currentActivatedSaveSlot);
    }

    /// <summary>
    /// Opens the map that contains the next level, in blocks of six levels per map. For example,
    /// finishing level 6 gives next level 7, which opens map 2. After level 30, next level 31
    /// matches no block and nothing changes.
    /// </summary>
    public void setNextLevelData()
    {
        int nextLevel = currentLevelNumber + 1;

        if (nextLevel >= 1 && nextLevel <= 6)
        {
            Instance.allMapUnlocks[1].IsUnlocked = true;
        }

        if (nextLevel >= 7 && nextLevel <= 12)
        {
            Instance.allMapUnlocks[2].IsUnlocked = true;
        }

        if (nextLevel >= 13 && nextLevel <= 18)
        {
            Instance.allMapUnlocks[3].IsUnlocked = true;
        }

        if (nextLevel >= 19 && nextLevel <= 24)
        {
            Instance.allMapUnlocks[4].IsUnlocked = true;
        }

        if (nextLevel >= 25 && nextLevel <= 30)
        {
            Instance.allMapUnlocks[5].IsUnlocked = true;
        }
    }

    public int getCurrentLevelNumber(int inputLevelNumber)
    {
        // Maps hold six levels and are counted from 1. For map 2 and input 3 this gives (2-1)*6 +
        // 1 + 3 = 10.
        int toReturn = (currentMapNumber - 1) * 6 + 1 + inputLevelNumber;

        print(" Current resolved levelnumber is " + toReturn);
        return toReturn;
    }

    public string getCurrentLevelName()
    {
        // Pads to two digits, so level 0 gives "level_00", the tutorial scene name loaded
        // elsewhere in this class.
        return "level_" + currentLevelNumber.ToString("00");
    }

    public string getCurrentLevelAndroidLeaderboardID()
    {
        string toReturn = string.Empty;

        // Only levels 1 to 30 have an entry; level 0 and any other number return an empty string.
        switch (getCurrentLevelName())
        {
            case "level_01": toReturn = "LEADERBOARD_ID_LEVEL_01"; break;
            case "level_02": toReturn = "LEADERBOARD_ID_LEVEL_02"; break;
            case "level_03": toReturn = "LEADERBOARD_ID_LEVEL_03"; break;
            case "level_04": toReturn = "LEADERBOARD_ID_LEVEL_04"; break;
            case "level_05": toReturn = "LEADERBOARD_ID_LEVEL_05"; break;
            case "level_06": toReturn = "LEADERBOARD_ID_LEVEL_06"; break;
            case "level_07": toReturn = "LEADERBOARD_ID_LEVEL_07"; break;
            case "level_08": toReturn = "LEADERBOARD_ID_LEVEL_08"; break;
            case "level_09": toReturn = "LEADERBOARD_ID_LEVEL_09"; break;
            case "level_10": toReturn = "LEADERBOARD_ID_LEVEL_10"; break;
            case "level_11": toReturn = "LEADERBOARD_ID_LEVEL_11"; break;
            case "level_12": toReturn = "LEADERBOARD_ID_LEVEL_12"; break;
            case "level_13": toReturn = "LEADERBOARD_ID_LEVEL_13"; break;
            case "level_14": toReturn = "LEADERBOARD_ID_LEVEL_14"; break;
            case "level_15": toReturn = "LEADERBOARD_ID_LEVEL_15"; break;
            case "level_16": toReturn = "LEADERBOARD_ID_LEVEL_16"; break;
            case "level_17": toReturn = "LEADERBOARD_ID_LEVEL_17"; break;
            case "level_18": toReturn = "LEADERBOARD_ID_LEVEL_18"; break;
            case "level_19": toReturn = "LEADERBOARD_ID_LEVEL_19"; break;
            case "level_20": toReturn = "LEADERBOARD_ID_LEVEL_20"; break;
            case "level_21": toReturn = "LEADERBOARD_ID_LEVEL_21"; break;
            case "level_22": toReturn = "LEADERBOARD_ID_LEVEL_22"; break;
            case "level_23": toReturn = "LEADERBOARD_ID_LEVEL_23"; break;
            case "level_24": toReturn = "LEADERBOARD_ID_LEVEL_24"; break;
            case "level_25": toReturn = "LEADERBOARD_ID_LEVEL_25"; break;
            case "level_26": toReturn = "LEADERBOARD_ID_LEVEL_26"; break;
            case "level_27": toReturn = "LEADERBOARD_ID_LEVEL_27"; break;
            case "level_28": toReturn = "LEADERBOARD_ID_LEVEL_28"; break;
            case "level_29": toReturn = "LEADERBOARD_ID_LEVEL_29"; break;
            case "level_30": toReturn = "LEADERBOARD_ID_LEVEL_30"; break;
        }

        return toReturn;

    }

    public bool isSinglePlayer()
    {
        if (currentPlayers == players.singlePlayer)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Gets Map Name
    public string getMapName(int mapNumber)
    {
        return allMapSettings[mapNumber].mapName;
    }

    /// <summary>
    /// Builds the endless leaderboard name from the player count, the difficulty and the two-digit
    /// map number. For example, two players on map 3 in hard give "map_03_hard_multi".
    /// </summary>
    public string getEndlessLeaderboardMapName()
    {
        string toReturn = string.Empty;

        if (Instance.currentPlayers == players.singlePlayer)
        {
            // Easy shares the regular board with medium. Any other
            // difficulty leaves the name empty.
            if (currentLevelDifficulty == levelDifficulties.medium || currentLevelDifficulty == levelDifficulties.easy)
            {
                toReturn = "map_" + Instance.currentMapNumber.ToString("00") + "_regular_single";
            }

            if (currentLevelDifficulty == levelDifficulties.hard)
            {
                toReturn = "map_" + Instance.currentMapNumber.ToString("00") + "_hard_single";
            }
        }

        if (Instance.currentPlayers == players.twoPlayer)
        {
            if (currentLevelDifficulty == levelDifficulties.medium || currentLevelDifficulty == levelDifficulties.easy)
            {
                toReturn = "map_" + Instance.currentMapNumber.ToString("00") + "_regular_multi";
            }

            if (currentLevelDifficulty == levelDifficulties.hard)
            {
                toReturn = "map_" + Instance.currentMapNumber.ToString("00") + "_hard_multi";
            }
        }

        return toReturn;
    }

    public string getEndlessLeaderboardAndroidID()
    {
        string toReturn = string.Empty;

        // Only single-player names for maps 1 to 5 have an entry. Two-player names, other maps and
        // an empty name all return an empty string.
        switch (getEndlessLeaderboardMapName())
        {
            case "map_01_regular_single": toReturn = "LEADERBOARD_ID_MAP_01_REGULAR_SINGLE"; break;
            case "map_02_regular_single": toReturn = "LEADERBOARD_ID_MAP_02_REGULAR_SINGLE"; break;
            case "map_03_regular_single": toReturn = "LEADERBOARD_ID_MAP_03_REGULAR_SINGLE"; break;
            case "map_04_regular_single": toReturn = "LEADERBOARD_ID_MAP_04_REGULAR_SINGLE"; break;
            case "map_05_regular_single": toReturn = "LEADERBOARD_ID_MAP_05_REGULAR_SINGLE"; break;
            case "map_01_hard_single": toReturn = "LEADERBOARD_ID_MAP_01_HARD_SINGLE"; break;
            case "map_02_hard_single": toReturn = "LEADERBOARD_ID_MAP_02_HARD_SINGLE"; break;
            case "map_03_hard_single": toReturn = "LEADERBOARD_ID_MAP_03_HARD_SINGLE"; break;
            case "map_04_hard_single": toReturn = "LEADERBOARD_ID_MAP_04_HARD_SINGLE"; break;
            case "map_05_hard_single": toReturn = "LEADERBOARD_ID_MAP_05_HARD_SINGLE"; break;
        }

        return toReturn;
    }

    // Star Score Target Amounts
    public ObscuredInt[] getStarScoreTargets(int levelNumber)
    {
        // Returns the settings' own array, not a copy. setLevelAchievements reads indices 0 to 2
        // of it as the 1-, 2- and 3-star thresholds.
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.starScores;
    }

    // Star Coin Targets
    public ObscuredInt[] getStarCoinRewards(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.starCoins;
    }

    // Get Combo Target
    public ObscuredInt getComboTarget(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.comboLimit;
    }

    // Get Combo Coin Reward
    public ObscuredInt getComboCoin(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.comboCoins;
    }

    // Get Level Completion Bonus
    public ObscuredInt getLevelCompletionBonus(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.levelBonus;
    }

    // Get Level Time
    public ObscuredInt getTimeLimit(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.levelTime;
    }

    /// <summary>
    /// The star total a player needs before this level opens. setLevelAchievements treats a value
    /// of 0 as always open, and getCurrentLevelUnlock reports a boss fight only when it is above 0.
    /// </summary>
    public ObscuredInt getUnlockLevelAtStar(int levelNumber)
    {
        LevelSettings curLvLSetting = allLevelSettings[levelNumber];
        return curLvLSetting.unlockLevelAt;
    }

    // Get Total Levels Completed
    public int getTotalLevelsCompleted()
    {
        int totalLevels = 0;

        // Starts at 1 so the tutorial's 3 reset stars do not count it as a completed level.
        for (int i = 1; i < allLevelAchievements.Length; i++)
        {
            if (getCurrentLevelStarsAchieved(i) > 0)
            {
                totalLevels += 1;
            }
        }

        return totalLevels;
    }

    public void updateTotalCoins(int amount)
    {
        // Adds the amount as given. A negative amount lowers the total, and no bounds are applied.
        totalCoinsCollected += amount;
    }

    // ====================================================================
    // ASYNC LOAD NEXT LEVEL
    // ====================================================================
    public void loadLevel(string levelName, bool loadAsync = true, bool isSceneLoader = false)
    {
        if (loadAsync)
        {
            StartCoroutine(loadLevelAsync(levelName, isSceneLoader));
        }
        else
        {
            Application.LoadLevel(levelName);
        }
    }

    IEnumerator loadLevelAsync(string inputLevelName, bool isSceneLoader = false)
    {
        // isSceneLoader only chooses which field keeps the operation, so the two kinds of load can
        // be tracked separately. The coroutine then waits on the operation, which stays paused
        // until activation is allowed.
        if (!isSceneLoader)
        {
            asyncLevelLoading = SceneManager.LoadSceneAsync(inputLevelName);
            asyncLevelLoading.allowSceneActivation = false;
            yield return asyncLevelLoading;
        }
        else
        {
            asyncLevelLoaderScene = SceneManager.LoadSceneAsync(inputLevelName);
            asyncLevelLoaderScene.allowSceneActivation = false;
            yield return asyncLevelLoaderScene;
        }
    }

    // ============================================================
    // Update Current Difficulty
    // ============================================================
    public void updateDifficulty()
    {
        // Maps the main menu's difficulty button index to a difficulty and a number of health
        // tanks. Any other index changes nothing, but the settings are still saved.
        // MainMenuBehaviour.Instance must exist when this runs.
        switch (MainMenuBehaviour.Instance.difficultyGroupButton.SelectedIndex)
        {
            case 0:
                Instance.currentLevelDifficulty = levelDifficulties.easy;
                Instance.totalHealthTanks = 8;
                break;

            case 1:
                Instance.currentLevelDifficulty = levelDifficulties.medium;
                Instance.totalHealthTanks = 4;
                break;

            case 2:
                Instance.currentLevelDifficulty = levelDifficulties.hard;
                Instance.totalHealthTanks = 1;
                break;
        }

        saveSettings((int)currentActivatedSaveSlot);
    }

    // ============================================================
    // Utility Functions
    // ============================================================
    public bool allPerksAreUnlocked()
    {
        bool toReturn = false;

        // Returns false at the first locked armor and true only if every armor is unlocked. An
        // empty array returns false.
        foreach (ArmorUnlocks x in allArmorUnlocks)
        {
            if (x.isUnlocked)
            {
                toReturn = true;
            }
            else
            {
                return false;
            }
        }

        return toReturn;
    }

    public bool allWeaponsAreUnlocked()
    {
        bool toReturn = false;

        foreach (WeaponUnlocks x in allWeaponUnlocks)
        {
            // A weapon counts as fully unlocked at level 3 or more. As with armor, an empty array
            // returns false.
            if (x.currentLevel >= 3)
            {
                toReturn = true;
            }
            else
            {
                return false;
            }
        }

        return toReturn;
    }

    public bool allPowerupsAreUnlocked()
    {
        bool toReturn = false;

        foreach (PowerupUnlocks x in allPowerupUnlocks)
        {
            // Uses the same level-3 rule as weapons, and an empty array also returns false.
            if (x.currentLevel >= 3)
            {
                toReturn = true;
            }
            else
            {
                return false;
            }
        }

        return toReturn;
    }

    // ====================================================================
    // ENUM SETTINGS
    // ====================================================================
    public enum connectionType { online, offline };
    /// <summary>
    /// The values of these enums are saved by name, so renaming a member breaks the parse of
    /// existing saves.
    /// </summary>
    public enum gameMode { arcade, endless, multiplayer };
    /// <summary>
    /// Member order matters: the loaders convert armor index i to harrySuits i+1, which relies on
    /// none being first.
    /// </summary>
    public enum harrySuits { none, suit_01_speed, suit_02_shield, suit_03_combo };
    public enum levelDifficulties { easy, medium, hard };
    public enum players { singlePlayer, twoPlayer };
    public enum punishPower { none, stunOtherPlayer };
    /// <summary>
    /// getCurrentLevelUnlock returns one of these. bossFight marks a locked next level that needs
    /// stars to open rather than an item.
    /// </summary>
    public enum upgradeables
    {
        none,
        machineGun,
        railGun,
        rocketLauncher,
        gatlingGun,
        lightningGun,
        speedPowerup,
        freezePowerup,
        rocketsPowerup,
        bossFight,
        shieldPerk,
        speedPerk,
        comboPerk
    };
}
