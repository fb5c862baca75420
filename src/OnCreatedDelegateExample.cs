// This script is used in the "Example Pool 1" pool in the Hierarchy.  It shows an
// example of how to set a delegate in your code instead of in the Inspector.  This
// allows you to have a script do work on a pool after it is created.
using UnityEngine;
using PathologicalGames;

public class OnCreatedDelegateExample : MonoBehaviour
{
	/// <summary>
	/// Registered in Awake so the delegate is in place before the "Audio" pool is created.
	/// PoolManager then calls RunMe with that pool.
	/// </summary>
	void Awake()
	{
		//Assign RunMe below as a delegate to run after the pool has been created.
		PoolManager.Pools.AddOnCreatedDelegate("Audio", RunMe);
	}
	
	/// <summary>
	/// Set this as a delegate of SpawnPool.onCreated()
	/// </summary>
	/// <param name="pool"></param>
	public void RunMe(SpawnPool pool)
	{
		Debug.Log("Delegate ran for pool "+pool.poolName);
	}
}
