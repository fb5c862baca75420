using UnityEngine;

/// <summary>
/// The scientist of the tutorial: his state machine (chatting, throwing discs) and his animator,
/// which plays the clip named after his animation state.
/// </summary>
public class Scientist_Base : MonoBehaviour {

	public enum animStates { isWaiting, isRunning, isThrowing, isHacking, isThumbsUp };

	public FSM_StateManager fsmManager;
	public tk2dSpriteAnimator mainAnimator;

	[HideInInspector] public animStates currentAnimState;

	void Awake() {
		if(fsmManager == null) {
			fsmManager = GetComponentsInChildren<FSM_StateManager>(true)[0];
		}
	}

	public void setAnimState(animStates inputAnimState) {
		currentAnimState = inputAnimState;
		SpriteHelper.playClip(mainAnimator, "Scientist_" + inputAnimState.ToString());
	}
}
