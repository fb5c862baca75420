using UnityEngine;
using PathologicalGames;

/// <summary>
/// A disc the scientist throws in the tutorial: it flies (falling by gravity, if any) until its
/// life time is over. A bullet breaks it: isDestroyed is raised for the lesson that counts them.
/// </summary>
public class DiscBehavioiur : MonoBehaviour {

	public delegate void DiscEvent();
	public static event DiscEvent isDestroyed;

	public float gravity = 0f;
	public float lifeTime = 4f;

	private string poolName;
	private Vector3 velocity;
	private float lifeTimer;
	private bool isBroken;

	public void throwDisc(string inputPoolName, Vector3 inputVelocity) {
		poolName = inputPoolName;
		velocity = inputVelocity;
		lifeTimer = lifeTime;
		isBroken = false;
	}

	void Update() {
		velocity = new Vector3(velocity.x, velocity.y - gravity * Time.deltaTime, velocity.z);
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x + velocity.x * Time.deltaTime, pos.y + velocity.y * Time.deltaTime, pos.z);

		lifeTimer -= Time.deltaTime;
		if(lifeTimer <= 0f) {
			PoolManager.Pools[poolName].Despawn(transform);
		}
	}

	void OnTriggerEnter(Collider coll) {
		if(isBroken || coll.tag != "bullet") {
			return;
		}

		BulletBehaviour bulletScript = coll.GetComponent<BulletBehaviour>();
		if(bulletScript.isSpent) {
			return;
		}
		isBroken = true;
		bulletScript.hitTarget();

		if(isDestroyed != null) {
			isDestroyed();
		}
		PoolManager.Pools[poolName].Despawn(transform);
	}
}
