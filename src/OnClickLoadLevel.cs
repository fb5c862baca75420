/*
 * Loads the named scene when the button is clicked. If levelLoadedText is assigned, it loads
 * asynchronously and shows a percentage; otherwise it loads synchronously.
 */
using UnityEngine;
using System.Collections;

public class OnClickLoadLevel : MonoBehaviour {

	public string levelName;
	public tk2dUIItem button;
	public tk2dTextMesh levelLoadedText;
	
	void OnEnable () {
		button.OnClick += loadLevel;
	}
	
	void OnDisable () {
		button.OnClick -= loadLevel;
	}


	
	void loadLevel () {
		if (levelLoadedText != null) {
			StartCoroutine(loadLevelAsync());
		} else {
			Application.LoadLevel(levelName);
		}
	}


	IEnumerator loadLevelAsync() {
		AsyncOperation async = Application.LoadLevelAsync(levelName);

		while( !async.isDone ) {
			// For example, progress 0.456 shows as 45%, because the int cast truncates.
			levelLoadedText.text = ((int)(async.progress*100)).ToString()+"%";
			yield return new WaitForEndOfFrame();
		}
	}
	
}
