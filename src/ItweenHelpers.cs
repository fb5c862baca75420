using UnityEngine;

/// <summary>
/// Shared tween calls for menus: move an object, or show it and scale it up. Both tweens ignore
/// the time scale, so they still play while the game is paused.
/// </summary>
public static class ItweenHelpers
{
	// The position is local to the parent.
	public static void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		iTween.MoveTo(menuToMove, iTween.Hash("position", position, "islocal", true, "time", moveTime, "easeType", inputEasyType,  "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}

	// Turns the object on and scales it from scaleFrom to scaleTo.
	public static void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		inputObj.SetActive(true);
		// Scale is set before the tween starts, so the object always grows from scaleFrom rather
		// than from its previous scale.
		inputObj.transform.localScale = scaleFrom;

		iTween.ScaleTo(inputObj, iTween.Hash("scale", scaleTo, "islocal", true, "time", scaleTime, "easeType", inputEasyType,  "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}
}
