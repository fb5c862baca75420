/*
 * Drives one leaderboard row. The add, active and remove buttons each switch which of the add and
 * active buttons is shown, and tell GameManager to add or remove the friend named by userNameText.
 * Handlers are attached in OnEnable and detached in OnDisable, so a disabled row ignores presses.
 */
using UnityEngine;


public class LeaderBoard_rankItem : MonoBehaviour {

	public GameObject underLineObj;
	public tk2dTextMesh rankText;
	public TextMesh userNameText;
	public tk2dTextMesh scoreText;
	public tk2dUIItem addButton;
	public GameObject textHighlight;
	public tk2dUIItem activeButton;
	public tk2dUIItem removeButton;

	public LeaderBoard leaderBoard;
	public LeaderBoard friendsLeaderBoard;

	void OnEnable () {
		addButton.OnRelease += addBtnPressed;
		removeButton.OnRelease += removeBtnPressed;
		activeButton.OnRelease += activeBtnPressed;
	}
	
	void OnDisable () {
		addButton.OnRelease -= addBtnPressed;
		removeButton.OnRelease -= removeBtnPressed;
		activeButton.OnRelease -= activeBtnPressed;
	}


	void addBtnPressed () {
		//switch active and add button visibility
		addButton.gameObject.SetActive(false);
		activeButton.gameObject.SetActive(true);

		//add friend
		GameManager.Instance.addFriend(userNameText.text);
		// The newly shown active button joins the controller's current selector list so gamepad
		// navigation can reach it; rows without a UIControllerSelector skip this step.
		UIControllerSelector tempSel = activeButton.gameObject.GetComponent<UIControllerSelector>();
		if (tempSel != null) {
			UIControllerManager.Instance.currentUIContainer.Add(tempSel);
		}
	}


	/// <summary>
	/// Unlike activeBtnPressed, this also asks leaderBoard to remove this row before the friend is
	/// dropped.
	/// </summary>
	void removeBtnPressed () {
		//remove rank item
		leaderBoard.removeRankItem(this);

		//switch active and add button visibility
		addButton.gameObject.SetActive(true);
		activeButton.gameObject.SetActive(false);

		//remove friend
		GameManager.Instance.removeFriend(userNameText.text);
	}

	void activeBtnPressed () {
		//switch active and add button visibility
		addButton.gameObject.SetActive(true);
		activeButton.gameObject.SetActive(false);

		//remove friend
		GameManager.Instance.removeFriend(userNameText.text);
	}

}
