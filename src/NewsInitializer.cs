/*
 * Wraps NoodleNewsClient in a component that persists across scenes. Awake registers the first
 * instance; Start opens a session and hooks two logging handlers; checkNoodleNews and CheckSupport
 * poll for pushes and support replies. Every step returns at once while isDemoMode is set.
 */
using UnityEngine;

public class NewsInitializer : MonoBehaviour 
{
	#region Singleton Class Properties
	public static NewsInitializer Instance {
		get {
			// When s_instance is null, this adds a new component whose Awake stores it in
			// s_instance, so later reads return that same one.
			return s_instance ?? (new GameObject ("NewsInitializer")).AddComponent<NewsInitializer> ();
		}
	}
	public bool isInitialized;
	public static NewsInitializer s_instance = null;
	private bool m_bInitialized = false;
	
	public static bool Initialized 
	{ 
		get { return Instance.m_bInitialized; } 
	}
	
	private void OnEnable()
	{
		if (isDemoMode) 
			return;
		
		if (s_instance == null) 
			s_instance = this;
		
		if (m_bInitialized) 
			return;

		m_bInitialized = true;
	}
	#endregion
	
	private bool tokenSent;
	private bool haveShownSupportID;
	public bool isDemoMode = true;
	
	private void Start()
	{
		if (isDemoMode) 
			return;
		
		NoodleNewsClient.StartSession("google");
		
		NoodleNewsClient.OnWillShowCreative += (shouldMuteAudio) => {	Debug.Log("[NNu] Will show creative - should mute " + shouldMuteAudio); };
		NoodleNewsClient.OnDidDismissCreative += (positiveActionTaken) => { Debug.Log("[NNu] Dismissed creative - positive action " + positiveActionTaken); };
	}
	
	private void Awake()
	{
		//only one at a time
		if (s_instance != null) 
		{
			Destroy(gameObject);
		}
		else
		{
			s_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		// The demo check comes after registration, so an instance in demo mode is still kept as
		// the singleton.
		if (isDemoMode) 
			return;
		
		checkNoodleNews();
	}
	
	private void Update()
	{
		if (isDemoMode) 
			return;
	}
	
	//call this after visiting the menus the first time (no need to call this every time)
	public void checkNoodleNews()
	{
		if (isDemoMode) 
			return;
		
		if(NoodleNewsClient.ShowPushCampaign())
		{
		}
		
		string requestIdentifier = NoodleNewsClient.GetSupportIdentifier();
		// haveShownSupportID limits the log to the first non-empty identifier this component sees.
		if ( requestIdentifier != string.Empty )
		{
			if ( haveShownSupportID == false ) 
			{
				haveShownSupportID = true;
				Debug.Log("[NoodleNews] SupportResponseId '" + requestIdentifier + "'");
			}
		}
	}
	
	//call this after visiting the menus the first time (no need to call this every time)
	public void CheckSupport()
	{
		if (isDemoMode) 
			return;
		
		int responseId = -1;
		
		// Loops while GetSupportResponseId returns 0 or more. Each response is logged if non-empty
		// and acknowledged before the next id is read, and a negative id ends the loop.
		do 
		{
			responseId = NoodleNewsClient.GetSupportResponseId();
			
			Debug.Log("[NoodleNews] SupportResponseId '" + responseId + "'");
			if ( responseId >= 0 )
			{
				string content = NoodleNewsClient.GetSupportResponseContent(responseId);
				if ( content.Length > 0 )
				{
					Debug.Log("[NoodleNews] GIVING SUPPORT CONTENT '" + content + "'");
				}
				NoodleNewsClient.AcknowledgeSupportResponse(responseId);
			}
		}
		while ( responseId >= 0 );
		
		return;
	}
}
