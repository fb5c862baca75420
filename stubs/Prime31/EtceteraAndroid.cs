// Stand-in for Prime31's Etcetera plug-in for Android: the review prompt is only logged; no dialog
// is shown, as if the player dismissed it. Nothing else of the plug-in is here.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isCustomDesign)
		{
			Debug.Log("[EtceteraAndroid] askForReview(" + launchesUntilPrompt + ", " + hoursUntilFirstPrompt + ", " + hoursBetweenPrompts + ", \"" + title + "\", \"" + message + "\"): no dialog shown, dismissed");
		}
	}
}
