/*
 * Runs endless-mode enemy waves on two fixed-step timers. Each wave is an ordered list of
 * subwaves, each an XML asset plus a difficulty; getNextXML parses one and keeps the option
 * elements under that difficulty, and callEnemies picks one option and sets up a portal for each
 * of its child elements. Later subwaves spawn when the subwave timer runs out and no portal is
 * busy. The wave timer starts at totalTime and gains waveBonusTime per wave; reaching zero ends
 * the round, while callEndOfWaveEvent starts the bonus sequence that leads to callNextWave.
 * pauseIsOn, shared by these coroutines and turnPauseOff, stops both timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]
public class WaveSettings 
{
	public string waveName;
	public SubWaveSettings[] allSubWaves;
}

[System.Serializable]
public class SubWaveSettings
{
	public TextAsset xmlFile;
	/// <summary>
	/// Must equal the value attribute of a difficulty element in xmlFile; otherwise getNextXML logs
	/// a warning and keeps the options of the previous load.
	/// </summary>
	public int difficulty;
}

public class EndlessWaves : MonoBehaviour
{	
	[Header("SETUP")]
	public WaveSettings[] allWaves;

	[Header("DEBUG")]
	public bool uiShowWaveIndex;
	public bool uiShowSubWaveIndex;
	public bool uiShowSubWaveTimer;
	public bool uiShowNextSubWaveSpawnTime;
	public bool uiShowWaveTimer;
	public float uiXOffset;
	
	/// <summary>
	/// startWithWave is a 0-based index into allWaves; the displayed wave number and waveCounter
	/// start at startWithWave + 1.
	/// </summary>
	[Header("FOR TESTING")]
	public int startWithWave;
	public int startWithSubWave;
	public bool canPauseWaves;

	[HideInInspector]
	public float currentWaveTimer;
	[HideInInspector]
	public float currentSubWaveTimer;
	[HideInInspector]
	public float totalWaveTime;
	[HideInInspector]
	public float nextSubWaveSpawnTime;
	/// <summary>
	/// pauseIsOn stops both timers in FixedUpdate. It is set by the out-of-time end, the wave break
	/// and the bonus sequence, and it also makes callEndOfWaveEvent ignore calls.
	/// </summary>
	[HideInInspector]
	public bool pauseIsOn;
	[HideInInspector]
	public int currentWaveIndex;
	[HideInInspector]
	public int currentSubWaveIndex;
	[HideInInspector]
	public bool lastSubWaveSpawned;
	[HideInInspector]
	public TextAsset currentXML;
	
	private List<PortalSpawner> allPortalSpawners;
	private List<XmlNode> allOptionsList;

	/// <summary>
	/// waveCounter is the 1-based number shown in notifications. It rises with every wave and,
	/// unlike currentWaveIndex, does not step back when the waves loop.
	/// </summary>
	[HideInInspector]
	public int waveCounter = 1;
	
	[Header("Upgrade Notification Settings")]
	public float showReminderUpgradeFor = 3f;
	public float showFirstTimeUpgradeFor = 3f;
	
	private bool firstWaveHasBeenShown;
	private bool firstSubWaveHasBeenShown;

	private float subWaveBonusTime;
	private float subWaveDecreaseAmount;
	private float waveDecreaseAmount;
	private XmlDocument xmlDoc = new XmlDocument();
	
	private UIManager_endless uiScript;
	private bool bonusBarIsActive;
	private bool calledEndRound;
	
	[Header("SETTINGS")]
	public float notificationTime = 2f;
	public float pauseTime = 3f;
	public float waveEndNotificationTime = 5f;
	public float totalTime = 30f;
	public float waveBonusTime = 15f;
	public int waveEndGoBackNthWaves = 3;
	public float subWaveTimerBase = 10f;
	public float subWaveTimerDecreasePerSubWave = -2f;
	public float subWaveTimerMin = 3f;
	
	private bool isValid = true;
	private int previousOptionIndex = -1;
	private Vector3 origBonusTextPos;

	public delegate void EndlessWavesEvent();
	public static event EndlessWavesEvent waveScriptEndOfWavesReached;
	// Use this for initialization
	void Awake () 
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	void OnEnable()
	{
		State_GUI_endless_showingPausedScreen.closeMenuEvent += turnPauseOff;
	}
	
	void OnDisable()
	{
		State_GUI_endless_showingPausedScreen.closeMenuEvent -= turnPauseOff;
	}
	
	void Start () 
	{
		// Loads subwave 0 of startWithWave now, while both indices stay -1 until the first
		// FixedUpdate tick; updateWaveTimer runs before updateSubWaveTimer there, so
		// currentWaveIndex is set before callNextSubWave can use it.
		getNextXML(startWithWave, 0);

		nextSubWaveSpawnTime = subWaveTimerBase;
		currentSubWaveTimer = nextSubWaveSpawnTime;
		currentWaveIndex = -1;
		currentSubWaveIndex = -1;
		firstWaveHasBeenShown = false;
		firstSubWaveHasBeenShown = false;
		lastSubWaveSpawned = false;
		totalWaveTime = 0f;
		subWaveBonusTime = 0;
		subWaveDecreaseAmount = 0;
		waveCounter = startWithWave + 1;
		waveDecreaseAmount = 0;
		origBonusTextPos = uiScript.waveNotificationBonusTextMesh.transform.localPosition;
		previousOptionIndex = -1;
		calledEndRound = false;
		allPortalSpawners = LevelManager.Instance.allPortalScripts;
	}

	void OnGUI()
	{
		if(uiShowWaveTimer)
		    GUI.Label(new Rect(uiXOffset,40,200,30),"Wave    Timer is: " + currentWaveTimer.ToString("000"));
		if(uiShowSubWaveTimer)
		    GUI.Label(new Rect(uiXOffset,70,200,30),"SubWave Timer is: " + currentSubWaveTimer.ToString("000"));
		if(uiShowWaveIndex)
			GUI.Label(new Rect(uiXOffset,130,200,30),"Wave    Index is: " + currentWaveIndex.ToString("000"));
		if(uiShowSubWaveIndex)
			GUI.Label(new Rect(uiXOffset,160,200,30),"subWave Index is: " + currentSubWaveIndex.ToString("000"));
		
		if(!isValid)
			GUI.Label(new Rect(Screen.width/2f, Screen.height/2f, 400, 200), "ATTENTION: Missing Subwaves in Wave " + currentWaveIndex);
	}
	
	void FixedUpdate () 
	{
		if(LevelManager.Instance.introIsDone && !LevelManager.Instance.freezeIsOn && !pauseIsOn && isValid)
		{
			updateWaveTimer();
			updateSubWaveTimer();
		}
	}

	void updateWaveTimer()
	{
		currentWaveTimer -= Time.fixedDeltaTime;
		totalWaveTime += Time.fixedDeltaTime;
		
		// currentWaveTimer is still 0 on the first tick, so the decrement above is discarded when
		// it is set to totalTime.
		if(!firstWaveHasBeenShown)
		{
			firstWaveHasBeenShown = true;
			currentWaveIndex = startWithWave;
			currentWaveTimer = calcInitWaveTime();
			StartCoroutine(showWaveNotification("WAVE " + (currentWaveIndex + 1).ToString("00"), notificationTime));
		}else
		{
			// calledEndRound keeps this to one state change even though the timer stays at or
			// below zero.
			if(currentWaveTimer <= 0f && !calledEndRound)
			{
				calledEndRound = true;
				pauseIsOn = true;
				uiScript.fsmManager.changeState<State_GUI_endless_showingWinEndScreen_outOfTime>();
			}

			// During the last waveEndNotificationTime seconds the rounded time is shown and the
			// alarm plays whenever that whole number changes: the text stays 5 from 5.4 down to
			// 4.6, then turns 4 with one alarm at 4.4. The label's text must already parse as an
			// integer, or int.Parse throws.
			if(currentWaveTimer <= waveEndNotificationTime && currentWaveTimer > 0 && !bonusBarIsActive)
			{
				uiScript.waveNotificationEndOfWaveContainer.SetActive(true);
				uiScript.waveNotificationEndOfWaveNextText.gameObject.SetActive(true);
				uiScript.waveNotificationEndOfWaveNumberText.gameObject.SetActive(true);
				uiScript.waveNotificationEndOfWaveBar.SetActive(true);
				
				if(int.Parse(uiScript.waveNotificationEndOfWaveNumberText.text) != int.Parse(currentWaveTimer.ToString("0")))
				{
					SoundManager.Instance.playSoundSFX(uiScript.endlessAlarmSound, false);
				}
				uiScript.waveNotificationEndOfWaveNumberText.text = currentWaveTimer.ToString("0");
			}
		}
	}

	void updateSubWaveTimer()
	{
		currentSubWaveTimer -= Time.fixedDeltaTime;
		
		// A wave's first subwave spawns on the first tick without waiting; after that the timer
		// may run below zero while a portal stays busy, and the next subwave spawns as soon as
		// none is.
		if(!firstSubWaveHasBeenShown)
		{
			firstSubWaveHasBeenShown = true;
			currentSubWaveIndex = startWithSubWave;
			callEnemies();
		}else
		{
			if(currentSubWaveTimer <= 0f && !isAnyPortalOpen())
			{
				callNextSubWave();
			}
		}
	}

	float calcInitWaveTime()
	{
		return totalTime;
	}

	float calcWaveTime(float currentTime)
	{
		float newTime = currentTime + waveBonusTime;
		return newTime;
	}

	/// <summary>
	/// The per-subwave decrease builds up in subWaveDecreaseAmount and is reset only in Start, so
	/// it carries over between waves. With base 10 and -2 per subwave the timers run 8, 6, 4, then
	/// stay at the minimum 3.
	/// </summary>
	float calcSubWaveTime(float decreaseAmount)
	{
		subWaveDecreaseAmount += decreaseAmount;
		return Mathf.Clamp(subWaveTimerBase + subWaveBonusTime + subWaveDecreaseAmount, subWaveTimerMin, 10000f);
	}

	public void callNextWave()
	{
		uiScript.waveNotificationEndOfWaveContainer.SetActive(false);
		currentSubWaveTimer = calcSubWaveTime(0);
		
		if(canPauseWaves)
		{
			StartCoroutine(waitBeforeNextWave());
		}else
		{
			setNextWave();
			// waveCounter is already incremented by setNextWave here; waitBeforeNextWave shows
			// waveCounter + 1 before incrementing, so both show the same new number.
			StartCoroutine(showWaveNotification("WAVE " + waveCounter.ToString("00"), notificationTime));
		}
	}

	IEnumerator waitBeforeNextWave()
	{
		pauseIsOn = true;
		
		yield return new WaitForSeconds(pauseTime);
		StartCoroutine(showWaveNotification("WAVE " + (waveCounter + 1).ToString("00"), notificationTime));
		
		pauseIsOn = false;
		setNextWave();
	}

	void setNextWave()
	{
		// Past the last wave the index steps back waveEndGoBackNthWaves before setNextWaveData
		// adds one, so the final waves repeat: with 10 waves and a step of 3, index 9 goes to 7,
		// then 8, 9, and 7 again. This needs waveEndGoBackNthWaves at most allWaves.Length to keep
		// the index at or above 0.
		if(allWaves.Length -1 == currentWaveIndex)
		{
			Debug.LogWarning("No additional waves available... repeat the wave index " + currentWaveIndex);
			currentWaveIndex -= waveEndGoBackNthWaves;
			setNextWaveData();
		}else
		{
			setNextWaveData();
		}
	}

	void setNextWaveData()
	{
		// With the index back at -1 and the flag cleared, the next updateSubWaveTimer tick sets
		// the index to startWithSubWave and spawns from the options loaded below for subwave 0.
		currentSubWaveIndex = -1;
		firstSubWaveHasBeenShown = false;
		lastSubWaveSpawned = false;
		// Time left over carries into the new wave: 6.2 seconds left plus 15 gives 21.2.
		currentWaveTimer = calcWaveTime(currentWaveTimer);
		currentWaveIndex++;
		waveCounter++;
		getNextXML(currentWaveIndex, 0);
		// Mathf.Clamp makes addHealthPerWaveClamp the lower bound and 100 the upper one.
		LevelManager.Instance.powerupHealthProbability = Mathf.Clamp(LevelManager.Instance.powerupHealthProbability + EndlessManager.Instance.addHealthPerWave, EndlessManager.Instance.addHealthPerWaveClamp, 100);
	}

	void getNextXML(int waveIndex, int subwaveIndex)
	{
		// xmlDoc is reused, and LoadXml replaces its contents. The loop only checks that some
		// difficulty element matches, since getElementForDifficulty then collects options under
		// every matching one.
		currentXML = allWaves[waveIndex].allSubWaves[subwaveIndex].xmlFile;
		xmlDoc.LoadXml(currentXML.text);
		
		XmlNodeList xmlDifficultyList = xmlDoc.GetElementsByTagName("difficulty");
		XmlNode difficultyElement = null;
		foreach (XmlNode difficultyNode in xmlDifficultyList)
		{
			int valueXML = getIntXMLAttr("value", difficultyNode);
			if(valueXML == allWaves[waveIndex].allSubWaves[subwaveIndex].difficulty)
				difficultyElement = difficultyNode;
		}
		
		if(difficultyElement == null)
		{
			Debug.LogWarning("No Matching difficulty found in the XML");
			return;
		}
		
		allOptionsList = getElementForDifficulty("option", allWaves[waveIndex].allSubWaves[subwaveIndex].difficulty);
	}

	public void callNextSubWave(bool canCallUpgradeMenu = false)
	{
		// Once the wave's last subwave has spawned, calls return here without change until
		// setNextWaveData resets the index.
		if(currentSubWaveIndex + 1 == allWaves[currentWaveIndex].allSubWaves.Length)
		{
			return;
		}else if (currentSubWaveIndex == allWaves[currentWaveIndex].allSubWaves.Length - 1)
		{
			Debug.LogWarning("ATTENTION!!! No more subWaves avaiable in the XML");
			isValid = false;
			return;
		}else if(isAnyPortalOpen())
			return;
		
		currentSubWaveIndex++;
		getNextXML(currentWaveIndex, currentSubWaveIndex);
		
		callEnemies();

		currentSubWaveTimer = calcSubWaveTime(subWaveTimerDecreasePerSubWave);
		
		// Example with 4 subwaves and startWithSubWave 0: the first spawn is index 0, calls here
		// reach 1, 2 and 3, and at 3 the flag turns true.
		if((currentSubWaveIndex + 1) == allWaves[currentWaveIndex].allSubWaves.Length)
		{
			print("lastWave is spawned");
			lastSubWaveSpawned = true;
		}else
		{
			lastSubWaveSpawned = false;
		}
	}

	IEnumerator showWaveNotification(string text, float duration)
	{
		uiScript.waveNotificationBar.SetActive(true);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(true);
		uiScript.waveNotificationTextMesh.text = text;
		
		yield return new WaitForSeconds(duration);
		
		uiScript.waveNotificationBar.SetActive(false);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(false);
	}
	
	IEnumerator showBonusNotification(string text, float duration)
	{
		// Setting pauseIsOn stops the timers during the sequence and keeps callEndOfWaveEvent from
		// starting it again. The reminder appears only from the second wave on, and the first-time
		// notice below only on wave 1.
		pauseIsOn = true;
		bonusBarIsActive = true;
		uiScript.waveNotificationEndOfWaveContainer.SetActive(false);
		uiScript.waveNotificationBonusTextMesh.gameObject.transform.localPosition = origBonusTextPos;
		uiScript.waveNotificationWaveClearedContainer.SetActive(true);
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(false);
		if(EndlessManager.Instance.upgradeIsAvaiable() && waveCounter > 1)
		{
			uiScript.showUpgradeAvaiableReminderNotification();
			StartCoroutine(hideUpgradeReminderNotificationAfter(showReminderUpgradeFor));
		}
		
		yield return new WaitForSeconds(1f);
		uiScript.waveNotificationBonusTextMesh.text = "+" + waveBonusTime.ToString("0.0");
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(true);
		uiScript.waveNotificationBonusTextMesh.gameObject.transform.localScale = Vector3.one;
		uiScript.punchScale(uiScript.waveNotificationBonusTextMesh.gameObject, new Vector3(5f, 5f, 5f), 0.2f);
		yield return new WaitForSeconds(0.5f);
		
		// playBonusEffect is named by string with this gameObject as target, so renaming that
		// method needs this string changed too.
		uiScript.moveMenu(uiScript.waveNotificationBonusTextMesh.gameObject, uiScript.waveNotificationBonusTarget.transform.localPosition, 0.2f, iTween.EaseType.easeInBack, "playBonusEffect", gameObject);
		
		if(EndlessManager.Instance.upgradeIsAvaiable() && waveCounter == 1)
		{
			yield return new WaitForSeconds(0.1f);
			uiScript.waveNotificationWaveClearedContainer.SetActive(false);
			uiScript.waveNotificationBonusEffect.gameObject.SetActive(false);
			uiScript.showUpgradeAvaiableFirstTimeNotification();
			StartCoroutine(hideUpgradeFirstTimeNotificationAfter());
			yield return new WaitForSeconds(showFirstTimeUpgradeFor);
			StartCoroutine(callNextWaveAfterEndOfWave(0f));
		}else
		{
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(callNextWaveAfterEndOfWave(0f));
		}
	}
	
	IEnumerator callNextWaveAfterEndOfWave(float waitingTime)
	{
		print("now hiding waveNotification and call next wave after " + waitingTime);
		// Clears the pause before the wait, so the timers run again during it.
		pauseIsOn = false;
		bonusBarIsActive = false;
		uiScript.callScientistHackingState();
		uiScript.waveNotificationWaveClearedContainer.SetActive(false);
		uiScript.waveNotificationBonusEffect.gameObject.SetActive(false);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitingTime));
		callNextWave();
	}

	IEnumerator hideUpgradeFirstTimeNotificationAfter()
	{
		yield return new WaitForSeconds(4f);
		uiScript.hideUpgradeFirstTimeNotification();
	}

	IEnumerator hideUpgradeReminderNotificationAfter(float time)
	{
		yield return new WaitForSeconds(time);
		uiScript.hideUpgradeReminderNotification();
	}

	void playBonusEffect()
	{
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(false);
		uiScript.waveNotificationBonusEffect.gameObject.SetActive(true);
		uiScript.waveNotificationBonusEffect.Play();
	}

	/// <summary>
	/// Every child of the chosen option must be an element with the attributes read below, since
	/// each is parsed directly. A child whose portal ids match no portal is skipped with a warning.
	/// </summary>
	void callEnemies()
	{
		XmlNode randomOption = getRandomOption();
		XmlNodeList optionCalls = randomOption.ChildNodes;
		
		foreach (XmlNode xmlOption in optionCalls)
		{
			List<PortalSpawner> allpossiblePortals = getPortals(xmlOption);
			
			if(allpossiblePortals.Count == 0)
			{
				Debug.LogWarning("ATTENTION: Portal couldn't be found are " + xmlOption.Attributes["portals"].Value);
				continue;
			}
			
			PortalSpawner currentPortal = allpossiblePortals[0];
			
			if(allpossiblePortals.Count > 0)
			{
				currentPortal = allpossiblePortals[Random.Range(0, allpossiblePortals.Count)];
			}
			
			// Floats parse with the invariant culture, so 1.5 reads the same on every locale,
			// while ints use int.Parse with the current culture. The last value is the difficulty
			// of the option's parent element.
			currentPortal.initializeForEndless(
				getPortalEnemiesToSpawn(xmlOption)
				, getFloatXMLAttr("distBetweenEnemies", xmlOption)
				, getIntXMLAttr("repeatWave", xmlOption)
				, getFloatXMLAttr("repeatWaveAfterDist", xmlOption)
				, getStringXMLAttr("enemyType", xmlOption)
				, getIntXMLAttr("stageSize", xmlOption)
				, getIntXMLAttr("spawnDir", xmlOption)
				, getIntXMLAttr("value", randomOption.ParentNode));
		}
	}

	/// <summary>
	/// Only options with unlockAtWave at or below the number of completed waves (waveCounter - 1)
	/// can be picked. If no option qualifies, the first option of the difficulty is taken.
	/// </summary>
	XmlNode getRandomOption()
	{
		List<XmlNode> allOptions = new List<XmlNode>();
		
		for(int i = 0; i < allOptionsList.Count; i++)
		{
			int unlockAtWave = getIntXMLAttr("unlockAtWave", allOptionsList[i]);
			
			// Example: with waveCounter 3, options with unlockAtWave 0, 1 or 2 qualify.
			if(unlockAtWave <= (waveCounter - 1))
			{
				allOptions.Add(allOptionsList[i]);
			}
		}
		
		if(allOptions.Count == 0)
		{
			previousOptionIndex = 0;
			return allOptionsList[0];
		}
		
		// A draw equal to previousOptionIndex is replaced by one of the other options, so an option
		// only comes twice in a row when it is the only one.
		int optionIndex = Random.Range(0, allOptions.Count);
		
		if(optionIndex == previousOptionIndex)
		{
			if(allOptions.Count > 2)
			{
				allOptions.Remove(allOptions[optionIndex]);
				// getRandOptionInt stores an index into the shortened list, and adding one when it
				// is at or after the removed slot maps it back. With 4 options and previous 1, a
				// repeated 1 is removed, and a draw of 2 returns the original option 3 and stores
				// 3.
				int otherIndex = getRandOptionInt(allOptions);
				if(otherIndex >= optionIndex)
					previousOptionIndex = otherIndex + 1;
				return allOptions[otherIndex];
			}else
			{
				// With one or two candidates the other index is taken: for 2, a repeated 1 gives
				// 0; for 1, a repeated 0 gives 0 again.
				previousOptionIndex = allOptions.Count - 1 - optionIndex;
				return allOptions[previousOptionIndex];
			}
		}else
		{
			previousOptionIndex = optionIndex;
			return allOptions[optionIndex];
		}
	}
	
	int getRandOptionInt(List<XmlNode> allOptions)
	{
		int retValue = 0;
		
		if(allOptions.Count == 0)
		{
			previousOptionIndex = 0;
			retValue = 0;
		}else
		{
			int newRandValue = Random.Range(0, allOptions.Count);
			previousOptionIndex = newRandValue;
			retValue = newRandValue;
		}
		return retValue;
	}

	public bool isAnyPortalOpen()
	{
		foreach (PortalSpawner portalSpawnerScript in allPortalSpawners)
		{
			// A portal holding a chest never counts as open; the portals after it are still checked.
			if(portalSpawnerScript.enemyToSpawnString.Contains("chest"))
				continue;

			if(portalSpawnerScript.alertCircleHard.activeSelf || portalSpawnerScript.alertCircle.activeSelf || portalSpawnerScript.portalIsOpen)
			{
				return true;
			}
		}
		
		return false;
	}

	public List<PortalSpawner> getPortals(XmlNode enemyXMLNode)
	{
		string portalstring = enemyXMLNode.Attributes["portals"].Value;
		// Ids split on commas and spaces, so "1, 3" matches objects named portal_1 and portal_3;
		// an id listed twice adds its portal twice, doubling its chance in callEnemies.
		string[] allportalstrings = portalstring.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		List<PortalSpawner> allPortalScriptsFound = new List<PortalSpawner>();
		
		foreach (string portalId in allportalstrings)
		{
			foreach (PortalSpawner portalSpawnerScript in allPortalSpawners)
			{
				if(portalSpawnerScript.gameObject.name == "portal_" + portalId)
				{
					allPortalScriptsFound.Add(portalSpawnerScript);
				}
			}
		}
		
		return allPortalScriptsFound;
	}
	
	/// <summary>
	/// spawnMinMax holds "min" or "min,max", and the result includes both ends. With only one
	/// value, max is that value, so a single value of 3 gives 3.
	/// </summary>
	public int getPortalEnemiesToSpawn(XmlNode inputXMLNode)
	{
		string spawnMinMaxstring = inputXMLNode.Attributes["spawnMinMax"].Value;
		string[] allSpawnMinMaxstrings = spawnMinMaxstring.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

		int minValue = int.Parse(allSpawnMinMaxstrings[0]);
		int maxValue = minValue;
						
		if(allSpawnMinMaxstrings.Length > 1)
		{
			maxValue = int.Parse(allSpawnMinMaxstrings[1]);			
		}
		
		if(allSpawnMinMaxstrings.Length == 0)
		{
			return 1;
		}else if(allSpawnMinMaxstrings.Length >= 1)
		{			
			// Random.Range with ints excludes the maximum, hence the + 1: "2,5" gives 2 to 5.
			return Random.Range(minValue, maxValue + 1);
		}else
		{
			return minValue;
		}
	}

	public float getFloatXMLAttr(string attr, XmlNode inputXMLNode)
	{
		return float.Parse(inputXMLNode.Attributes[attr].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public int getIntXMLAttr(string attr, XmlNode inputXMLNode)
	{
		return int.Parse(inputXMLNode.Attributes[attr].Value);
	}

	public string getStringXMLAttr(string attr, XmlNode inputXMLNode)
	{
		return inputXMLNode.Attributes[attr].Value;
	}

	private List<XmlNode> getElementForDifficulty(string elementName, int inputDifficulty)
	{
		List<XmlNode> allOptions = new List<XmlNode>();
		
		// Searches the whole document, so each matching element's parent must carry a value
		// attribute, as in <difficulty value="2"><option .../></difficulty>; otherwise reading the
		// attribute throws.
		XmlNodeList xmlOptionList = xmlDoc.GetElementsByTagName(elementName);
		
		foreach (XmlNode xmlOption in xmlOptionList)
		{
			XmlNode difficultyNode = xmlOption.ParentNode;
			int valueXML = getIntXMLAttr("value", difficultyNode);
			
			if(valueXML == inputDifficulty)
			{
				allOptions.Add(xmlOption);
			}
		}
		
		return allOptions;
	}

	/// <summary>
	/// Closing the pause menu stops every coroutine on this object, so the notifications that they
	/// would have hidden are hidden here. If a wave break was running, the next wave is then
	/// started after 1 real second.
	/// </summary>
	private void turnPauseOff()
	{
		StopAllCoroutines();
		uiScript.waveNotificationBar.SetActive(false);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(false);
		uiScript.hideUpgradeFirstTimeNotification();
		uiScript.hideUpgradeReminderNotification();
		
		if(pauseIsOn)
		{
			StartCoroutine(callNextWaveAfterEndOfWave(1f));
		}
	}

	public void callEndOfWaveEvent()
	{
		// Ignored while a portal is busy or pauseIsOn is set. The bonus sequence starts only with
		// time left, but the countdown display is hidden and the event raised either way.
		if(!isAnyPortalOpen() && !pauseIsOn)
		{
			if(currentWaveTimer > 0f)
 			    StartCoroutine(showBonusNotification("+" + currentWaveTimer.ToString("00"), notificationTime));

			uiScript.waveNotificationEndOfWaveBar.SetActive(false);
			uiScript.waveNotificationEndOfWaveNextText.gameObject.SetActive(false);
			uiScript.waveNotificationEndOfWaveNumberText.gameObject.SetActive(false);
		
			if(waveScriptEndOfWavesReached != null)
				waveScriptEndOfWavesReached();
		}
	}
}
