// Stand-in for the NoodleNews client SDK: there is no news server, so a session starts nowhere, no
// push campaign or creative is ever shown (the creative events are never raised), there is no
// support identifier and no support response. Each call is logged.
using System;
using UnityEngine;

public static class NoodleNewsClient
{
	public static event Action<bool> OnWillShowCreative;
	public static event Action<bool> OnDidDismissCreative;

	static void Log(string what) { Debug.Log("[NoodleNews] " + what); }

	public static void StartSession(string platform) { Log("StartSession(" + platform + "): no news server"); }

	public static bool ShowPushCampaign()
	{
		Log("ShowPushCampaign: no campaign");
		return false;
	}

	public static string GetSupportIdentifier()
	{
		Log("GetSupportIdentifier: none");
		return string.Empty;
	}

	// -1: no support response is waiting.
	public static int GetSupportResponseId()
	{
		Log("GetSupportResponseId: none");
		return -1;
	}

	public static string GetSupportResponseContent(int responseId)
	{
		Log("GetSupportResponseContent(" + responseId + "): no such response");
		return string.Empty;
	}

	public static void AcknowledgeSupportResponse(int responseId) { Log("AcknowledgeSupportResponse(" + responseId + ")"); }
}
