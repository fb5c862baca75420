// Stand-in for PathologicalGames' PoolManager: the pools by name (PoolManager.Pools) and the
// delegates that run when a pool of a given name is created. No inspector set-up, preloading or
// culling.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		public delegate void OnCreatedDelegate(SpawnPool pool);

		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
				throw new KeyNotFoundException("PoolManager: no pool named '" + poolName + "'");
			}
		}

		// Runs the delegate when a pool of that name is created (pools made before are not re-run).
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
		{
			OnCreatedDelegate d;
			onCreated.TryGetValue(poolName, out d);
			onCreated[poolName] = d + createdDelegate;
		}

		internal void Add(SpawnPool pool)
		{
			SpawnPool old;
			if (pools.TryGetValue(pool.poolName, out old) && old != null && old != pool)
				Debug.LogError("PoolManager: a pool named '" + pool.poolName + "' already exists");
			pools[pool.poolName] = pool;
			OnCreatedDelegate d;
			if (onCreated.TryGetValue(pool.poolName, out d) && d != null) d(pool);
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool current;
			if (pools.TryGetValue(pool.poolName, out current) && ReferenceEquals(current, pool)) pools.Remove(pool.poolName);
		}
	}
}
