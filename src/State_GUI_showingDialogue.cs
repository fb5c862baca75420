using UnityEngine;

/// <summary>
/// A tutorial dialogue is on screen: UIManager.showDialogue enters it with the first line and
/// leaves it to the HUD after the last one. Dashing is blocked meanwhile (InputManagerANS).
/// </summary>
public class State_GUI_showingDialogue : FSM_GameState
{
	public override void onActivate()
	{
		UIManager.Instance.unhideAndScale(UIManager.Instance.dialogueBoxObj, Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
	}

	public override void onDeactivate()
	{
		UIManager.Instance.dialogueBoxObj.SetActive(false);
	}
}
