/*
 * A pooled projectile loses a hit point for each object tagged "bullet" it touches. When the hit
 * points run out, it turns off its own collision and the child animator's, stops the animator's
 * rigidbody, hides its particles and plays a burst clip. When that clip completes, its parent
 * transform goes back to the "effects" pool. OnSpawned reverses the shutdown when the object is
 * reused. While the rail gun is selected, each hit may also spawn a lightning muzzle effect near
 * the fireball.
 */
using UnityEngine;
using PathologicalGames;

public class FireBallCollider : MonoBehaviour
{
	public tk2dSpriteAnimator anim;
	public ParticleSystem particles;
	public int hitPoints = 2;
	private int startHitPoints;

	void Awake(){
		// The inspector value is saved once so that OnSpawned can restore it each time the pooled
		// object is reused.
		startHitPoints = hitPoints;
	}

	/// <summary>
	/// Pool respawn hook: what destroyFireBall turned off is turned back on here, and the hit points
	/// start again.
	/// </summary>
	void OnSpawned(){
		hitPoints = startHitPoints;
		GetComponent<Collider>().enabled = true;
		anim.GetComponent<Collider>().enabled = true;
		anim.GetComponent<Rigidbody>().detectCollisions = true;
		particles.gameObject.SetActive(true);
	}

	public virtual void OnTriggerEnter( Collider coll ){
		if(coll.tag == "bullet"){
			hitPoints--;
			if(hitPoints <= 0){
				destroyFireBall();
			}
			// This runs after destroyFireBall as well, so the hit that ends the fireball can still
			// spawn the effect.
			doRailgunEffect();
		}
	}

	void destroyFireBall(){
		anim.GetComponent<Collider>().enabled = false;
		GetComponent<Collider>().enabled = false;
		Rigidbody myRigidbody = anim.GetComponent<Rigidbody>();
		myRigidbody.useGravity = false;
		myRigidbody.detectCollisions = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;
		particles.gameObject.SetActive(false);
		SpriteHelper.playClip(anim, "Lava_Bubble_Burst_Air");
		// Despawning waits for the burst clip to end. The handler then clears itself, so a later
		// clip on the same animator does not despawn the pooled parent a second time.
		anim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
			PoolManager.Pools["effects"].Despawn(transform.parent);
			anim.AnimationCompleted = null;
		};
	}

	void doRailgunEffect(){
		// Random.value above 0.92 gives about an 8% chance per counted hit.
		if(SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun && Random.value > 0.92f){
			// The effect sits at the fireball's x and y, offset 100 units along z.
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 100f);
			Transform pref;
			if(LevelManager.Instance.harryCtrlScript.triggerScript.weaponDamagePowerupIsOn){
				pref = PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzleDouble"];
			}else{
				pref = PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzle"];
			}
			Transform spawnedMuzzle = PoolManager.Pools["effects"].Spawn(pref, pos, Quaternion.identity);
			spawnedMuzzle.transform.localScale = new Vector3(2f, 2f, 2f);
		}
	}

	public virtual void OnTriggerStay( Collider coll ){
		// With the rail gun, every physics step that a bullet stays inside costs a hit point. With
		// hitPoints at 2, the entering step plus one stay step are enough to destroy the fireball.
		if(coll.tag == "bullet" && SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){
			hitPoints--;
			if(hitPoints <= 0){
				destroyFireBall();
			}
			doRailgunEffect();
		}
	}
}
