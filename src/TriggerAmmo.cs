using UnityEngine;
using PathologicalGames;

/// <summary>
/// The player's weapon, on a child of the player at the muzzle: each shoot() call while the
/// weapon is ready spawns a bullet tagged "bullet" from the bullet pool, flying the way the player
/// faces. Fire rate, damage and piercing follow the player's weapon type.
/// </summary>
public class TriggerAmmo : MonoBehaviour {

	public string bulletPoolName = "bullets";
	public string bulletPrefabName = "bullet";
	public float bulletSpeed = 2500f;
	public AudioSource shotSFX;
	public AudioSource gatlingIdleSFX;

	[HideInInspector] public bool weaponDamagePowerupIsOn;
	[HideInInspector] public float fireInterval = 0.15f;
	[HideInInspector] public int bulletDamage = 1;
	[HideInInspector] public bool bulletsPierce;

	private HarryController harryCtrlScript;
	private float fireTimer;
	private AudioSource currentGatlingIdleSFX;
	private BulletBehaviour currentRailGunBullet;

	void Awake() {
		harryCtrlScript = transform.parent.GetComponent<HarryController>();
	}

	void Start() {
		getSettingsManagerSettings();
	}

	void Update() {
		if(fireTimer > 0f) {
			fireTimer -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Takes the weapon values for the player's current weapon type, and makes it the weapon type
	/// of the settings that the fireballs read.
	/// </summary>
	public void getSettingsManagerSettings() {
		SettingsManager.weaponTypes settingsWeaponType;
		if(System.Enum.TryParse(harryCtrlScript.currentWeaponType.ToString(), out settingsWeaponType)) {
			SettingsManager.Instance.currentWeaponType = settingsWeaponType;
		}
		bulletsPierce = false;
		switch(harryCtrlScript.currentWeaponType) {
			case HarryController.weaponTypes.gatlingGun:
				fireInterval = 0.06f;
				bulletDamage = 1;
				break;
			case HarryController.weaponTypes.rocketLauncher:
				fireInterval = 0.5f;
				bulletDamage = 4;
				break;
			case HarryController.weaponTypes.railGun:
				fireInterval = 0.8f;
				bulletDamage = 3;
				bulletsPierce = true;
				break;
			case HarryController.weaponTypes.lightningGun:
				fireInterval = 0.2f;
				bulletDamage = 2;
				break;
			default:
				fireInterval = 0.15f;
				bulletDamage = 1;
				break;
		}
	}

	public void shoot() {
		if(fireTimer > 0f) {
			return;
		}
		fireTimer = fireInterval;

		if(harryCtrlScript.currentWeaponType == HarryController.weaponTypes.gatlingGun && currentGatlingIdleSFX == null) {
			currentGatlingIdleSFX = SoundManager.Instance.playSoundSFX(gatlingIdleSFX, true, 0f, transform.position);
		}
		SoundManager.Instance.playSoundSFX(shotSFX, false, 0.05f, transform.position);

		// The muzzle sits on the side the player faces.
		float direction = harryCtrlScript.spriteDirection;
		Vector3 harryPos = harryCtrlScript.transform.position;
		Vector3 muzzlePos = new Vector3(harryPos.x + direction * Mathf.Abs(transform.localPosition.x), transform.position.y, transform.position.z);

		SpawnPool bulletPool = PoolManager.Pools[bulletPoolName];
		Transform bulletTransform = bulletPool.Spawn(bulletPool.prefabs[bulletPrefabName], muzzlePos, Quaternion.identity);
		bulletTransform.gameObject.tag = "bullet";

		BulletBehaviour bulletScript = bulletTransform.GetComponent<BulletBehaviour>();
		bulletScript.fire(harryCtrlScript, bulletPoolName, direction * bulletSpeed, weaponDamagePowerupIsOn ? bulletDamage * 2 : bulletDamage, bulletsPierce);

		if(bulletsPierce) {
			currentRailGunBullet = bulletScript;
		}
	}

	public void releaseFireInit() {
		fireTimer = 0f;
		deleteGatlingIdleSound();
	}

	/// <summary>
	/// Removes the rail gun's beam that is still flying.
	/// </summary>
	public void deleteRailGun() {
		if(currentRailGunBullet != null && currentRailGunBullet.gameObject.activeSelf) {
			currentRailGunBullet.despawn();
		}
		currentRailGunBullet = null;
	}

	public void deleteGatlingIdleSound() {
		if(currentGatlingIdleSFX != null) {
			SoundManager.Instance.despawnSound(currentGatlingIdleSFX, "soundsSFX");
			currentGatlingIdleSFX = null;
		}
	}
}
