/*
 * This is the intro step. With camera shake and the camera script turned off, it plays
 * "introAnimation", hides both big mover objects and disables touch controls. Leaving the step
 * hides the skip buttons and the logo.
 */
using UnityEngine;

public class State_StartLevel_isPlayingIntro : FSM_GameState
{
	StartLevelStateManager baseScript;

	public State_StartLevel_isPlayingIntro ()
	{
	}

	void Awake ()
	{
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager> ();
	}
	
	public override void onActivate()
	{
		baseScript.camShakeAnim.enabled = false;
		baseScript.cameraScript.enabled = false;
		
		baseScript.introAnimCtrl.Play("introAnimation");
		UIManager.Instance.bigHarryMoverObj.SetActive(false);
		UIManager.Instance.bigScientistMoverObj.SetActive(false);
		LevelManager.Instance.activateTouchControls(false);
	}
	
	public override void onDeactivate()
	{
		baseScript.skipIntroWideBtn.gameObject.SetActive(false);
		baseScript.skipIntroCloseBtn.gameObject.SetActive(false);
		baseScript.ansLogo.gameObject.SetActive(false);
	}
}
