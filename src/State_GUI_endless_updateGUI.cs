/*
 * Drives the endless HUD during play. Each frame it opens the pause menu when Escape is released
 * or the active controller's menu button is pressed, then refreshes the wave timer and wave
 * number. Activation hides controller menu navigation.
 */
using UnityEngine;

public class State_GUI_endless_updateGUI : FSM_GameState
{
    private UIManager_endless uiScript;

    void Awake()
    {
        uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
    }

    public override void onActivate()
    {
        uiScript.uiControllerManager.gameObject.SetActive(false);
    }

    public override void onDeactivate()
    {
    }

    void Update()
    {
        var activeDevice = InControl.InputManager.ActiveDevice;
        if (Input.GetKeyUp(KeyCode.Escape) || activeDevice.MenuWasPressed)
        {
            LevelManager.Instance.activateTouchControls(false);
            uiScript.callPauseMenu();
        }
        updateLevelTimerText();
    }

    void updateLevelTimerText()
    {
        // The timer is clamped to the range 0 to 200000 before formatting, so a negative value
        // shows as zero.
        uiScript.endlessTotalTimerTextSingle.text = uiScript.getFormatedTimer(Mathf.Clamp(EndlessManager.Instance.waveScript.currentWaveTimer, 0.0f, 200000));
        uiScript.waveNumberInfoText.text = "WAVE: " + EndlessManager.Instance.waveScript.waveCounter.ToString();
    }
}
