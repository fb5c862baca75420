using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A level's performance panel: best time, highest combo and the level's leaderboard. In the main
/// menu it slides in beside the level buttons and slides out on close; the win screen sets it
/// static, fills the texts itself and hides the close button.
/// </summary>
public class PerformanceMenu : MonoBehaviour {
	public enum animState { slidesInOut, isStatic };
	public animState currentAnimState = animState.slidesInOut;

	public tk2dTextMesh bestTimeText;
	public tk2dTextMesh highestComboText;
	public tk2dUIItem closeButton;
	public UIControllerSelector leaderBoardButtonSel;

	public static event Action LeaderboardLoadingIsDone;
	// Every panel alive, so the main menu can remove them all.
	public static List<PerformanceMenu> allOpenMenus = new List<PerformanceMenu>();

	void Awake() {
		allOpenMenus.Add(this);
	}

	void OnDestroy() {
		allOpenMenus.Remove(this);
	}

	void OnEnable() {
		closeButton.OnRelease += closeMenu;
	}

	void OnDisable() {
		closeButton.OnRelease -= closeMenu;
	}

	void Start() {
		if (currentAnimState == animState.slidesInOut) {
			LevelAchievements achievements = GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber];
			highestComboText.text = achievements.HighestCombo.ToString("D3");
			bestTimeText.text = MainMenuBehaviour.Instance.getFormatedTimer(achievements.BestTime);
		}
		loadLeaderboard();
	}

	// The score service holds no remote scores for a player who is not signed in, so the board
	// stays empty and loading ends at once.
	void loadLeaderboard() {
		Debug.Log("LEADERBOARD~ level board " + GameManager.Instance.getCurrentLevelAndroidLeaderboardID() + " asked for; signed in: " + _GameCenterManager.Instance.isPlayerAuthenticated());
		if (LeaderboardLoadingIsDone != null) {
			LeaderboardLoadingIsDone();
		}
	}

	void closeMenu() {
		if (currentAnimState == animState.isStatic) {
			gameObject.SetActive(false);
			return;
		}
		// LevelButtonBehavoiur saved the selectors before it spawned this panel.
		UIControllerManager.Instance.switchToOldSelectors();
		ItweenHelpers.moveMenu(gameObject, new Vector3(-1500, transform.localPosition.y, transform.localPosition.z), 0.2f, iTween.EaseType.easeInBack, "destroyMenu", gameObject);
	}

	void destroyMenu() {
		Destroy(gameObject);
	}
}
