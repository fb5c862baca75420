using UnityEngine;
using Prime31;

public class _GameCenterManager : MonoBehaviour 
{
	#region Singleton Class Properties
	public static _GameCenterManager Instance {get; private set;}
	public bool isInitialized; 
	private bool m_bInitialized = false;
	
	public static bool Initialized 
	{ 
		get { return Instance.m_bInitialized; } 
	}
	#endregion
	
	private string username;
	
	// Show ourselves.
	private void Awake()
	{
		if (Instance != null && Instance != this) 
		{
			Destroy(this.gameObject); 
			return;
		}

		Instance = this;
		DontDestroyOnLoad(this.gameObject);
		
		// This will force you to sign into Google if you're not already connected
		if (!isPlayerAuthenticated())
		{
			// The preference defaults to 1, so a first launch tries to sign in. A sign-out or a
			// cancelled attempt sets it to 0, which stops the automatic attempt.
			int signIn = PlayerPrefs.GetInt("SignInGooglePlay", 1);
			// The handlers are hooked only when the player is not signed in at startup.
			GPGManager.authenticationSucceededEvent += playerAuthenticatedGPG;
			GPGManager.authenticationFailedEvent += playerFailedAuthenticationGPG;
			GPGManager.userSignedOutEvent += playerSignedOutGPG;

			if( signIn == 1 )
				PlayGameServices.authenticate ();
		}
	}

	#region Prime31 Google+ Data
	public void playerSignedOutGPG()
	{
		PlayerPrefs.SetInt("SignInGooglePlay", 0);
	}

	public void signInGooglePlay()
	{
		PlayerPrefs.SetInt("SignInGooglePlay", 1);
		PlayGameServices.authenticate ();
	}
	
	private void playerAuthenticatedGPG( string userID )
	{
		PlayerPrefs.SetInt("SignInGooglePlay", 1);
		Debug.Log ("[Zalmevel] User authenticated: " + userID);
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		username = playerInfo.name;
	}
	
	private void playerFailedAuthenticationGPG( string error )
	{
		Debug.Log("[Zalmevel] User failed authentication: " + error);
		// Only a cancel clears the preference. Other failures leave automatic sign-in on for the
		// next launch.
		if (error.Equals("Canceled"))
			PlayerPrefs.SetInt("SignInGooglePlay", 0);
	}

	public bool isPlayerAuthenticated ()
	{
		// With no GameManager, or in demo mode, this always reports signed out, so Awake takes the
		// sign-in path.
		if (GameManager.Instance == null || GameManager.Instance.demoMode == true)
			return false;

		return PlayGameServices.isSignedIn();
	}

	public void signOutGooglePlay()
	{
		PlayerPrefs.SetInt("SignInGooglePlay", 0);
		PlayGameServices.signOut ();
	}

	public string getPlayerUsername()
	{
		return PlayGameServices.getLocalPlayerInfo().name;
	}
	#endregion
	
	// Here, we create an instance of our class we can resort to by calling GameCenterManager.Instance anywhere in our project. 
	// The rest of the args are just the essentials for singleton initialization.
	private void OnEnable()
	{
		if (Instance == null) 
			Instance = this;
		
		if (m_bInitialized) 
			return;

		m_bInitialized = true;
	}
}
