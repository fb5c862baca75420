using UnityEngine;
using PathologicalGames;

/// <summary>
/// Placeholder enemy, spawned by a portal from its pool and tagged "enemy": walks along x, turns
/// at walls and at the player, stops while freeze is on. Bullets take its hit points; the last
/// one kills it for the bullet's owner, who may pick up the weapon it carried.
/// </summary>
public class EnemyBehaviour : MonoBehaviour {

	public float walkSpeed = 200f;
	public int hitPointsPerStage = 1;
	public int scoreValue = 100;

	[HideInInspector] public int hitPoints = 1;
	[HideInInspector] public string dropWeaponType = string.Empty;

	private string poolName;
	private float direction = 1f;
	private bool isDead;

	/// <summary>
	/// Set by the portal right after the spawn. spawnDir below 0 walks left, above 0 right, 0
	/// toward player one; stageSize multiplies the hit points.
	/// </summary>
	public void initialize(string inputPoolName, int spawnDir, int stageSize, string weaponType) {
		poolName = inputPoolName;
		hitPoints = hitPointsPerStage * Mathf.Clamp(stageSize, 1, 100);
		dropWeaponType = weaponType;
		isDead = false;

		if(spawnDir == 0) {
			direction = LevelManager.Instance.harryCtrlScript.transform.position.x < transform.position.x ? -1f : 1f;
		} else {
			direction = spawnDir < 0 ? -1f : 1f;
		}
	}

	void Update() {
		if(LevelManager.Instance.freezeIsOn) {
			return;
		}
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x + direction * walkSpeed * Time.deltaTime, pos.y, pos.z);
	}

	void OnTriggerEnter(Collider coll) {
		if(isDead) {
			return;
		}

		if(coll.tag == "bullet") {
			BulletBehaviour bulletScript = coll.GetComponent<BulletBehaviour>();
			if(!bulletScript.isSpent) {
				hitPoints -= bulletScript.damage;
				bulletScript.hitTarget();
				if(hitPoints <= 0) {
					callDeath(bulletScript.ownerCtrlScript);
				}
			}
		}

		// Walls and the player send it back the other way.
		if(coll.tag == "wall" || coll.GetComponent<HarryController>() != null) {
			direction = coll.transform.position.x < transform.position.x ? 1f : -1f;
		}
	}

	public void callDeath(HarryController killerCtrlScript) {
		if(isDead) {
			return;
		}
		isDead = true;
		killerCtrlScript.enemyKilled(this);

		if(dropWeaponType != string.Empty && dropWeaponType != "none" && System.Enum.IsDefined(typeof(HarryController.weaponTypes), dropWeaponType)) {
			killerCtrlScript.currentWeaponType = (HarryController.weaponTypes)System.Enum.Parse(typeof(HarryController.weaponTypes), dropWeaponType);
			killerCtrlScript.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(killerCtrlScript);
		}

		PoolManager.Pools[poolName].Despawn(transform);
	}
}
