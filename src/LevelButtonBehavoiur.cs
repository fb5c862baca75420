/*
 * Drives one level-select button: it maps its slot to a global level, shows locked or star state
 * from the game's achievements, and on release becomes the selected level. activateButton resets
 * every listed button, records the level in the game and menu managers, and brings in the play
 * button, plus a performance panel for authenticated players.
 */
using UnityEngine;
using InControl;

public class LevelButtonBehavoiur : MonoBehaviour {
	public enum levelModes{
		isLocked,
		star0Unlocked,
		star1Unlocked,
		star2Unlocked,
		star3Unlocked,
		hardUnlocked,
	}
	/// <summary>
	/// Slot within the current map, not the global level; getLevelNumber converts it.
	/// </summary>
	public int currentLevelNumber;
	public string levelToLoad;
	public tk2dUIItem levelButton;
	public tk2dTextMesh levelText;
	public tk2dSpriteAnimator levelFrame;
	public tk2dSpriteAnimator star1Full;
	public tk2dSpriteAnimator star2Full;
	public tk2dSpriteAnimator star3Full;
	public GameObject unlockedStateObj;
	public GameObject lockedObj;
	public levelModes currentLevelMode;
	InputDevice inputDevice;
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps one release handler while active,
	/// however often the object is toggled.
	/// </summary>
	void OnEnable(){
		levelButton.OnRelease+=activateButton; 
	}
	void OnDisable(){
		levelButton.OnRelease-=activateButton;
	}
	
