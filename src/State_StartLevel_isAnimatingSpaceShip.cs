/*
 * This is the landing step. It starts a looping engine sound, sets the camera zoom to 1, hides
 * both skip buttons, and turns camera shake on with the camera script off. It then plays
 * "landingAnimation".
 */
using UnityEngine;

public class State_StartLevel_isAnimatingSpaceShip : FSM_GameState
{
	StartLevelStateManager baseScript;
	AudioSource engineSFX;

	public State_StartLevel_isAnimatingSpaceShip ()
	{
	}

	void Awake ()
	{
		baseScript = transform.parent.parent.GetComponent<StartLevelStateManager> ();
	}
	
	public override void onActivate()
	{
		// The returned AudioSource is kept so that onDeactivate can send this looping sound back
		// to the "soundsSFX" pool.
		engineSFX = SoundManager.Instance.playSoundSFX(baseScript.spaceShipEngineSFX, true , 0f, Vector3.zero);
		tk2dCamera mainTK2DCam = Camera.main.GetComponent<tk2dCamera>();
		mainTK2DCam.ZoomFactor = 1;
		baseScript.skipIntroWideBtn.gameObject.SetActive(false);
		baseScript.skipIntroCloseBtn.gameObject.SetActive(false);
		baseScript.camShakeAnim.enabled = true;
		baseScript.cameraScript.enabled = false;
		
		baseScript.introAnimCtrl.Play("landingAnimation");
		LevelManager.Instance.activateTouchControls(false);
	}
	
	public override void onDeactivate()
	{
		SoundManager.Instance.despawnSound(engineSFX, "soundsSFX");
	}
}
