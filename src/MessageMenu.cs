/*
 * Shows a modal message with either a single close button or yes/no buttons, chosen by
 * currentMessageType, and reports the choice through static events. While enabled, it swaps the
 * controller selector set for its own list and clears the B, Y, X and trigger shortcuts. The saved
 * set is restored on disable. Any choice, escape, or a controller back or menu press starts a
 * shrink animation whose callback destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageMenu : MonoBehaviour {

	public delegate void MessageMenuEvent ();

	//senders
	public TextMesh headlineText;
	public TextMesh infoText;
	public tk2dUIItem closeBtn;
	public tk2dUIItem yesBtn;
	public tk2dUIItem noBtn;

	//listener
	public static event MessageMenuEvent yesPressed;
	/// <summary>
	/// These events are static, so their handlers are shared by every MessageMenu instance and are
	/// not cleared when one is destroyed.
	/// </summary>
	public static event MessageMenuEvent noPressed;
	public static event MessageMenuEvent menuClosed;

	public UIControllerSelector yesSel;
	public UIControllerSelector noSel;
	public UIControllerSelector closeSel;
	public List<UIControllerSelector> allMessageMenuUISelectors = new List<UIControllerSelector>();
	private InControl.InputDevice inputDevice;
	
	void OnEnable () {
		//set current ui selectors
		UIControllerManager.Instance.saveOldSelectors();
		UIControllerManager.Instance.setUIContainer(allMessageMenuUISelectors);
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelX = null;
		UIControllerManager.Instance.currentSelTriggerLeft = null;
		UIControllerManager.Instance.currentSelTriggerRight = null;

		closeBtn.OnRelease += closeBtnPressed;
		yesBtn.OnRelease += yesBtnPressed;
		noBtn.OnRelease += noBtnPressed;
		GameManager.Instance.isShowingMessageMenu = true;

		updateButtonVisibility();
	}

	void OnDisable () {
		closeBtn.OnRelease -= closeBtnPressed;
		yesBtn.OnRelease -= yesBtnPressed;
		noBtn.OnRelease -= noBtnPressed;
		GameManager.Instance.isShowingMessageMenu = false;
		UIControllerManager.Instance.switchToOldSelectors();
	}




	void Update () {
		inputDevice = InControl.InputManager.ActiveDevice;

		// Escape, controller back and menu all count as a no answer, whatever the message type.
		if (Input.GetKeyUp("escape") || inputDevice.Action2.WasReleased || inputDevice.MenuWasPressed) {
			//trigger close when esc key was pressed
			noBtnPressed();
		}
	}



	public enum messageType {infoMessage, confirmMessage, none};
	public messageType currentMessageType = messageType.infoMessage;
	public bool messageVisible = false;

	public void updateButtonVisibility () {

		switch (currentMessageType) {
		case messageType.infoMessage:
			UIControllerManager.Instance.currentSelScript = closeSel;
			UIControllerManager.Instance.currentExitScript = closeSel;
			closeBtn.gameObject.SetActive(true);
			yesBtn.gameObject.SetActive(false);
			noBtn.gameObject.SetActive(false);
			messageVisible = true;
			break;
		
		case messageType.confirmMessage:
			// The no button is made both the selected and the exit button only after a 0.25 s wait
			// in setExitSelAfter, not at once.
			StartCoroutine(setExitSelAfter());
			closeBtn.gameObject.SetActive(false);
			yesBtn.gameObject.SetActive(true);
			noBtn.gameObject.SetActive(true);
			messageVisible = true;
			break;

		// Hides every button and leaves messageVisible unchanged.
		case messageType.none:
			closeBtn.gameObject.SetActive(false);
			yesBtn.gameObject.SetActive(false);
			noBtn.gameObject.SetActive(false);
			break;
		}
		UIControllerManager.Instance.activate();
	}

	IEnumerator setExitSelAfter () {
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds(0.25f));
		UIControllerManager.Instance.setSelectorTo(noSel, 0);
		UIControllerManager.Instance.currentSelScript = noSel;
		UIControllerManager.Instance.currentExitScript = noSel;
	}



	//button functions
	void yesBtnPressed () {
		if (yesPressed != null) {
			yesPressed();
		}
		hideMenu();
	}
	
	
	void noBtnPressed () {
		if (noPressed != null) {
			noPressed();
		}
		hideMenu();
	}
	
	
	void closeBtnPressed () {
		if (menuClosed != null) {
			menuClosed();
		}
		hideMenu();
	}
	
	
	
	
	void hideMenu () {
		// The helper gets a 0.8 scale, Vector3.zero, 0.2 s and easeInBack, and receives
		// destroyMenu by name as its callback; nothing else here calls destroyMenu.
		messageVisible = false;
		//animate
		ItweenHelpers.unhideAndScale(gameObject, new Vector3(0.8f, 0.8f, 0.8f), Vector3.zero, 0.2f, iTween.EaseType.easeInBack, "destroyMenu", gameObject);

		// An object tagged smallLoadingMenu, if one is found, is removed together with the menu.
		GameObject smallLoadingMenu = GameObject.FindGameObjectWithTag("smallLoadingMenu");
		if (smallLoadingMenu != null) {
			Destroy(smallLoadingMenu);
		}
	}

	
	void destroyMenu () {
		Destroy(gameObject);
	}
	
	
}
