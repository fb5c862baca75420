using UnityEngine;
using System.Collections;

/// <summary>
/// Jitters the panel's local y between shakeMin and shakeMax every 0.02 to 0.035 seconds, for as
/// long as it is active.
/// </summary>
public class infoPanelShaker : MonoBehaviour
{
	public float shakeMin = 5;
	public float shakeMax = 30;

	// Starts again each time the panel is turned on
	void OnEnable ()
	{
		StartCoroutine(startShaking());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator startShaking()
	{
		yield return new WaitForSeconds(Random.Range(0.02f, 0.035f));
		transform.localPosition = new Vector3(0, Random.Range(shakeMin, shakeMax), 0);
		// Restarts itself instead of looping, so each step begins a new coroutine.
		StartCoroutine(startShaking());
	}
}
