using UnityEngine;
using System.Collections;
using PathologicalGames;

//
//	If you want to test this script, you must first:
//		1. Attach this script to the 'Audio' Pool on the 'PoolManagers' GameObject.
//		2. Assign a Pool on that GameObject.
//		3. Assign the Particle prefab to be spawned.
//
public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1;
	
	private void Start()
	{
		// Must use a coroutine to toggle the spawning	
		StartCoroutine(ParticleSpawner());
	}
	
	private IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// The pool is looked up by name on every spawn, so poolName must match an existing
			// pool. One system spawns every spawnInterval seconds.
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
