using UnityEngine;

/// <summary>
/// One map button of the endless and arcade menus. It shows a lock while its map is locked, and
/// turnOn lights it as the chosen map.
/// </summary>
public class MissionButtonBehaviour : MonoBehaviour {
	public int mapNumber;
	public tk2dUIItem missionBtn;
	public GameObject lockIconObj;
	public GameObject selectedObj;

	void OnEnable(){
		updateLock();
	}
	public void turnOn(){
		updateLock();
		selectedObj.SetActive(true);
	}
	public void turnOff(){
		updateLock();
		selectedObj.SetActive(false);
	}
	// allMapUnlocks is indexed by map number, 1 to 5.
	void updateLock(){
		lockIconObj.SetActive(!GameManager.Instance.allMapUnlocks[mapNumber].IsUnlocked);
	}
}
