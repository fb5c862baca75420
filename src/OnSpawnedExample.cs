// This script is used in the "Example Pool 1" pool in the Hierarchy.
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Needs no registration. The pool sends OnSpawned and OnDespawned to the instance as messages, so
/// private methods are found by name.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// After spawning, all spawning methods will check for a method called
	/// OnSpawned and sends the message to the spawned instance if it exists.
	/// </summary>
	/// <param name='pool'>The pool that spawned this instance</param>
	private void OnSpawned(SpawnPool pool)
	{
		Debug.Log(string.Format(
			"OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.",
			name, pool.poolName));
	}

	/// <summary>
	/// Before despawning, all despawning methods will look for a method
	/// called OnDeSpawned and send the message immediately.
	/// </summary>
	/// <param name='pool'>The pool that picked up this instance</param>
	private void OnDespawned(SpawnPool pool)
	{
		Debug.Log(string.Format(
			"OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.",
			name, pool.poolName));
	}

}
