using UnityEngine;
using System.Collections;

/// <summary>
/// One key slot of the custom controls screen. It shows the key bound to its entry of
/// GameManager.customCtrls; a click waits for the next key and binds it. Escape keeps the old key.
/// </summary>
public class CustomCtrlSlotBehaviour : MonoBehaviour {
	// Entry of GameManager.customCtrls: 0 left, 1 right, 2 fire, 3 powerup, 4 punish, 5 dash.
	public int ctrlIndex;
	// Column of customCtrls: 0 key, 1 KeyPlayerOne, 2 keyPlayerTwo.
	public int playerNumber;
	public tk2dUIItem slotButton;
	public tk2dTextMesh keyText;
	public string listeningText = "...";
	bool isListening;
	int listenStartFrame;

	void OnEnable(){
		slotButton.OnRelease += startListening;
		updateButtonText();
	}
	void OnDisable(){
		slotButton.OnRelease -= startListening;
		if(isListening){
			isListening = false;
			GameManager.Instance.isListeningToKey = false;
			UIControllerManager.Instance.activate();
		}
	}

	public void updateButtonText(){
		keyText.text = GetAssignedKeyText.getKeyName(GetAssignedKeyText.getKey(ctrlIndex, playerNumber));
	}

	void startListening(){
		// One slot listens at a time.
		if(GameManager.Instance.isListeningToKey){
			return;
		}
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
		isListening = true;
		listenStartFrame = Time.frameCount;
		GameManager.Instance.isListeningToKey = true;
		// The menu must not take the key as navigation, confirm or exit meanwhile.
		UIControllerManager.Instance.deActivate();
		keyText.text = listeningText;
	}

	void Update(){
		// A confirm key that opened the slot this frame is not taken as the new key.
		if(!isListening || Time.frameCount == listenStartFrame){
			return;
		}
		// Bound on release, so the key's release cannot reach the menu once it listens again.
		foreach(KeyCode key in System.Enum.GetValues(typeof(KeyCode))){
			if(key == KeyCode.None || key.ToString().StartsWith("Mouse") || !Input.GetKeyUp(key)){
				continue;
			}
			if(key != KeyCode.Escape){
				bindKey(key);
			}
			isListening = false;
			updateButtonText();
			StartCoroutine(stopListeningNextFrame());
			return;
		}
	}

	void bindKey(KeyCode key){
		CustomControls ctrl = GameManager.Instance.customCtrls[ctrlIndex];
		switch(playerNumber){
			case 1: ctrl.KeyPlayerOne = key; break;
			case 2: ctrl.keyPlayerTwo = key; break;
			default: ctrl.key = key; break;
		}
	}

	IEnumerator stopListeningNextFrame(){
		yield return null;
		GameManager.Instance.isListeningToKey = false;
		UIControllerManager.Instance.activate();
	}
}
