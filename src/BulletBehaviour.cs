using UnityEngine;
using PathologicalGames;

/// <summary>
/// A pooled bullet: flies along x until it hits a wall or its life time is over, then goes back
/// to its pool. Whatever it hits reads its owner and damage.
/// </summary>
public class BulletBehaviour : MonoBehaviour {

	public float lifeTime = 2f;

	[HideInInspector] public HarryController ownerCtrlScript;
	[HideInInspector] public int damage = 1;
	[HideInInspector] public bool piercesTargets;
	[HideInInspector] public bool isSpent;

	private string poolName;
	private float speedX;
	private float lifeTimer;

	public void fire(HarryController owner, string inputPoolName, float inputSpeedX, int inputDamage, bool inputPierces) {
		ownerCtrlScript = owner;
		poolName = inputPoolName;
		speedX = inputSpeedX;
		damage = inputDamage;
		piercesTargets = inputPierces;
		isSpent = false;
		lifeTimer = lifeTime;
	}

	void Update() {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x + speedX * Time.deltaTime, pos.y, pos.z);

		lifeTimer -= Time.deltaTime;
		if(lifeTimer <= 0f) {
			despawn();
		}
	}

	void OnTriggerEnter(Collider coll) {
		if(coll.tag == "wall") {
			despawn();
		}
	}

	/// <summary>
	/// Called by a target it hit: a piercing bullet flies on, any other goes back to the pool.
	/// </summary>
	public void hitTarget() {
		if(!piercesTargets) {
			despawn();
		}
	}

	public void despawn() {
		if(isSpent) {
			return;
		}
		isSpent = true;
		PoolManager.Pools[poolName].Despawn(transform);
	}
}
