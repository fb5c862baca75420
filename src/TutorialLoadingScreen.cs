using UnityEngine;

/// <summary>
/// Shows load progress and closes the portal halves once loading ends. Instance is replaced per
/// scene and is not kept across loads.
/// </summary>
public class TutorialLoadingScreen : MonoBehaviour 
{
	public GameObject portalTopObj;
	public GameObject portalBottomObj;
	public tk2dTextMesh loadingText;
	public tk2dTextMesh progressText;
	
	bool hasClosed;

	public static TutorialLoadingScreen Instance { get; private set; }
	
	// This will act as our singleton pattern when we load the Game scene.
	private void Awake()
	{
		if (Instance != null && Instance != this) 
		{
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;
	}
	
	// When the level is finished loading, these are the cues to trigger the typical 
	// close portal animation: make sure it only occurs once, 
	// kick off an animation in 0.3 seconds
	public void ClosePortal()
	{
		// hasClosed lets the close animation run only once per instance, however often ClosePortal
		// is called.
		if (hasClosed == false)
		{
			hasClosed = true;
			
			// Change the loading text
			loadingText.text = "BUG BUTCHER";

			moveMenu(portalTopObj, Vector3.zero, 0.3f, iTween.EaseType.easeOutBounce, "none", this.gameObject );
			moveMenu(portalBottomObj, Vector3.zero, 0.3f, iTween.EaseType.easeOutBounce, "none", this.gameObject );
		}
	}
	
	// Update the load %
	private void Update()
	{
		// If we don't have an asynch object set up for the next level, we're not loading.
		if (GameManager.Instance.asyncLevelLoading == null)
			return;
		
		// Make a guess until it reaches that top 88% range at which point Unity stops reporting progress so that you can beat this delay.
		progressText.text = ((int)(GameManager.Instance.asyncLevelLoading.progress*100)).ToString() + "%";
		
		// If we've finished loading, we say so and the rest is over for TutorialLoadingScreen's ClosePortal().
		if (GameManager.Instance.asyncLevelLoading.progress >= 0.88 )
			progressText.text = "100%";
	}
	
	#region Other Functions
	// Change the scale of an object.
	public void scaleMenu( GameObject menuToScale, Vector3 scaleAmount, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller )
	{
		iTween.ScaleTo(menuToScale, iTween.Hash("scale", scaleAmount, "islocal", true, "time", scaleTime, "easeType", inputEasyType,  "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}
	
	// Move an object.
	public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType,  string onCompleteCall, GameObject objectCaller)
	{
		// The position is local to the parent, and the tween ignores timescale, so it still plays
		// when Time.timeScale is 0.
		iTween.MoveTo(menuToMove, iTween.Hash("position", position, "islocal", true, "time", moveTime, "easeType", inputEasyType,  "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}
	
	// Affect an object in the hierarchy, then also set it's size.
	public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType,  string onCompleteCall, GameObject objectCaller)
	{
		
		inputObj.SetActive(true);
		// Scale is set before the tween starts, so the object always grows from scaleFrom rather
		// than from its previous scale.
		inputObj.transform.localScale = scaleFrom;
		
		iTween.ScaleTo(inputObj, iTween.Hash("scale", scaleTo, "islocal", true, "time", scaleTime, "easeType", inputEasyType,  "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}
	#endregion 
}
