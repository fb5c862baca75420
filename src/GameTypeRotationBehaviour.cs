/*
 * Puts this entry's select button into the main menu's game-type navigation container and focuses
 * it only at index 1; any other index removes it.
 */
using UnityEngine;

public class GameTypeRotationBehaviour : MonoBehaviour {
	public int currentIndex;
	public tk2dUIItem selectButton;
	public GameManager.gameMode currentGameType;
	public void updateUISelector(){
		UIControllerSelector uiSelector=(UIControllerSelector)selectButton.GetComponent("UIControllerSelector");
		if(currentIndex!=1){
			MainMenuBehaviour.Instance.allGameTypeMenuUIContainer.Remove(uiSelector);
		}else{
			MainMenuBehaviour.Instance.allGameTypeMenuUIContainer.Add(uiSelector);
			UIControllerManager.Instance.setSelectorTo(uiSelector,0);
		}
	}
}
