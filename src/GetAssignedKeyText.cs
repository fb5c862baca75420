using UnityEngine;

/// <summary>
/// A hint text that names the keys bound now, e.g. textFormat "{0} / {1}" with ctrlIndexes 0 and 1
/// shows the left and right keys.
/// </summary>
public class GetAssignedKeyText : MonoBehaviour {
	// Entries of GameManager.customCtrls: 0 left, 1 right, 2 fire, 3 powerup, 4 punish, 5 dash.
	public int[] ctrlIndexes;
	// Column of customCtrls: 0 key, 1 KeyPlayerOne, 2 keyPlayerTwo, as InputManagerANS reads them.
	public int playerNumber;
	public string textFormat = "{0}";

	public void updateKeys(){
		object[] keyNames = new object[ctrlIndexes.Length];
		for(int i = 0; i < ctrlIndexes.Length; i++){
			keyNames[i] = getKeyName(getKey(ctrlIndexes[i], playerNumber));
		}
		GetComponent<tk2dTextMesh>().text = string.Format(textFormat, keyNames);
	}

	public static KeyCode getKey(int ctrlIndex, int playerNumber){
		CustomControls ctrl = GameManager.Instance.customCtrls[ctrlIndex];
		switch(playerNumber){
			case 1: return ctrl.KeyPlayerOne;
			case 2: return ctrl.keyPlayerTwo;
			default: return ctrl.key;
		}
	}

	public static string getKeyName(KeyCode key){
		return key.ToString().ToUpper();
	}
}
