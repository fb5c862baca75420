using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Owner of a level scene: its data (level file, wave settings, mode), its clock, its players and
/// portals, the on-screen control switches and the combo counter. In an arcade level it also ends
/// the level: when the last wave has spawned and no enemy is left, or when the time is out.
/// </summary>
public class LevelManager : MonoBehaviour {

	public static LevelManager Instance { get; private set; }

	public enum levelModes { normalLevel, tutorialLevel, endlessLevel };

	[Header("LEVEL DATA")]
	public levelModes currentLevelMode;
	public int currentLevelNumber;
	public TextAsset levelXML;
	public FSM_StateManager fsmManager;

	[Header("WAVES")]
	public bool callTimedWaves = true;
	public bool callExtraWaves = true;
	public int callExtraWavesIfEnemiesBelow = 2;
	public float checkForExtraWaveEveryNth = 5f;
	public float initTimeBeforeExtraWaveCheck = 20f;

	[Header("PLAYERS AND PORTALS")]
	public HarryController harryCtrlScript;
	public HarryController harryCtrlScript_2;
	public HarryController[] allHarryCtrlScripts;
	public List<PortalSpawner> allPortalScripts = new List<PortalSpawner>();

	[Header("CONTROLS")]
	public GameObject touchControlsObj;
	public GameObject movementControlsObj;
	public GameObject fireControlsObj;
	public GameObject dashControlsObj;
	public GameObject dialogueAdvancerObj;
	public GameObject leftDownObj;
	public GameObject rightDownObj;
	public GameObject alarmLightsObj;

	[HideInInspector] public ObscuredInt powerupHealthProbability;
	[HideInInspector] public float currentLevelTime;
	[HideInInspector] public float currentLevelTimeLeft;
	[HideInInspector] public bool introIsDone;
	[HideInInspector] public bool freezeIsOn;

	[HideInInspector] public bool levelHasEnded;

	void Awake() {
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;

		// Without a list set in the scene, the players are player one and player two if the scene
		// has one.
		if(allHarryCtrlScripts == null || allHarryCtrlScripts.Length == 0) {
			if(harryCtrlScript_2 != null) {
				allHarryCtrlScripts = new HarryController[] { harryCtrlScript, harryCtrlScript_2 };
			} else {
				allHarryCtrlScripts = new HarryController[] { harryCtrlScript };
			}
		}
	}

	void Update() {
		updateComboTimers();

		if(currentLevelMode == levelModes.tutorialLevel || levelHasEnded) {
			return;
		}

		// The clock counts up in WaveManager; the time left counts down from the level's limit.
		if(currentLevelMode == levelModes.normalLevel) {
			float timeLimit = GameManager.Instance.getTimeLimit(currentLevelNumber);
			currentLevelTimeLeft = Mathf.Clamp(timeLimit - currentLevelTime, 0f, timeLimit);
		}

		// Play starts when the start countdown has finished; a scene without countdown starts at once.
		if(!introIsDone) {
			if(NotificationManager.Instance == null || NotificationManager.Instance.countDownHasFinished) {
				introIsDone = true;
				if(currentLevelMode == levelModes.normalLevel) {
					fsmManager.changeState<State_Level_isPlaying>();
				}
			}
			return;
		}

		// Endless levels end through EndlessWaves (time) and the players' deaths.
		if(currentLevelMode == levelModes.endlessLevel) {
			return;
		}

		if(currentLevelTimeLeft <= 0f) {
			UIManager.Instance.levelTimeHasFinished = true;
			callLevelEnd();
		} else if(WaveManager.Instance.lastWaveSpawned && !anyPortalIsBusy() && GameObject.FindGameObjectsWithTag("enemy").Length == 0) {
			callLevelEnd();
		}
	}

	bool anyPortalIsBusy() {
		foreach (PortalSpawner currentPortalScript in allPortalScripts) {
			if(currentPortalScript.alertCircle.activeSelf || currentPortalScript.portalIsOpen) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Once per level: the players stop and listen to the music while the score screen shows.
	/// </summary>
	void callLevelEnd() {
		levelHasEnded = true;
		foreach (HarryController currentHarryCtrlScript in allHarryCtrlScripts) {
			if(!currentHarryCtrlScript.harryIsGameOver) {
				currentHarryCtrlScript.triggerScript.releaseFireInit();
				currentHarryCtrlScript.fsmManager.changeState<State_Harry_isListeningToMusic>();
			}
		}
		UIManager.Instance.callWinMenu(null);
	}

	// COMBO
	public void updateComboCounter(HarryController inputHarryCtrlScript) {
		inputHarryCtrlScript.currentCombo++;
		inputHarryCtrlScript.comboTimeLeft = GameManager.Instance.currentComboTime;

		if(inputHarryCtrlScript.currentCombo > inputHarryCtrlScript.currentHighestCombo) {
			inputHarryCtrlScript.currentHighestCombo = inputHarryCtrlScript.currentCombo;
		}

		// In two player mode every punishComboStep kills give a punish power against the other player.
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer && inputHarryCtrlScript.currentCombo % inputHarryCtrlScript.punishComboStep == 0) {
			inputHarryCtrlScript.currentPunishPower = GameManager.punishPower.stunOtherPlayer;
		}

		if(WaveManager.Instance != null) {
			WaveManager.Instance.callComboNotification(inputHarryCtrlScript.currentCombo);
		}
	}

	public void resetComboCounter(HarryController inputHarryCtrlScript, bool hideComboBar) {
		inputHarryCtrlScript.currentCombo = 0;
		inputHarryCtrlScript.comboTimeLeft = 0f;
		UIManager.Instance.hideComboBar(inputHarryCtrlScript, hideComboBar);
	}

	/// <summary>
	/// A combo runs out when no kill comes within the combo time.
	/// </summary>
	void updateComboTimers() {
		foreach (HarryController currentHarryCtrlScript in allHarryCtrlScripts) {
			if(currentHarryCtrlScript.currentCombo > 0) {
				currentHarryCtrlScript.comboTimeLeft -= Time.deltaTime;
				if(currentHarryCtrlScript.comboTimeLeft <= 0f) {
					resetComboCounter(currentHarryCtrlScript, false);
				}
			}
		}
	}

	// CONTROLS
	public void activateTouchControls(bool isActive) {
		touchControlsObj.SetActive(isActive);
	}

	public void activateMovementControls(bool isActive) {
		movementControlsObj.SetActive(isActive);
	}

	public void activateFireControls(bool isActive) {
		fireControlsObj.SetActive(isActive);
	}

	public void activateDashControls(bool isActive) {
		dashControlsObj.SetActive(isActive);
	}

	public void activateDialogueAdvancer(bool isActive) {
		dialogueAdvancerObj.SetActive(isActive);
	}

	public void setLeftDownVisibility(bool isVisible) {
		leftDownObj.SetActive(isVisible);
	}

	public void setRightDownVisibility(bool isVisible) {
		rightDownObj.SetActive(isVisible);
	}

	public void turnOffAlarmLights() {
		alarmLightsObj.SetActive(false);
	}
}
