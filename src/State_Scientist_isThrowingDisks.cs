using UnityEngine;
using PathologicalGames;

/// <summary>
/// Weapon and powerup lessons: the scientist throws a disc toward the player every throwInterval
/// seconds for him to shoot, until a lesson calls him back to chatting.
/// </summary>
public class State_Scientist_isThrowingDisks : FSM_GameState {

	public string discPoolName = "enemies";
	public string discPrefabName = "disc";
	public float throwInterval = 1.5f;
	public float throwSpeedX = 300f;
	public float throwSpeedY = 0f;
	public Vector3 throwOffset = new Vector3(0, 0, 0);

	private Scientist_Base		scientistScript;
	private float				throwTimer;
	
	void Awake() {
		scientistScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}
	
	void Update () {
		throwTimer -= Time.deltaTime;
		if(throwTimer <= 0f) {
			throwTimer = throwInterval;
			throwDisc();
		}
	}
	
	void throwDisc() {
		scientistScript.setAnimState(Scientist_Base.animStates.isThrowing);
		
		Vector3 pos = scientistScript.transform.position;
		float direction = LevelManager.Instance.harryCtrlScript.transform.position.x < pos.x ? -1f : 1f;
		Vector3 throwPos = new Vector3(pos.x + direction * throwOffset.x, pos.y + throwOffset.y, pos.z + throwOffset.z);
		
		SpawnPool discPool = PoolManager.Pools[discPoolName];
		Transform discTransform = discPool.Spawn(discPool.prefabs[discPrefabName], throwPos, Quaternion.identity);
		discTransform.GetComponent<DiscBehavioiur>().throwDisc(discPoolName, new Vector3(direction * throwSpeedX, throwSpeedY, 0));
	}
	
	override public void onActivate() {
		throwTimer = 0f;
	}
	
	override public void onDeactivate() {
	}
}
