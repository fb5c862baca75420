using UnityEngine;

/// <summary>
/// Main camera follow: eases its x toward player one, taking about smoothTime seconds to catch up.
/// </summary>
public class CameraBehaviour : MonoBehaviour {

	public float smoothTime = 0.3f;

	void LateUpdate() {
		Vector3 pos = transform.position;
		float targetX = LevelManager.Instance.harryCtrlScript.transform.position.x;
		float newX = Mathf.Lerp(pos.x, targetX, Mathf.Clamp(Time.deltaTime / smoothTime, 0f, 1f));
		transform.position = new Vector3(newX, pos.y, pos.z);
	}
}
