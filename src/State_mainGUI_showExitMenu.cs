/*
 * Asks the player to confirm quitting through the shared message menu. Activation subscribes to
 * the menu's static yes and no events and shows a localized confirmation. Yes shows a shutdown
 * notice and quits the application, and no returns to the entrance portal.
 */
using UnityEngine;
using I2.Loc;

public class State_mainGUI_showExitMenu : FSM_GameState {
	
	private MainMenuBehaviour baseScript;	
	
	public State_mainGUI_showExitMenu() {
	}
	
	private void Awake() {
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate() {
		MessageMenu.yesPressed += gameExitYesPressed;
		MessageMenu.noPressed += gameExitNoPressed;
        baseScript.showMessageMenu("INFO", LocalizationManager.GetTermTranslation("MessageMenu/AreYouSure", false), MessageMenu.messageType.confirmMessage);
    }
	
	/// <summary>
	/// The events are static, so a handler left attached here would still quit or change state from
	/// a later message menu.
	/// </summary>
	public override void onDeactivate() {
		MessageMenu.yesPressed -= gameExitYesPressed;
		MessageMenu.noPressed -= gameExitNoPressed;
	}
	
	private void gameExitYesPressed() {
        baseScript.showMessageMenu("INFO", LocalizationManager.GetTermTranslation("MessageMenu/ShuttingDown", false), MessageMenu.messageType.none);
        Application.Quit();
	}
	
	private void gameExitNoPressed() {
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}
}
