using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one of the states that sit on its child GameObjects. Only the current state's GameObject
/// is active, so a state's Update and event handlers run only while it is current.
/// </summary>
public class FSM_StateManager : MonoBehaviour
{
	// Class name of the state entered when the manager starts, if no caller has changed state
	// before; empty enters none.
	public string startState;

	public FSM_GameState currentState { get; private set; }

	void Awake()
	{
		// Every state but the current one starts off. A state's Awake then runs when its
		// GameObject is first turned on, which is before its first onActivate.
		foreach (FSM_GameState state in getStates())
		{
			if (state != currentState)
			{
				state.gameObject.SetActive(false);
			}
		}
	}

	void Start()
	{
		// Start runs once the manager is enabled and after every Awake of the scene.
		if (currentState == null && !string.IsNullOrEmpty(startState))
		{
			enterState(startState);
		}
	}

	public void changeState<T>() where T : FSM_GameState
	{
		enterState(typeof(T).Name);
	}

	// Matches the exact class, not a subclass: bases and subclasses sit side by side. A
	// changeState called from inside onActivate runs to the end before this one returns, so it wins.
	void enterState(string stateName)
	{
		FSM_GameState next = null;
		foreach (FSM_GameState state in getStates())
		{
			if (state.GetType().Name == stateName)
			{
				next = state;
			}
		}

		if (next == null)
		{
			Debug.LogError("FSM~ " + name + " has no state " + stateName);
			return;
		}

		if (currentState != null)
		{
			currentState.onDeactivate();
			currentState.gameObject.SetActive(false);
		}

		currentState = next;
		next.gameObject.SetActive(true);
		next.onActivate();
	}

	List<FSM_GameState> getStates()
	{
		List<FSM_GameState> states = new List<FSM_GameState>();
		foreach (FSM_GameState state in GetComponentsInChildren<FSM_GameState>(true))
		{
			if (state.transform.parent == transform)
			{
				states.Add(state);
			}
		}
		return states;
	}
}
