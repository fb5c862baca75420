using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Play settings shared by every scene: pause flag, walking speed, powerup meter gain and the
/// totals that the bought upgrades give. The first instance survives scene loads.
/// </summary>
public class SettingsManager : MonoBehaviour
{
	public static SettingsManager Instance { get; private set; }

	public float powerupMeterAdd = 0.05f;
	public ObscuredFloat harryWalkingSpeed = 650f;
	public weaponTypes currentWeaponType;

	[HideInInspector] public bool pauseIsOn;
	// Unlock level of each upgrade, indexed by (int)GameManager.upgradeables.
	[HideInInspector] public int[] upgradeTotals = new int[System.Enum.GetValues(typeof(GameManager.upgradeables)).Length];

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	// Adds up the unlock levels that GameManager holds for this upgrade, over weapons and powerups.
	public void updateUpgradeTotals(GameManager.upgradeables upgrade)
	{
		int total = 0;

		foreach (WeaponUnlocks x in GameManager.Instance.allWeaponUnlocks)
		{
			if (x.upgradeType == upgrade)
			{
				total += x.currentLevel;
			}
		}

		foreach (PowerupUnlocks x in GameManager.Instance.allPowerupUnlocks)
		{
			if (x.upgradeType == upgrade)
			{
				total += x.currentLevel;
			}
		}

		upgradeTotals[(int)upgrade] = total;
	}

	public enum weaponTypes { machineGun, railGun, rocketLauncher, gatlingGun, lightningGun };
}
