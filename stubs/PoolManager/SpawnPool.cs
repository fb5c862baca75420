// Stand-in for PathologicalGames' SpawnPool: a component on a GameObject that registers it in
// PoolManager.Pools by name (poolName, else the object's name without a trailing "Pool"). Spawn
// clones a prefab with Object.Instantiate, or reuses a despawned clone of it, places it, parents it
// under the pool, activates it and sends it and its children OnSpawned(pool); Despawn sends OnDespawned(pool) and
// deactivates it. Spawned AudioSources and ParticleSystems are played and despawned when they stop.
// The host lists the prefabs known by name in prefabList (stub-only); others join on first spawn.
// No preloading, limits or culling.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<Transform> prefabList = new List<Transform>();

		readonly PrefabsDict prefabDict = new PrefabsDict();
		readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
		readonly Dictionary<Transform, Transform> prefabOfSpawned = new Dictionary<Transform, Transform>();
		readonly Dictionary<Transform, int> spawnSerial = new Dictionary<Transform, int>();
		int made, spawns;

		public PrefabsDict prefabs { get { return prefabDict; } }

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = gameObject.name.EndsWith("Pool") ? gameObject.name.Substring(0, gameObject.name.Length - 4) : gameObject.name;
			foreach (Transform prefab in prefabList) if (prefab != null) prefabDict.Add(prefab);
			PoolManager.Pools.Add(this);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!prefabDict.Contains(prefab)) prefabDict.Add(prefab);
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<Transform>();
			free.RemoveAll(t => t == null);
			Transform inst;
			if (free.Count > 0)
			{
				inst = free[0];
				free.RemoveAt(0);
				inst.position = pos;
				inst.rotation = rot;
			}
			else
			{
				inst = ((GameObject)Object.Instantiate(prefab.gameObject, pos, rot, transform)).transform;
				inst.name = prefab.name + (++made).ToString("000");
			}
			prefabOfSpawned[inst] = prefab;
			spawnSerial[inst] = ++spawns;
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			AudioSource inst = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
			inst.Play();
			StartCoroutine(DespawnWhenDone(inst.transform, spawns, () => inst.isPlaying));
			return inst;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			ParticleSystem inst = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
			inst.Play();
			StartCoroutine(DespawnWhenDone(inst.transform, spawns, () => inst.IsAlive(true)));
			return inst;
		}

		public void Despawn(Transform instance)
		{
			Transform prefab;
			if (instance == null || !prefabOfSpawned.TryGetValue(instance, out prefab))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
				return;
			}
			prefabOfSpawned.Remove(instance);
			instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			if (instance.parent != transform) instance.parent = transform;
			despawned[prefab].Add(instance);
		}

		public void Despawn(Transform instance, float seconds)
		{
			if (instance == null || !prefabOfSpawned.ContainsKey(instance)) Despawn(instance);
			else StartCoroutine(DespawnAfter(instance, spawnSerial[instance], seconds));
		}

		IEnumerator DespawnAfter(Transform instance, int serial, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (StillSpawned(instance, serial)) Despawn(instance);
		}

		IEnumerator DespawnWhenDone(Transform instance, int serial, System.Func<bool> running)
		{
			yield return null;
			while (StillSpawned(instance, serial) && running()) yield return null;
			if (StillSpawned(instance, serial)) Despawn(instance);
		}

		// The same spawn of the instance is still out (not despawned, reused or destroyed since).
		bool StillSpawned(Transform instance, int serial)
		{
			return instance != null && prefabOfSpawned.ContainsKey(instance) && spawnSerial[instance] == serial;
		}
	}

	// The pool's prefabs by name.
	public class PrefabsDict
	{
		readonly Dictionary<string, Transform> byName = new Dictionary<string, Transform>();

		public Transform this[string prefabName]
		{
			get
			{
				Transform t;
				if (byName.TryGetValue(prefabName, out t)) return t;
				throw new KeyNotFoundException("SpawnPool: no prefab named '" + prefabName + "'");
			}
		}

		internal bool Contains(Transform prefab) { Transform t; return byName.TryGetValue(prefab.name, out t) && t == prefab; }
		internal void Add(Transform prefab) { byName[prefab.name] = prefab; }
	}
}
