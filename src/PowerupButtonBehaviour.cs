using UnityEngine;

/// <summary>
/// One player's powerup button with its meter ring. Hits fill currentMultiMeterValue up to 1
/// (HarryController.addToMultiMeter); a full meter lets the powerup start, and while it runs the
/// meter drains to 0 in drainTime seconds.
/// </summary>
public class PowerupButtonBehaviour : MonoBehaviour
{
	public tk2dUIItem powerupButton;
	public Transform powerupMeterRing;
	public float drainTime = 5f;

	[HideInInspector]
	public float currentMultiMeterValue;
	[HideInInspector]
	public bool powerupIsActivated;

	void OnEnable()
	{
		powerupButton.OnRelease += powerupButtonPressed;
	}

	void OnDisable()
	{
		powerupButton.OnRelease -= powerupButtonPressed;
	}

	void Update()
	{
		if (powerupIsActivated)
		{
			currentMultiMeterValue = Mathf.Clamp(currentMultiMeterValue - Time.deltaTime / drainTime, 0f, 1f);
			if (currentMultiMeterValue <= 0f)
			{
				powerupIsActivated = false;
			}
		}
		// The ring's "_Cutoff" follows the meter, so it draws empty at 0 and full at 1.
		powerupMeterRing.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentMultiMeterValue);
	}

	// The button belongs to the player at the same place in UIManager.allPowerupButtons.
	void powerupButtonPressed()
	{
		int buttonIndex = System.Array.IndexOf(UIManager.Instance.allPowerupButtons, this);
		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
		{
			if (Mathf.Clamp(harryCtrlScript.playerNumber - 1, 0, UIManager.Instance.allPowerupButtons.Length - 1) == buttonIndex && !harryCtrlScript.harryIsGameOver)
			{
				UIManager.Instance.callPowerup(harryCtrlScript);
				return;
			}
		}
	}
}
