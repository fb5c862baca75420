using UnityEngine;

/// <summary>
/// Base of every state that an FSM_StateManager runs. A state sits on a child GameObject of its
/// manager, and that GameObject is active only while the state is the current one.
/// </summary>
public class FSM_GameState : MonoBehaviour
{
	// Called by the manager right after this state's GameObject is turned on.
	public virtual void onActivate()
	{
	}

	// Called by the manager right before this state's GameObject is turned off.
	public virtual void onDeactivate()
	{
	}
}
