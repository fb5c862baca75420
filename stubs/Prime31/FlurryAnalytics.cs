// Stand-in for Prime31's Flurry Analytics plug-in: sessions and events are logged, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		/// <summary>
		/// The apiKey is ignored and never logged, whereas the real plug-in uses it to start a
		/// Flurry session.
		/// </summary>
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("[FlurryAnalytics] startSession (crash reporting " + enableCrashReporting + "): not sent");
		}

		public static void logEvent(string eventName, bool isTimed)
		{
			Debug.Log("[FlurryAnalytics] logEvent " + eventName + (isTimed ? " (timed)" : "") + ": not sent");
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
			Debug.Log("[FlurryAnalytics] logEvent " + eventName + " {" + string.Join(", ", pairs) + "}" + (isTimed ? " (timed)" : "") + ": not sent");
		}
	}
}
