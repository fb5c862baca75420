/*
 * Wraps Flurry analytics in a component that persists across scenes. Awake keeps the first
 * instance; Start opens a session and logEvent forwards events, and both do nothing while
 * isDemoMode is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class FlurryInitializer : MonoBehaviour 
{
	#region Singleton Class Properties
	public static FlurryInitializer Instance {get; private set;}
	public bool isInitialized; 
	private static FlurryInitializer s_instance = null;
	private bool m_bInitialized = false;
	
	public static bool Initialized 
	{ 
		get { return Instance.m_bInitialized; } 
	}
	
	private void OnEnable()
	{
		if (s_instance == null) 
			s_instance = this;
		
		if (m_bInitialized) 
			return;

		m_bInitialized = true;
	}
	#endregion
	
	/// <summary>
	/// Defaults to true, so no session starts and no event is sent unless it is cleared, for
	/// example in the Inspector.
	/// </summary>
	public bool isDemoMode = true;
	
	private void Start()
	{
		if (isDemoMode) 
			return;
		
		FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
	}
	
	void Awake()
	{
		//only one at a time
		if (Instance != null) 
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void logEvent(string eventName, Dictionary<string,string> parameters = null)
	{
		if (isDemoMode) 
			return;
		
		// A null dictionary selects the overload without parameters.
		if (parameters == null) 
			FlurryAnalytics.logEvent(eventName, false);
		else 
			FlurryAnalytics.logEvent(eventName, parameters, false);
	}
}
