/*
 * Shows a menu with a close button and four buttons, each of which opens an external page through
 * Application.OpenURL. It swaps in its own controller selector list on enable and restores the
 * saved one on disable. Close starts a shrink animation whose callback destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageMenuDemo : MonoBehaviour {

	//senders
	public tk2dUIItem closeBtn;
	public tk2dUIItem purchaseBtn;
	public tk2dUIItem ytBtn;
	public tk2dUIItem twitterBtn;
	public tk2dUIItem fbBtn;
	public List<UIControllerSelector> allMessageMenuUISelectors = new List<UIControllerSelector>();

	void OnEnable () {
		//set current ui selectors
		UIControllerManager.Instance.saveOldSelectors();
		UIControllerManager.Instance.setUIContainer(allMessageMenuUISelectors);
		closeBtn.OnRelease += closeBtnPressed;
		purchaseBtn.OnRelease += purchaseBtnPressed;
		ytBtn.OnRelease += ytBtnPressed;
		twitterBtn.OnRelease += twitterBtnPressed;
		fbBtn.OnRelease += fbBtnPressed;
		// The flag is cleared in destroyMenu rather than OnDisable, so it stays set through the
		// close animation.
		GameManager.Instance.isShowingMessageMenu = true;
	}
	
	void OnDisable () {
		closeBtn.OnRelease -= closeBtnPressed;
		purchaseBtn.OnRelease -= purchaseBtnPressed;
		ytBtn.OnRelease -= ytBtnPressed;
		twitterBtn.OnRelease -= twitterBtnPressed;
		fbBtn.OnRelease -= fbBtnPressed;
		UIControllerManager.Instance.switchToOldSelectors();
	}

	

	void ytBtnPressed () {
		Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
	}


	void twitterBtnPressed () {
		Application.OpenURL("https://twitter.com/_DrameLin_");
	}


	void fbBtnPressed () {
		Application.OpenURL("https://www.facebook.com/dramelinstudios");
	}


	void purchaseBtnPressed () {
		Application.OpenURL("http://bit.ly/BugButcherLive");
	}


	void closeBtnPressed () {
		hideMenu();
	}
	
	
	
	
	/// <summary>
	/// Same close path as MessageMenu, but it shrinks from 0.5 instead of 0.8, and destroyMenu is
	/// reached only by name through the helper's callback.
	/// </summary>
	void hideMenu () {
		//animate
		ItweenHelpers.unhideAndScale(gameObject, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, 0.2f, iTween.EaseType.easeInBack, "destroyMenu", gameObject);
		
		GameObject smallLoadingMenu = GameObject.FindGameObjectWithTag("smallLoadingMenu");
		if (smallLoadingMenu != null) {
			Destroy(smallLoadingMenu);
		}
	}
	
	
	void destroyMenu () {
		GameManager.Instance.isShowingMessageMenu = false;
		Destroy(gameObject);
	}
	
	
}
