using UnityEngine;
using System.Collections;
using PathologicalGames;

//
//	If you want to test this script, you must first:
//		1. Attach this script to any GameObject in the sample scene.
//		2. Assign a Pool on that GameObject.
//		3. Assign the AudioSource prefab to be spawned (assign your own from the TestData
//			Prefabs dir or create another empty SpawnPool)
//
public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;
	private SpawnPool pool;
	public float spawnInterval = 2;
	
	private void Start()
	{
		// The SpawnPool must be on this same GameObject.
		pool = this.GetComponent<SpawnPool>();
		
		// Must use a coroutine to toggle the spawning	
		StartCoroutine(Spawner());
	}
	
	private IEnumerator Spawner()
	{
		while (true)
		{
			AudioSource inst = pool.Spawn(prefab, transform.position, transform.rotation);
			// Each spawned copy gets a random pitch between 0.7 and 1.4, so repeated sounds
			// differ.
			inst.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