	public void activateButton(){
		// Locked buttons ignore the press, with no sound or selection change.
		if(currentLevelMode!=levelModes.isLocked){
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
			// Every listed button, this one included, gets the inactive look and its level
			// unselected, so only this level ends up selected among them.
			foreach(LevelButtonBehavoiur script in MainMenuBehaviour.Instance.allLevelButtonScripts){
				script.deActivateButton();		
				GameManager.Instance.allLevelAchievements[script.getLevelNumber(script.currentLevelNumber)].IsSelected=false;
			}
			
			GameManager.Instance.allLevelAchievements[getLevelNumber(currentLevelNumber)].IsSelected=true;
			levelText.color=new Color(1f,1f,1f);
			
			SpriteHelper.playClip(levelFrame,"Level_Select_Mission_Selection_Active");
			SpriteHelper.playClip(star1Full,"Level_Select_Star_Small_Yellow");
			SpriteHelper.playClip(star2Full,"Level_Select_Star_Small_Yellow");
			SpriteHelper.playClip(star3Full,"Level_Select_Star_Small_Yellow");
			
			MainMenuBehaviour.Instance.currentLevelToLoad=levelToLoad;
			MainMenuBehaviour.Instance.showLevelInfoButton();
			MainMenuBehaviour.Instance.updateLevelInfoTab(getLevelNumber(currentLevelNumber));
			GameManager.Instance.currentLevelNumber=getLevelNumber(currentLevelNumber);
			// Only an authenticated player gets the performance panel, spawned at x -1500 at the
			// camera's z plus 120 and slid to x -400 over 0.2 seconds.
			if(_GameCenterManager.Instance.isPlayerAuthenticated()){
				UIControllerManager.Instance.saveOldSelectors();
				GameObject perfMenu=Instantiate(MainMenuBehaviour.Instance.performanceMenuPrefab);
				perfMenu.transform.position=new Vector3(-1500,22,Camera.main.transform.position.z+120);
				MainMenuBehaviour.Instance.moveMenu(perfMenu,
				                                    new Vector3(-400,22,perfMenu.transform.position.z),
				                                    0.2f,
				                                    iTween.EaseType.easeOutBack,
				                                    "none",
				                                    this.gameObject);
			}
			MainMenuBehaviour.Instance.moveInPlayButton();		
			UIControllerManager.Instance.currentSelX=MainMenuBehaviour.Instance.playButtonSel;
			UIControllerManager.Instance.setSelectorTo(MainMenuBehaviour.Instance.playButtonSel,0);
			// The button pops from 1.1 scale back to 1 over half the overlay time.
			MainMenuBehaviour.Instance.unhideAndScale(this.gameObject,new Vector3(1.1f,1.1f,1.1f),new Vector3(1,1,1),MainMenuBehaviour.Instance.overlayScaleMenuTime/2,iTween.EaseType.easeOutElastic,"none",this.gameObject);
		}
	}
	/// <summary>
	/// Six slots per map: map 2, slot 3 gives (2-1)*6+3 = 9; the result indexes
	/// allLevelAchievements, so it must be in range there.
	/// </summary>
	public int getLevelNumber(int buttonNumber){
		return ((GameManager.Instance.currentMapNumber-1)*6)+buttonNumber;
	}
	public void deActivateButton(){
		levelText.color=new Color(1f,1f,1f);
		SpriteHelper.playClip(star1Full,"Level_Select_Star_Small_Blue");
		SpriteHelper.playClip(star2Full,"Level_Select_Star_Small_Blue");
		SpriteHelper.playClip(star3Full,"Level_Select_Star_Small_Blue");
			updateBgFrameColor();
	}
	void updateBgFrameColor(){
		SpriteHelper.playClip(levelFrame,"Level_Select_Mission_Selection");
	}
	/// <summary>
	/// Slot 3 on map 2 shows 09 but loads level_03, since the text uses the global number and the
	/// scene name uses the slot.
	/// </summary>
	public void updateButton(int levelInputNumber){
		currentLevelNumber=levelInputNumber;
		levelText.text=getLevelNumber(currentLevelNumber).ToString("00");
		levelToLoad="level_"+currentLevelNumber.ToString("00");
		// The selected level keeps its frame; both numbers compared are global.
		if(GameManager.Instance.currentLevelNumber!=getLevelNumber(currentLevelNumber)){
			updateBgFrameColor();
		}
		
		// Locked levels skip star setup; unlocked ones choose a star view from stars achieved.
		if(!GameManager.Instance.allLevelAchievements[getLevelNumber(currentLevelNumber)].Unlocked){
			setToLocked();
		}else{
			unlockStars(getLevelNumber(currentLevelNumber));
		}
		
	}
	void unlockStars(int levelInputNumber){
		// A count outside 0 to 3 matches no case and leaves the previous mode and visuals.
		switch (GameManager.Instance.getCurrentLevelStarsAchieved(levelInputNumber)){
			case 0:
				setTo0Star();
				break;
			case 1:
				setTo1Star();
				break;
			case 2:
				setTo2Star();
				break;
			case 3:
				setTo3Star();
				break;
		}
	}
	void setToLocked(){
		currentLevelMode=levelModes.isLocked;
		lockedObj.SetActive(true);
		unlockedStateObj.SetActive(false);
	}
	/// <summary>
	/// Each star setter shows the first N stars and hides the rest, besides recording the mode.
	/// </summary>
	void setTo0Star(){
		currentLevelMode=levelModes.star0Unlocked;
		lockedObj.SetActive(false);
		unlockedStateObj.SetActive(true);
		star1Full.gameObject.SetActive(false);
		star2Full.gameObject.SetActive(false);
		star3Full.gameObject.SetActive(false);
	}
	void setTo1Star(){
		currentLevelMode=levelModes.star1Unlocked;
		lockedObj.SetActive(false);
		unlockedStateObj.SetActive(true);
		star1Full.gameObject.SetActive(true);
		star2Full.gameObject.SetActive(false);
		star3Full.gameObject.SetActive(false);
	}
	void setTo2Star(){
		currentLevelMode=levelModes.star2Unlocked;
		lockedObj.SetActive(false);
		unlockedStateObj.SetActive(true);
		star1Full.gameObject.SetActive(true);
		star2Full.gameObject.SetActive(true);
		star3Full.gameObject.SetActive(false);
	}
	void setTo3Star(){
		currentLevelMode=levelModes.star3Unlocked;
		lockedObj.SetActive(false);
		unlockedStateObj.SetActive(true);
		star1Full.gameObject.SetActive(true);
		star2Full.gameObject.SetActive(true);
		star3Full.gameObject.SetActive(true);
	}
	/// <summary>
	/// Same visuals as three stars, but records hardUnlocked.
	/// </summary>
	void setToHard(){
		currentLevelMode=levelModes.hardUnlocked;
		lockedObj.SetActive(false);
		unlockedStateObj.SetActive(true);
		star1Full.gameObject.SetActive(true);
		star2Full.gameObject.SetActive(true);
		star3Full.gameObject.SetActive(true);
	}
	void hideVignette(){
		MainMenuBehaviour.Instance.vignetteHalfTransparent.SetActive(false);
	}
}
