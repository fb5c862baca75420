using UnityEngine;

/// <summary>
/// One star of the win screen (the three score stars and the combo star). updateStar shows it
/// empty; animateStar lights it with a pop.
/// </summary>
public class StarAchievementsBehaviour : MonoBehaviour {
	public GameObject starFullObj;
	public GameObject starEmptyObj;

	public void updateStar(){
		starFullObj.SetActive(false);
		starEmptyObj.SetActive(true);
	}

	public void animateStar(){
		starEmptyObj.SetActive(false);
		ItweenHelpers.unhideAndScale(starFullObj, new Vector3(3f, 3f, 3f), Vector3.one, 0.15f, iTween.EaseType.easeOutBack, "none", gameObject);
	}
}
