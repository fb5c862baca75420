using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutine waits that do not depend on Time.timeScale.
/// </summary>
public static class CoroutineUtil
{
	// Waits in real time, so it also ends while the game is paused with a time scale of 0.
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float endTime = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
	}
}
