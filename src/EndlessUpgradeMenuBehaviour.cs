/*
 * Drives one player's endless-mode upgrade screen, with playerNumber choosing whose coins, unlock
 * levels and controller selectors it uses. updateAllUpgradeIcons fills the name and coin labels
 * and refreshes every icon. It then unlocks a category's bonus icon, swapping its blue line for
 * the red one, only when none of that category's regular unlocks is at level 0. Releasing Done
 * replaces both players' selector lists with copies and drops this player's icons from its own
 * copy while the waiting view shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndlessUpgradeMenuBehaviour : MonoBehaviour
{
	public tk2dUIItem doneButton;
	public UpgradeIconEndless[] allUpgradeIcons;
	public tk2dTextMesh totalCoinsText;

	public GameObject weaponsBlueLine;
	public GameObject weaponsRedLine;
	public GameObject powerupsBlueLine;
	public GameObject powerupsRedLine;
	public GameObject perksBlueLine;
	public GameObject perksRedLine;
	
	public TextMesh noMoneyWarningText;
	public tk2dSprite noMoneyWarningBar;

	public TextMesh userNameText;

	public GameObject waitingContainerObj;

	/// <summary>
	/// Only the values 1 and 2 are handled by the name and container checks. It indexes
	/// allHarryCtrlScripts as playerNumber - 1 but indexes each unlock's currentLevel with
	/// playerNumber itself, so those arrays need at least playerNumber + 1 entries.
	/// </summary>
	public int playerNumber = 1;
	private UIManager_endless uiScript;

	List<UIControllerSelector> allplayer1Selectors = new List<UIControllerSelector>();
	List<UIControllerSelector> allplayer2Selectors = new List<UIControllerSelector>();

	void Awake()
	{
		// Found by object name; if no such object exists, GameObject.Find returns null and this
		// line throws.
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	void OnEnable()
	{
		// Pairing this with the removal in OnDisable keeps one subscription while enabled, so
		// re-enabling the menu does not make one release call showWaitingScreen twice.
		doneButton.OnRelease += showWaitingScreen;
	}

	void OnDisable()
	{
		doneButton.OnRelease -= showWaitingScreen;
	}

	/// <summary>
	/// Runs when Done is released. It copies both players' current selector lists into new lists
	/// of this menu and installs those as the manager's containers. Then it removes this player's
	/// icons so their cursor can no longer land on them while waiting. Each press starts new lists,
	/// so pressing Done again copies the lists installed by the press before.
	/// </summary>
	void showWaitingScreen()
	{
		allplayer1Selectors = new List<UIControllerSelector>();
		allplayer2Selectors = new List<UIControllerSelector>();
		foreach(UIControllerSelector selectorScript in UIControllerManager.Instance.currentUIContainer)
		{
			allplayer1Selectors.Add(selectorScript);
		}
		foreach(UIControllerSelector selectorScript in UIControllerManager.Instance.currentUIContainerPlayer2)
		{
			allplayer2Selectors.Add(selectorScript);
		}

		UIControllerManager.Instance.currentUIContainer = allplayer1Selectors;
		UIControllerManager.Instance.currentUIContainerPlayer2 = allplayer2Selectors;
		
		if(waitingContainerObj != null)
		{
			waitingContainerObj.SetActive(true);
		}
		
		foreach (UpgradeIconEndless icon in allUpgradeIcons)
		{
			UIControllerSelector iconSelector = icon.GetComponent<UIControllerSelector>();
				
			if(playerNumber == 1
				&& UIControllerManager.Instance.currentUIContainer.Contains(iconSelector)){
				UIControllerManager.Instance.currentUIContainer.Remove(iconSelector);
			}
			
			if(playerNumber == 2
				&& UIControllerManager.Instance.currentUIContainerPlayer2.Contains(iconSelector)){
				UIControllerManager.Instance.currentUIContainerPlayer2.Remove(iconSelector);
			}
		}
	}

	public void updateAllUpgradeIcons()
	{
		// Single player shows the name from _GameCenterManager, or a fixed name in debug mode, and
		// two player shows a player label; any other mode leaves the text as it was.
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			if(!GameManager.Instance.debugMode)
			{
				userNameText.text = _GameCenterManager.Instance.getPlayerUsername();
			}else
			{
				userNameText.text = "Mr. Butcher";
			}
		}
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			if(playerNumber == 1)
				userNameText.text = "PLAYER 1";
			if(playerNumber == 2)
				userNameText.text = "PLAYER 2";
		}

		// Player 1 reads the controller at index 0, player 2 the one at index 1.
		totalCoinsText.text = LevelManager.Instance.allHarryCtrlScripts[playerNumber-1].currentLevelMoney.ToString();
		
		// This runs before the bonus pass below, so for bonus icons the lock calls there come
		// last.
		foreach (UpgradeIconEndless icon in allUpgradeIcons)
		{
			icon.updateIcon(playerNumber, this);
		}
		
		// A category counts as maxed when no regular unlock (weapons also skip none) has level 0
		// for this player, and an empty list stays true. Example: weapon levels 2, 0, 1 hit the 0,
		// break out, and leave the weapon bonus locked with the blue line shown.
		bool allWeaponsMax = true;
		foreach(EndlessWeaponUnlocks weaponUnlockScript in EndlessManager.Instance.allWeaponUnlocks)
		{
			if(weaponUnlockScript.weaponType == HarryController.weaponTypes.none || weaponUnlockScript.weaponType == HarryController.weaponTypes.bonus)
				continue;
			
			if(weaponUnlockScript.currentLevel[playerNumber] == 0)
			{
				allWeaponsMax = false;
				break;
			}
		}
		
		bool allPowerupsMax = true;
		foreach(EndlessPowerupUnlocks powerupUnlockScript in EndlessManager.Instance.allPowerupUnlocks)
		{
			if(powerupUnlockScript.powerupType == HarryController.powerupTypes.bonus)
				continue;
			
			if(powerupUnlockScript.currentLevel[playerNumber] == 0)
			{
				allPowerupsMax = false;
				break;
			}
		}
		
		bool allPerksMax = true;
		foreach(EndlessPerkUnlocks perkUnlockScript in EndlessManager.Instance.allPerkUnlocks)
		{
			if(perkUnlockScript.perkType == HarryController.perkTypes.bonus)
				continue;
			
			if(perkUnlockScript.currentLevel[playerNumber] == 0)
			{
				allPerksMax = false;
				break;
			}
		}
		
		foreach (UpgradeIconEndless icon in allUpgradeIcons)
		{
			if(icon.weaponType == HarryController.weaponTypes.bonus)
			{
				if(allWeaponsMax)
				{
					weaponsBlueLine.SetActive(false);
					weaponsRedLine.SetActive(true);
					icon.setToUnlocked();
					icon.unlockUpgrade();
				}else
				{
					weaponsBlueLine.SetActive(true);
					weaponsRedLine.SetActive(false);
					icon.setToLocked();
				}
			}
			if(icon.powerupType == HarryController.powerupTypes.bonus)
			{
				if(allPowerupsMax)
				{
					powerupsBlueLine.SetActive(false);
					powerupsRedLine.SetActive(true);
					icon.setToUnlocked();
					icon.unlockUpgrade();
				}else
				{
					powerupsBlueLine.SetActive(true);
					powerupsRedLine.SetActive(false);
					icon.setToLocked();
				}
			}
			if(icon.perkType == HarryController.perkTypes.bonus)
			{
				if(allPerksMax)
				{
					perksBlueLine.SetActive(false);
					perksRedLine.SetActive(true);
					icon.setToUnlocked();
					icon.unlockUpgrade();
				}else
				{
					perksBlueLine.SetActive(true);
					perksRedLine.SetActive(false);
					icon.setToLocked();
				}
			}
		}
	}

	public void hideAllInfoBoxes()
	{
		EndlessUpgradeMenuInfoBox[] allIconInfos = GetComponentsInChildren<EndlessUpgradeMenuInfoBox>(true);
		
		foreach (EndlessUpgradeMenuInfoBox infoBox in allIconInfos)
		{
			infoBox.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Must be run through StartCoroutine. It shows the bar at alpha 0.65 and opaque yellow text,
	/// waits, then fades both over about 1 second of Time.unscaledDeltaTime.
	/// </summary>
	public IEnumerator fadeOutNoMoneyMessage()
	{
		noMoneyWarningText.transform.parent.gameObject.SetActive(true);
		noMoneyWarningText.gameObject.SetActive(true);
		noMoneyWarningBar.gameObject.SetActive(true);
		
		noMoneyWarningBar.color = new Color(0f, 0f, 0f, 0.65f);
		noMoneyWarningText.gameObject.GetComponent<Renderer>().material.color = new Color(1f, 1f, 0f, 1f);
		
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
		
		float currentLerpValue = 0f;
		
		while(currentLerpValue < 1f)
		{
			currentLerpValue += Time.unscaledDeltaTime;
			// The bar lerps from its own current alpha while t grows, so it drops faster than
			// linear: 0.65 at t 0.1 gives 0.585, then t 0.2 gives 0.468. The text goes linearly
			// from 1 to 0.
			noMoneyWarningBar.color = new Color(0f, 0f, 0f, Mathf.Lerp(noMoneyWarningBar.color.a, 0f, currentLerpValue));
			noMoneyWarningText.gameObject.GetComponent<Renderer>().material.color = new Color(1f, 1f, 0f, Mathf.Lerp(1f, 0f, currentLerpValue));
			yield return new WaitForEndOfFrame();
		}
		
		// Only the parent is deactivated, so the next call reactivates it first, as its opening
		// lines do.
		noMoneyWarningText.transform.parent.gameObject.SetActive(false);
	}
}
