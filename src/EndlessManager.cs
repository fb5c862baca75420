using UnityEngine;

/// <summary>
/// Owner of an endless level: holds its wave script, the health gain per wave and the upgrades of
/// the endless menu, and ends each wave once its last subwave has spawned and every enemy is gone.
/// </summary>
public class EndlessManager : MonoBehaviour
{
	public static EndlessManager Instance { get; private set; }

	public EndlessWaves waveScript;
	public int addHealthPerWave = 1;
	public int addHealthPerWaveClamp = 5;

	public EndlessWeaponUnlocks[] allWeaponUnlocks;
	public EndlessPowerupUnlocks[] allPowerupUnlocks;
	public EndlessPerkUnlocks[] allPerkUnlocks;

	private bool waveEndCalled;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		// A new wave clears lastSubWaveSpawned, which lets the next wave end once too.
		if (!waveScript.lastSubWaveSpawned)
		{
			waveEndCalled = false;
			return;
		}

		// callEndOfWaveEvent does nothing while a portal is open or the waves are paused, so the
		// call waits for those as well.
		if (waveEndCalled || waveScript.pauseIsOn || waveScript.isAnyPortalOpen())
		{
			return;
		}

		if (GameObject.FindGameObjectsWithTag("enemy").Length == 0)
		{
			waveEndCalled = true;
			waveScript.callEndOfWaveEvent();
		}
	}

	// True when a player in the game has the coins for an upgrade that player does not own yet.
	public bool upgradeIsAvaiable()
	{
		int numberOfPlayers = GameManager.Instance.currentPlayers == GameManager.players.twoPlayer ? 2 : 1;
		int playerNumber = 1;

		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
		{
			if (playerNumber > numberOfPlayers)
			{
				break;
			}

			int coins = harryCtrlScript.currentLevelMoney;

			foreach (EndlessWeaponUnlocks x in allWeaponUnlocks)
			{
				if (x.weaponType != HarryController.weaponTypes.none && x.weaponType != HarryController.weaponTypes.bonus && x.currentLevel[playerNumber] == 0 && x.price <= coins)
					return true;
			}

			foreach (EndlessPowerupUnlocks x in allPowerupUnlocks)
			{
				if (x.powerupType != HarryController.powerupTypes.bonus && x.currentLevel[playerNumber] == 0 && x.price <= coins)
					return true;
			}

			foreach (EndlessPerkUnlocks x in allPerkUnlocks)
			{
				if (x.perkType != HarryController.perkTypes.bonus && x.currentLevel[playerNumber] == 0 && x.price <= coins)
					return true;
			}

			playerNumber++;
		}

		return false;
	}
}
