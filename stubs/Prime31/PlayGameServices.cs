// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, GPGManager, GPGScore,
// GPGPlayerInfo, GPGLeaderboardTimeScope, AbstractManager): there is no Google Play here, so the
// player is never signed in. Each call is logged; sign-in, score loads and score submissions raise
// their failure events at once. No scores are kept or sent anywhere.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
	}

	public enum GPGLeaderboardTimeScope
	{
		AllTime
	}

	public class GPGScore
	{
		public long rank;
		public long value;
	}

	public class GPGPlayerInfo
	{
		public string name;
	}

	public class GPGManager : AbstractManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action userSignedOutEvent;
		public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;
		public static event Action<string, string> loadCurrentPlayerLeaderboardScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		internal static void AuthenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
		internal static void LoadScoreFailed(string leaderboardId, string error) { if (loadCurrentPlayerLeaderboardScoreFailedEvent != null) loadCurrentPlayerLeaderboardScoreFailedEvent(leaderboardId, error); }
		internal static void SubmitScoreFailed(string leaderboardId, string error) { if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error); }
	}

	public static class PlayGameServices
	{
		const string NotSignedIn = "not signed in: no Google Play service";

		static void Log(string what) { Debug.Log("[PlayGameServices] " + what); }

		public static void authenticate()
		{
			Log("authenticate: " + NotSignedIn);
			GPGManager.AuthenticationFailed(NotSignedIn);
		}

		public static bool isSignedIn() { return false; }

		// Nobody is signed in: the info names no player.
		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			Log("getLocalPlayerInfo: " + NotSignedIn);
			return new GPGPlayerInfo { name = "" };
		}

		public static void signOut() { Log("signOut: nobody is signed in"); }

		public static void loadCurrentPlayerLeaderboardScore(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool friendsOnly = false)
		{
			Log("loadCurrentPlayerLeaderboardScore(" + leaderboardId + ", " + timeScope + ", friendsOnly " + friendsOnly + "): " + NotSignedIn);
			GPGManager.LoadScoreFailed(leaderboardId, NotSignedIn);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag = "")
		{
			Log("submitScore(" + leaderboardId + ", " + score + (string.IsNullOrEmpty(scoreTag) ? "" : ", " + scoreTag) + "): " + NotSignedIn);
			GPGManager.SubmitScoreFailed(leaderboardId, NotSignedIn);
		}
	}
}
