using UnityEngine;

/// <summary>
/// Moves the player along x at the current speed in the current direction, stopping at walls, and
/// tells the tutorial when the player walks into one of its trigger zones.
/// </summary>
public class HarryMovement : MonoBehaviour {

	public delegate void HarryMovementEvent();
	public static event HarryMovementEvent touchedTriggerDash;
	public static event HarryMovementEvent touchedTriggerTalkToScientist;

	public CharCollBehaviour charCollScript;
	public Transform spawningPos;
	public Transform targetPos;

	public float gravity = -1500f;
	public float speedUpMultiplier = 1.8f;

	[HideInInspector] public Vector3 moveDirection = new Vector3(1, 0, 0);
	[HideInInspector] public float currentXSpeed;
	[HideInInspector] public float currentYSpeed;
	[HideInInspector] public bool hasTouchedTargetPos;
	[HideInInspector] public bool isAgainstWallBool;

	private HarryController harryCtrlScript;

	void Awake() {
		harryCtrlScript = GetComponent<HarryController>();
		if(charCollScript == null) {
			charCollScript = GetComponentInChildren<CharCollBehaviour>();
		}
	}

	/// <summary>
	/// The walking speed set for the level, faster while the speed-up powerup is on.
	/// </summary>
	public float getCurrentWalkingSpeed() {
		float walkingSpeed = SettingsManager.Instance.harryWalkingSpeed;
		if(harryCtrlScript.speedUpPowerupIsOn) {
			walkingSpeed *= speedUpMultiplier;
		}
		return walkingSpeed;
	}

	/// <summary>
	/// One frame of movement, speedFactor times the current x speed. A wall on that side stops the
	/// move and sets isAgainstWallBool.
	/// </summary>
	public void moveCharacter(int speedFactor) {
		float directionX = moveDirection.x;
		if(directionX == 0f || currentXSpeed == 0f) {
			return;
		}

		if(!charCollScript.canMoveToSide(new Vector3(directionX, 0.5f, 0))) {
			isAgainstWallBool = true;
			return;
		}

		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x + directionX * currentXSpeed * speedFactor * Time.deltaTime, pos.y, pos.z);
	}

	void OnTriggerEnter(Collider coll) {
		if(coll.tag == "triggerDash" && touchedTriggerDash != null) {
			touchedTriggerDash();
		}

		if(coll.tag == "triggerTalkToScientist" && touchedTriggerTalkToScientist != null) {
			touchedTriggerTalkToScientist();
		}
	}
}
