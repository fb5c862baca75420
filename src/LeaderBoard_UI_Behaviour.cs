using UnityEngine;

/// <summary>
/// Drives the two leaderboard tabs: the selected tab is raised, drawn opaque and shows its scroll
/// area, the other is dimmed and hidden.
/// </summary>
public class LeaderBoard_UI_Behaviour : MonoBehaviour {


	public tk2dUIItem friendButton;
	public tk2dUIItem allButton;
	public GameObject allMenuObj;
	public GameObject friendMenuObj;
	public tk2dSpriteAnimator allMenuFrame;
	public tk2dSpriteAnimator friendMenuFrame;
	public tk2dTextMesh allText;
	public tk2dTextMesh friendText;
	//ranking
	public GameObject allScrollObj;
	public GameObject friendScrollObj;
	public tk2dUIScrollableArea friendsScrollbar;
	public tk2dUIScrollableArea allScrollbar;

	//item template
	public LeaderBoard_rankItem rankItemTemplate;


	public enum leaderBoardType {global, social};
	public leaderBoardType currentLeaderBoardType = leaderBoardType.global;




	/// <summary>
	/// Handlers are added here and removed in OnDisable, so each enable adds exactly one
	/// subscription per button.
	/// </summary>
	void OnEnable () {
		friendButton.OnRelease += showFriendBoard;
		allButton.OnRelease += showAllBoard;

		//set visiblity of scrollBars
		friendScrollObj.SetActive(false);
		// The global list starts visible, as currentLeaderBoardType starts as global.
		allScrollObj.SetActive(true);


	}

	void OnDisable () {
		friendButton.OnRelease -= showFriendBoard;
		allButton.OnRelease -= showAllBoard;

	}



	/// <summary>
	/// Clears the rank rows of one board and refreshes its container sizer; no rows are added here.
	/// </summary>
	public void updateLeaderboard (leaderBoardType inputLeaderBoardType) {
		// This array is always replaced by GetComponentsInChildren below, so its size of 20 sets
		// no limit.
		tk2dUILayout [] oldLayoutItems = new tk2dUILayout[20];
		tk2dUIScrollableArea currentScrollbar = allScrollbar;

		switch (inputLeaderBoardType) {
		case leaderBoardType.global:
			currentScrollbar = allScrollbar;
			oldLayoutItems = allScrollbar.contentContainer.GetComponentsInChildren<tk2dUILayout>();
			break;

		case leaderBoardType.social:
			currentScrollbar = friendsScrollbar;
			oldLayoutItems = friendsScrollbar.contentContainer.GetComponentsInChildren<tk2dUILayout>();
			break;
		}


		foreach (tk2dUILayout currentLayout in oldLayoutItems) {
			// GetComponentsInChildren also returns the container's own layout, which must survive,
			// so only child rows are destroyed.
			if (currentLayout.gameObject != currentScrollbar.contentContainer) {
				// Destroy is deferred to the end of the frame, so the row leaves the container now.
				currentLayout.transform.parent = null;
				Destroy(currentLayout.gameObject);
			}
		}

		// Refresh recomputes the scroll content size from the rows left.
		currentScrollbar.contentContainer.GetComponent<tk2dUILayoutContainerSizer>().Refresh();
		
	}



	//button functions
	void showFriendBoard () {
		currentLeaderBoardType = leaderBoardType.social;
		//move up btn
		friendMenuObj.transform.localPosition = new Vector3(0, 0, -10);
		allMenuObj.transform.localPosition = new Vector3(0, 0, -5);

		//set colour
		friendMenuFrame.Sprite.color = new Color(0,0,0,1);
		allMenuFrame.Sprite.color = new Color(0,0,0,0.4f);

		//set text colour
		friendText.color = new Color(0,0,0,1);
		allText.color = new Color(1,1,1,1);

		//set visiblity of scrollBars
		friendScrollObj.SetActive(true);
		allScrollObj.SetActive(false);
		
	}
	
	
	void showAllBoard () {
		currentLeaderBoardType = leaderBoardType.global;
		//move up btn
		friendMenuObj.transform.localPosition = new Vector3(0, 0, -5);
		allMenuObj.transform.localPosition = new Vector3(0, 0, -10);

		//set colour
		friendMenuFrame.Sprite.color = new Color(0,0,0,0.4f);
		allMenuFrame.Sprite.color = new Color(0,0,0,1);

		//set text colour
		friendText.color = new Color(1,1,1,1);
		allText.color = new Color(0,0,0,1);

		//set visiblity of scrollBars
		friendScrollObj.SetActive(false);
		allScrollObj.SetActive(true);
	}

}
