using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A portal: on a call it shows its alert circle, opens, sends out the enemies by name from its
/// pool (each one distBetweenEnemies away from the one before, the group repeated repeatWave
/// times) and closes. The portal of the level's last wave tells WaveManager when it is done.
/// </summary>
public class PortalSpawner : MonoBehaviour {

	public string poolName = "enemies";
	public GameObject alertCircle;
	public GameObject alertCircleHard;
	public tk2dSpriteAnimator portalAnim;
	public float alertTime = 1.5f;
	public int hardFromDifficulty = 3;

	[HideInInspector] public bool portalIsOpen;
	[HideInInspector] public string enemyToSpawnString = string.Empty;

	private int openCalls;

	/// <summary>
	/// Called by WaveManager with the attributes of the level file's portal node.
	/// </summary>
	public void initialize(int enemiesToSpawn, float distBetweenEnemies, int repeatWave, float repeatWaveAfterDist, string enemyType, int stageSize, string weaponType, int spawnDir, bool isLastWave) {
		enemyToSpawnString = enemyType;
		StartCoroutine(spawnEnemies(enemiesToSpawn, distBetweenEnemies, repeatWave, repeatWaveAfterDist, enemyType, stageSize, weaponType, spawnDir, isLastWave, alertCircle));
	}

	/// <summary>
	/// Called by EndlessWaves with the attributes of the wave file's option; a hard difficulty
	/// shows the hard alert circle.
	/// </summary>
	public void initializeForEndless(int enemiesToSpawn, float distBetweenEnemies, int repeatWave, float repeatWaveAfterDist, string enemyType, int stageSize, int spawnDir, int difficulty) {
		enemyToSpawnString = enemyType;
		GameObject currentAlertCircle = difficulty >= hardFromDifficulty ? alertCircleHard : alertCircle;
		StartCoroutine(spawnEnemies(enemiesToSpawn, distBetweenEnemies, repeatWave, repeatWaveAfterDist, enemyType, stageSize, "none", spawnDir, false, currentAlertCircle));
	}

	IEnumerator spawnEnemies(int enemiesToSpawn, float distBetweenEnemies, int repeatWave, float repeatWaveAfterDist, string enemyType, int stageSize, string weaponType, int spawnDir, bool isLastWave, GameObject currentAlertCircle) {
		openCalls++;
		currentAlertCircle.SetActive(true);
		yield return new WaitForSeconds(alertTime);
		currentAlertCircle.SetActive(false);

		portalIsOpen = true;
		SpriteHelper.playClip(portalAnim, "Portal_Open");

		SpawnPool enemyPool = PoolManager.Pools[poolName];
		Transform lastEnemy = null;
		for(int group = 0; group <= repeatWave; group++) {
			for(int i = 0; i < enemiesToSpawn; i++) {
				// The next enemy waits until the one before has walked far enough (or is gone).
				float distance = (i == 0 && group > 0) ? repeatWaveAfterDist : distBetweenEnemies;
				while(lastEnemy != null && lastEnemy.gameObject.activeInHierarchy && Mathf.Abs(lastEnemy.position.x - transform.position.x) < distance) {
					yield return null;
				}

				lastEnemy = enemyPool.Spawn(enemyPool.prefabs[enemyType], transform.position, Quaternion.identity);
				lastEnemy.gameObject.tag = "enemy";
				lastEnemy.GetComponent<EnemyBehaviour>().initialize(poolName, spawnDir, stageSize, weaponType);
			}
		}

		openCalls--;
		if(openCalls == 0) {
			portalIsOpen = false;
			SpriteHelper.playClip(portalAnim, "Portal_Close");
		}

		if(isLastWave) {
			WaveManager.Instance.lastWaveSpawned = true;
		}
	}
}
