using UnityEngine;

/// <summary>
/// The loadingUI scene's loader: the menus and the win screen only load "loadingUI", so this
/// loads the level that GameManager holds (the endless map or the arcade level) and switches to
/// it once it is ready, closing the portal of TutorialLoadingScreen.
/// </summary>
public class LoadingUIBehaviour : MonoBehaviour
{
	void Start()
	{
		string levelName = GameManager.Instance.getCurrentLevelName();
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
			levelName = "map_" + GameManager.Instance.currentMapNumber.ToString("00");

		GameManager.Instance.loadLevel(levelName, true);
	}

	void Update()
	{
		AsyncOperation load = GameManager.Instance.asyncLevelLoading;
		if (load != null && load.progress >= 0.9f)
		{
			TutorialLoadingScreen.Instance.ClosePortal();
			load.allowSceneActivation = true;
		}
	}
}
