/*
 * Drives enemy waves from the level's XML and is held as one shared Instance. Start parses the
 * level text and caches node lists by tag. Update then advances the level clock while the
 * countdown is over and no freeze is on, and sets waveTimer to that clock plus waveTimerOffset.
 * Timed waves spawn one at a time in document order once waveTimer reaches their startWaveAfter.
 * callNextTimedWave can pull the next one forward by raising the offset, and extra waves are drawn
 * at random on a fixed interval when few enemies remain. In every case, each child node of a wave
 * configures one randomly chosen PortalSpawner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class WaveManager : MonoBehaviour 
{
	public static WaveManager Instance {get;private set;}
	private XmlDocument xmlDoc = new XmlDocument();
	
	private XmlNodeList extraWavesList;
	private XmlNodeList timedWavesList;
	private XmlNodeList comboNotificationList;
	private bool waveTextIsActive;
	
	[HideInInspector]
	public bool lastWaveSpawned = false;
	
	[HideInInspector]
	public float waveTimer;
	[HideInInspector]
	public float waveTimerOffset;
	
	[HideInInspector]
	public XmlNodeList dialogueList;
	[HideInInspector]
	public XmlNodeList explainWeaponList;
	[HideInInspector]
	public XmlNodeList explainComboList;
	[HideInInspector]
	public XmlNodeList explainPowerupList;
	[HideInInspector]
	public XmlNodeList finalWordsList;
	
	private bool lastWaveTriggered;
	/// <summary>
	/// Holds the time of the last extra-wave check, in seconds since level load; Start replaces
	/// this default with the level's initial delay.
	/// </summary>
	private float extraWaveSpawnTime = 20.0f;
	
	/// <summary>
	/// Index of the next timed wave in timedWavesList; after the last wave it points one past the
	/// end.
	/// </summary>
	public int currentTimedWaveIndex = 0;
	
	/// <summary>
	/// Timed-wave indexes already spawned, so callNextTimedWave never spawns the same wave twice.
	/// </summary>
	private List<int> allWaveIndexesSpawned = new List<int>();

	void Awake()
	{  
		// A second instance destroys its own object and leaves Instance as it is.
		if(Instance != null && Instance != this) 
		{  
			Destroy(gameObject);  
			return;
		}  
		Instance = this;  
  
	} 
	
	// Use this for initialization
	void Start () {
		// Start must have run before any wave or level-attribute method here, since they all read
		// these lists or xmlDoc.
		xmlDoc.LoadXml(LevelManager.Instance.levelXML.text);
		
		extraWavesList = xmlDoc.GetElementsByTagName("extraWave");
		timedWavesList = xmlDoc.GetElementsByTagName("timedWave");
		comboNotificationList = xmlDoc.GetElementsByTagName("combo");
		dialogueList = xmlDoc.GetElementsByTagName("dialogue");
		explainWeaponList = xmlDoc.GetElementsByTagName("explainWeapon");
		explainComboList = xmlDoc.GetElementsByTagName("explainCombo");
		explainPowerupList = xmlDoc.GetElementsByTagName("explainPowerup");
		finalWordsList = xmlDoc.GetElementsByTagName("finalWords");
		
		extraWaveSpawnTime = LevelManager.Instance.initTimeBeforeExtraWaveCheck;
		lastWaveSpawned = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(NotificationManager.Instance.countDownHasFinished && !LevelManager.Instance.freezeIsOn) {
			// The clock stops during the countdown and while a freeze is on, so waves keyed to
			// waveTimer are delayed by the same amount.
			LevelManager.Instance.currentLevelTime += Time.deltaTime;
			waveTimer = LevelManager.Instance.currentLevelTime+waveTimerOffset;
		}

		if( LevelManager.Instance.callTimedWaves && NotificationManager.Instance.countDownHasFinished && !UIManager.Instance.levelTimeHasFinished) {
			callTimedWaves();
		}

		// This interval runs on Time.timeSinceLevelLoad, which the countdown and freeze checks
		// above do not stop. Example: an initial delay of 20 and a step of 10 put the first check
		// just after 30 seconds; if it runs at 30.02, the next check comes after 40.02.
		if( LevelManager.Instance.callExtraWaves && Time.timeSinceLevelLoad > extraWaveSpawnTime+LevelManager.Instance.checkForExtraWaveEveryNth) {
			checkForExtraWaves();
			extraWaveSpawnTime = Time.timeSinceLevelLoad;
		}
	}
	
	public void callTimedWaves() {
		// XmlNodeList's indexer gives null for an index past the end, so once every timed wave is
		// used this check stops further spawns.
		if(timedWavesList[currentTimedWaveIndex] != null && !SettingsManager.Instance.pauseIsOn ) {
			
			if( waveTimer >= getFloatXMLAttr("startWaveAfter", timedWavesList[currentTimedWaveIndex]) ) {
				// A wave with the same startWaveAfter as the one before comes in the next frame.
				doTimedWaveSpawn();
			}
		}
	}
	
	public void callNextTimedWave() { 
		
		if(timedWavesList[currentTimedWaveIndex] != null && !SettingsManager.Instance.pauseIsOn && 
			!allWaveIndexesSpawned.Contains(currentTimedWaveIndex) && 
			!isAnyPortalOpen() && !waveTextIsActive && !lastWaveTriggered) {
			
			float tmpWaveTime = getFloatXMLAttr("startWaveAfter", timedWavesList[currentTimedWaveIndex]);
			// Raising the offset by the gap makes waveTimer reach this wave's start time, so later
			// waves keep their spacing to it. Example: startWaveAfter 60 with waveTimer at 45 adds
			// 15, and waveTimer reads about 60 from the next Update on.
			waveTimerOffset = waveTimerOffset + (tmpWaveTime-waveTimer);
			
			doTimedWaveSpawn();
		}
	}
	
	private void doTimedWaveSpawn() {
		string nextWaveString = getStringXMLAttr("waveText", timedWavesList[currentTimedWaveIndex]); 
		float waveTextStayingTime =  getFloatXMLAttr("waveTextTime", timedWavesList[currentTimedWaveIndex]);
		
		// With an empty waveText no text is shown, but waveTextIsActive is still set for
		// waveTextTime below, which blocks callNextTimedWave for that long.
		if(nextWaveString != string.Empty) {
			StartCoroutine( NotificationManager.Instance.showWaveTextForSeconds(nextWaveString, waveTextStayingTime) );
		}
		
		StartCoroutine( setWaveTextActiveFor(waveTextStayingTime) );
		
		XmlNodeList tmpPortalsList = timedWavesList[currentTimedWaveIndex].ChildNodes;
		// Only timed waves record their index, so an extra wave leaves the next one callable.
		allWaveIndexesSpawned.Add(currentTimedWaveIndex);
		
		// The last timed wave sets lastWaveTriggered, which blocks callNextTimedWave, and passes
		// isLastWave on to every portal it sets up.
		if(currentTimedWaveIndex == timedWavesList.Count-1) {
			lastWaveTriggered = true;
			callPortalSpawner(tmpPortalsList, true);
			currentTimedWaveIndex++;
		} else {
			callPortalSpawner(tmpPortalsList, false);
			
			if( currentTimedWaveIndex < timedWavesList.Count) {
				currentTimedWaveIndex++;
			}
		}
	}
	
	IEnumerator setWaveTextActiveFor(float waveTime) {
		waveTextIsActive = true;
		yield return new WaitForSeconds(waveTime);
		waveTextIsActive = false;
	}
	
	public void checkForExtraWaves() {
		GameObject[] enemiesOnScreen = GameObject.FindGameObjectsWithTag( "enemy");
		// Only objects tagged enemy are counted; at or below the level's threshold, one extraWave
		// element is chosen at random.
		if(enemiesOnScreen.Length <= LevelManager.Instance.callExtraWavesIfEnemiesBelow) {
			// Random.Range with ints excludes the upper bound, so the index stays within 0 to
			// Count-1.
			XmlNode tmpWave = extraWavesList[Random.Range(0, extraWavesList.Count)];
			XmlNodeList tmpPortalsList = tmpWave.ChildNodes;
			
			callPortalSpawner(tmpPortalsList, false);
		}
	}
	
	public void callComboNotification(int currentCombo) {
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			foreach (XmlNode tmpNode in comboNotificationList) {
				// Every combo element whose showAtCombo equals the current combo shows its text,
				// so two elements with the same value both show.
				int tmpComboValue = int.Parse(tmpNode.Attributes["showAtCombo"].Value);
				
				if(tmpComboValue == currentCombo) { 
					UIManager.Instance.showComboNotification(LevelManager.Instance.harryCtrlScript, tmpNode.Attributes["text"].Value);
				}
			}
		}
	}
	
	public void callPortalSpawner(XmlNodeList inputPortalsList, bool isLastWave) {
		foreach (XmlNode inputPortalXMLNode in inputPortalsList) {
			// Each child node of the wave is one portal entry; all of its attributes must be
			// present, since the getters read .Value directly.
			PortalSpawner tmpPortalSpawner = getRandomPortal(inputPortalXMLNode);
			
			tmpPortalSpawner.initialize(getPortalEnemiesToSpawn(inputPortalXMLNode),
												getFloatXMLAttr("distBetweenEnemies",inputPortalXMLNode),
												getIntXMLAttr("repeatWave",inputPortalXMLNode),
												getFloatXMLAttr("repeatWaveAfterDist",inputPortalXMLNode),
												getStringXMLAttr("enemyType",inputPortalXMLNode),
												getIntXMLAttr("stageSize", inputPortalXMLNode),
												getStringXMLAttr("weaponType", inputPortalXMLNode),
												getIntXMLAttr("spawnDir", inputPortalXMLNode),
												isLastWave
											);
		}
	}
	
	public bool isAnyPortalOpen() {
		foreach (PortalSpawner tmpSpawner in LevelManager.Instance.allPortalScripts) {
            // A portal counts as open while its alertCircle object is active.
            if (tmpSpawner.alertCircle.activeSelf)
            {
                return true;

            }
		}
		
		return false;
	}
	
	public PortalSpawner getRandomPortal(XmlNode portalXMLNode) {
		string nameAttrString = portalXMLNode.Attributes["portalName"].Value;  
		// Names may be separated by commas, spaces or both, and empty pieces are dropped. Example:
		// "PortalA, PortalB" gives PortalA and PortalB.
		string[] splittedArrayByCommas = nameAttrString.Split(new char[] {',',' '}, System.StringSplitOptions.RemoveEmptyEntries);
		
		List<PortalSpawner> tmpAvailablePortalsList = new List<PortalSpawner>();
		
		foreach (string portalString in splittedArrayByCommas) {
			foreach (var portal in LevelManager.Instance.allPortalScripts) {
				// A name that matches no portal adds nothing, and a portal named twice is added
				// twice and so is twice as likely to be picked.
				if(portal.gameObject.name == portalString) {
					tmpAvailablePortalsList.Add(portal);
				}
			}
		}
		
		// At least one listed name must match a portal, because indexing an empty list throws.
		return tmpAvailablePortalsList[ Random.Range(0, tmpAvailablePortalsList.Count) ];
	}
	
	public int getPortalEnemiesToSpawn(XmlNode inputXMLNode) {
		string tmpString = inputXMLNode.Attributes["spawnMinMax"].Value;  
		string[] tmpSplitArray = tmpString.Split(new char[] {',',' '}, System.StringSplitOptions.RemoveEmptyEntries);

		int minValue = int.Parse(tmpSplitArray[0]);
		int maxValue = int.Parse(tmpSplitArray[1]);
		// The upper bound gets +1 because the int Random.Range excludes it. Example: "2, 5"
		// returns 2, 3, 4 or 5.
		return Random.Range(minValue, maxValue+1);
	}
	
	public float getFloatXMLAttr(string attr, XmlNode inputXMLNode) {
		// Invariant culture makes "1.5" parse the same way on every device locale.
		return float.Parse(inputXMLNode.Attributes[attr].Value, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public int getIntXMLAttr(string attr, XmlNode inputXMLNode) {
		return int.Parse(inputXMLNode.Attributes[attr].Value);
	}
	
	public string getStringXMLAttr(string attr, XmlNode inputXMLNode) {
		return inputXMLNode.Attributes[attr].Value;
	}
	
	public float getcurrentLevelTime() {
		// The level-wide values come from attributes of xmlDoc.FirstChild, the first node of the
		// loaded document.
		return float.Parse(xmlDoc.FirstChild.Attributes["levelTime"].Value, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public int[] getCurrentLevelScoreToReach() {
		int[] tmpScoreArray = new int[3];
		
		// The three score targets are returned in order, scoreTarget1 to scoreTarget3.
		tmpScoreArray[0] = int.Parse(xmlDoc.FirstChild.Attributes["scoreTarget1"].Value);
		tmpScoreArray[1] = int.Parse(xmlDoc.FirstChild.Attributes["scoreTarget2"].Value);
		tmpScoreArray[2] = int.Parse(xmlDoc.FirstChild.Attributes["scoreTarget3"].Value);
		
		return tmpScoreArray;
	}
	
	public int getCurrentLevelNumber() {
		return int.Parse(xmlDoc.FirstChild.Attributes["levelNumber"].Value);
	}
}
