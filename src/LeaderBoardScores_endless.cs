using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The endless leaderboard overlay: friends on the left board, the world on the right. Closing it
/// slides it away and gives the controller back the selectors saved before it opened.
/// </summary>
public class LeaderBoardScores_endless : MonoBehaviour {
	public LeaderBoard leftLeaderBoard;
	public LeaderBoard rightLeaderBoard;
	public tk2dUIItem closeButton;
	// The close button's selector: the controller's exit and B press release closeButton through it.
	public UIControllerSelector closeSelector;
	public List<UIControllerSelector> leaderboardUIContainer = new List<UIControllerSelector>();
	public GameObject vignetteObj;
	[HideInInspector] public bool isLoading;

	void OnEnable() {
		closeButton.OnRelease += closeLeaderboard;
	}

	void OnDisable() {
		closeButton.OnRelease -= closeLeaderboard;
	}

	// The score service holds no remote scores for a player who is not signed in, so both boards
	// are emptied and stay empty.
	public void updateLeaderboards(string leaderboardName) {
		isLoading = true;
		leftLeaderBoard.clearRankItems();
		rightLeaderBoard.clearRankItems();
		Debug.Log("LEADERBOARD~ endless board " + leaderboardName + " asked for; signed in: " + _GameCenterManager.Instance.isPlayerAuthenticated());
		isLoading = false;
	}

	public void showWorldLeaderboard() {
		rightLeaderBoard.gameObject.SetActive(true);
		leftLeaderBoard.gameObject.SetActive(false);
	}

	void closeLeaderboard() {
		vignetteObj.SetActive(false);
		UIControllerManager.Instance.switchToOldSelectors();
		ItweenHelpers.moveMenu(gameObject, new Vector3(2550, transform.localPosition.y, transform.localPosition.z), 0.2f, iTween.EaseType.easeInBack, "hideLeaderboard", gameObject);
	}

	void hideLeaderboard() {
		gameObject.SetActive(false);
	}
}
