/*
 * A singleton that drives one on-screen notification line and its background bar. It handles a
 * two-step countdown with alarm sounds, timed wave and info texts, a manual fade-out, a lasting
 * hurry warning and a lasting plain message. All of these share notificationTextObjMesh and hide
 * text by setting its alpha to 0, not by deactivating it. hurryTextIsActive blocks
 * showTextForSeconds until hideHurryText clears it. The IEnumerator methods run only when passed
 * to StartCoroutine, and overlapping calls overwrite each other's text and colour.
 */
using UnityEngine;
using System.Collections;

public class NotificationManager : MonoBehaviour 
{

	//notification singleton
	public static NotificationManager Instance { get; private set; }
	public GameObject levelMangerObj;
	public GameObject notificationBarObj;
	public GameObject notificationTextObj;
	public string[] countDownTexts;
	public AudioSource alarmSound;
	public bool waveTextIsActive = false;
	[HideInInspector] public bool countDownHasFinished = false;
	[HideInInspector] public float countDownHasFinishedAt = 0;
	[HideInInspector] public bool hurryTextIsActive = false;
	[HideInInspector] public tk2dTextMesh notificationTextObjMesh;
	public float fadeOutDuration = 1f;
	public float showCountDownTextFor = 1f;
	public float showLevelInfoFor = 2f;
	[HideInInspector] public bool isFadedOut = true;
	public delegate void NotificationEvent ();
	public static event NotificationEvent waveTextShown;
	
	void Awake()
	{
		if (Instance != null && Instance != this) 
		{
			// A duplicate destroys itself and leaves Instance as it is.
			Destroy(gameObject);
			return;
		}
		Instance = this;
		// The mesh is cached once here; the text object stays active and starts invisible at alpha
		// 0.
		notificationTextObjMesh = notificationTextObj.GetComponent<tk2dTextMesh>();
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
		notificationTextObj.SetActive(true);
	}




	public void callCountDownRoutine () {
		StartCoroutine(startCountDown());
	}

	IEnumerator startCountDown () {
		SoundManager.Instance.playSoundSFX(alarmSound, false, 0, Vector3.zero);
	 	// countDownTexts needs at least two entries, since only indexes 0 and 1 are shown.
	 	notificationTextObjMesh.text = countDownTexts[0];
		StartCoroutine(showTextForSeconds(showCountDownTextFor, new Color(1,1,1,1)));
		// The extra 0.2 s lets the previous text hide before the next one appears. With
		// showCountDownTextFor 1, the texts appear at 0 s and 1.2 s, and the third sound plays at
		// 2.4 s.
		yield return new WaitForSeconds(showCountDownTextFor + 0.2f);
		SoundManager.Instance.playSoundSFX(alarmSound, false, 0, Vector3.zero);
		notificationTextObjMesh.text = countDownTexts[1];
		StartCoroutine(showTextForSeconds(showCountDownTextFor, new Color(1,1,1,1)));
		yield return new WaitForSeconds(showCountDownTextFor + 0.2f);
		SoundManager.Instance.playSoundSFX(alarmSound, false, 0, Vector3.zero);

		// Nothing in this class resets these two values after they are set.
		countDownHasFinishedAt = Time.timeSinceLevelLoad;
		countDownHasFinished = true;
	}


	public IEnumerator showWaveTextForSeconds (string waveText, float duration) {
		waveTextIsActive = true;
		notificationTextObjMesh.text = waveText;
		notificationTextObjMesh.color = new Color(1,1,1,1);
		notificationBarObj.SetActive(true);
		yield return new WaitForSeconds(duration);
		waveTextIsActive = false;
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
		// waveTextShown is raised only after the text and bar are hidden.
		if (waveTextShown != null) {
			waveTextShown();
		}

	}




	public IEnumerator fadeOutText (float duration) {
		isFadedOut = false;
		notificationTextObjMesh.color = new Color(1,1,1,1);
		// This is the number of steps. For example, duration 1 and fixedDeltaTime
		// 0.02 give 50 steps of 0.02 alpha each, one per frame, so the real length depends on the
		// frame rate.
		float stepCount = 1f / (Time.fixedDeltaTime / duration);
		float counter = 0;
		while (counter < stepCount) {
			float currentAlpha = notificationTextObjMesh.color.a;
			notificationTextObjMesh.color = new Color(1,1,1,currentAlpha - Time.fixedDeltaTime / duration);
			counter ++;
			yield return new WaitForEndOfFrame();
		}
		// Forces alpha to exactly 0 after the loop, in case the repeated subtractions leave a
		// small remainder.
		notificationTextObjMesh.color = new Color(1,1,1,0);
		isFadedOut = true;

	}
	
	public IEnumerator showTextForSeconds (float duration, Color inputColor) {
		// While the hurry text is up, this returns at once, so countdown texts are skipped and
		// cannot hide the hurry bar.
		if (!hurryTextIsActive) {
			isFadedOut = false;
			notificationTextObjMesh.color = inputColor;
			notificationBarObj.SetActive(true);
			notificationTextObj.SetActive(true);
			yield return new WaitForSeconds(duration);
			notificationTextObjMesh.color = new Color(1,1,1,0);
			notificationBarObj.SetActive(false);
		}
	}
	
	
	
	public void showHurryText () {
		hurryTextIsActive = true;
		notificationTextObjMesh.color = new Color(1,0.56f,0,1);
		notificationTextObjMesh.gameObject.SetActive(true);
		notificationBarObj.SetActive(true);
	}
	
	public void hideHurryText () {
		hurryTextIsActive = false;
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
	}



	/// <summary>
	/// Uses half-transparent red and never hides itself; it stays until another method changes the
	/// colour or the bar.
	/// </summary>
	public void showText (string inputText) {
		notificationTextObjMesh.text = inputText;
		notificationTextObjMesh.color = new Color(1,0,0,0.5f);
		notificationBarObj.SetActive(true);
	}
	
}
