/*
 * In this step Harry can only walk. It turns off camera shake, activates Harry's state machine
 * with firing disabled, and shows the movement controls after 1.5 seconds. The current camera
 * smoothTime is saved when the step starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class State_StartLevel_harryCanWalkOnly : FSM_GameState
{
	StartLevelStateManager baseScript;
	CameraBehaviour camBehaveScript;
	float origSmoothTime;
	float slowSmoothTime = 2.5f;

	public State_StartLevel_harryCanWalkOnly ()
	{
	}

	void Awake ()
	{
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager> ();
		camBehaveScript = Camera.main.GetComponent<CameraBehaviour>();
	}
	
	public override void onActivate()
	{
		origSmoothTime = camBehaveScript.smoothTime;
		baseScript.camShakeAnim.enabled = false;
		LevelManager.Instance.harryCtrlScript.fsmManager.gameObject.SetActive(true);
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = false;
		StartCoroutine(showMovementControls());
	}

	/// <summary>
	/// smoothTime is raised to slowSmoothTime and then moved back toward the saved value over 5
	/// seconds. lerpValue grows by deltaTime / 5, so at 2.5 s the value is halfway between the two.
	/// The last line sets the exact saved value after the loop.
	/// </summary>
	IEnumerator fadeCamSmoothTime()
	{
		camBehaveScript.smoothTime = slowSmoothTime;
		float lerpValue = 0f;
		while(camBehaveScript.smoothTime > origSmoothTime){
			lerpValue += Time.deltaTime / 5f;
			camBehaveScript.smoothTime = Mathf.Lerp(slowSmoothTime, origSmoothTime, lerpValue);
			yield return new WaitForEndOfFrame();
		}
		camBehaveScript.smoothTime = origSmoothTime;
	}

	IEnumerator showMovementControls()
	{
		yield return new WaitForSeconds(1.5f);
		LevelManager.Instance.activateMovementControls(true);
	}
	
	public override void onDeactivate()
	{

	}
}
