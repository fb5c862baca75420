/*
 * One CameraShake lives per scene, reached through Instance. startShake arms a countdown that
 * Update spends in unscaled time, so the shake also runs while the game is paused; stopShake or
 * the countdown's end puts the object back at restPos.
 */
using UnityEngine;

/// <summary>
/// Shakes its object (the camera's parent) around its resting local position: each frame a random
/// offset within the strength, fading out over the time.
/// </summary>
public class CameraShake : MonoBehaviour {

	public static CameraShake Instance { get; private set; }

	private Vector3 restPos;
	private Vector3 shakeStrength;
	private float shakeTime;
	private float shakeTimeLeft;

	void Awake() {
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		restPos = transform.localPosition;
	}

	public void startShake(Vector3 strength, float time) {
		// The rest position is taken only when no shake runs, because mid-shake the local position
		// still holds an offset that the next shake would treat as rest.
		if(shakeTimeLeft <= 0f) {
			restPos = transform.localPosition;
		}
		shakeStrength = strength;
		shakeTime = time;
		shakeTimeLeft = time;
	}

	public void stopShake() {
		if(shakeTimeLeft > 0f) {
			shakeTimeLeft = 0f;
			transform.localPosition = restPos;
		}
	}

	void Update() {
		if(shakeTimeLeft <= 0f) {
			return;
		}
		shakeTimeLeft -= Time.unscaledDeltaTime;
		if(shakeTimeLeft <= 0f) {
			transform.localPosition = restPos;
			return;
		}
		// fade falls from 1 to 0, e.g. time 0.5 with 0.25 left shakes at half strength.
		float fade = shakeTimeLeft / shakeTime;
		transform.localPosition = new Vector3(restPos.x + Random.Range(-shakeStrength.x, shakeStrength.x) * fade,
		                                      restPos.y + Random.Range(-shakeStrength.y, shakeStrength.y) * fade,
		                                      restPos.z + Random.Range(-shakeStrength.z, shakeStrength.z) * fade);
	}
}
