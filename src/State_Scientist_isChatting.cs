using UnityEngine;

/// <summary>
/// The scientist stands and talks; the tutorial's dialogue states move him around meanwhile.
/// </summary>
public class State_Scientist_isChatting : FSM_GameState {

	private Scientist_Base scientistScript;
	
	void Awake() {
		scientistScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}
	
	override public void onActivate() {
		scientistScript.setAnimState(Scientist_Base.animStates.isWaiting);
	}
	
	override public void onDeactivate() {
	}
}
