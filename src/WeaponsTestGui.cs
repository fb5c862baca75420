/*
 * Draws a debug panel with Unity's immediate-mode GUI, rebuilt on every OnGUI call, for testing
 * the win screen, powerups and weapons on either player. One button copies three text-field values
 * into player 1's score, money and highest combo and opens the win menu. The powerup buttons set a
 * powerup type and call callPowerupState. The weapon buttons set a weapon type, call
 * getSettingsManagerSettings on the trigger script and then call callWeaponPickup. Buttons ending
 * in _1 act on LevelManager's harryCtrlScript, and those ending in _2 act on harryCtrlScript_2.
 */
using UnityEngine;

public class WeaponsTestGui : MonoBehaviour {
	
	private HarryController harryControllerScript;
	private TriggerAmmo triggerScript;
	
	/// <summary>
	/// These strings are parsed with int.Parse only when Win Test 1 is pressed, so they must hold
	/// plain integers by then or the parse throws a FormatException.
	/// </summary>
	public string highScoreText = "3555";
	public string highestComboText = "50";
	public string coinsText = "350";
	
	
	void OnGUI () {
		// GUI.color tints every control drawn after it.
		GUI.color = Color.yellow;
		
		// Rects are placed from the bottom of the screen as Screen.height minus an offset, so the
		// panel stays at the bottom left at any resolution; GUI.Button returns true only in the
		// call where the click happens.
		if (GUI.Button (new Rect(10,Screen.height-230,100,30), "Win Test 1")){
			LevelManager.Instance.harryCtrlScript.currentLevelScore = int.Parse(highScoreText);
			LevelManager.Instance.harryCtrlScript.currentLevelMoney = int.Parse(coinsText);
			LevelManager.Instance.harryCtrlScript.currentHighestCombo = int.Parse(highestComboText);
			// The win menu opens with a null argument after the three values are written.
			UIManager.Instance.callWinMenu(null);
		}
		GUI.Label(new Rect(10,Screen.height-170,100,20), "Coins Cheat");
		// TextField returns the edited text, and assigning it back to the field keeps the edit for
		// the next OnGUI call; input is capped at 25 characters.
		coinsText = GUI.TextField(new Rect(110,Screen.height-170,100,20), coinsText, 25);
		
		GUI.Label(new Rect(10,Screen.height-150,100,20), "Combo Cheat");
		highestComboText = GUI.TextField(new Rect(110,Screen.height-150,100,20), highestComboText, 25);
		
		GUI.Label(new Rect(10,Screen.height-130,100,20), "Highscore Cheat");
		highScoreText = GUI.TextField(new Rect(110,Screen.height-130,100,20), highScoreText, 25);
		
		// Powerup buttons form two rows in columns 100 pixels apart: the upper row at height-115
		// is for player 2, and the lower row at height-90 is for player 1.
		if (GUI.Button (new Rect(10,Screen.height-115,100,25), "Pwr SpeedUp_2")){
			// Each powerup button writes the type first and then calls callPowerupState on the
			// same controller.
			LevelManager.Instance.harryCtrlScript_2.currentPowerup = HarryController.powerupTypes.speedUp;
			LevelManager.Instance.harryCtrlScript_2.callPowerupState();
		}
		
		if (GUI.Button (new Rect(10,Screen.height-90,100,25), "Pwr SpeedUp_1")){
			LevelManager.Instance.harryCtrlScript.currentPowerup = HarryController.powerupTypes.speedUp;
			LevelManager.Instance.harryCtrlScript.callPowerupState();
		}
		
		if (GUI.Button (new Rect(110,Screen.height-115,100,25), "Pwr Freeze_2")){
			LevelManager.Instance.harryCtrlScript_2.currentPowerup = HarryController.powerupTypes.freeze;
			LevelManager.Instance.harryCtrlScript_2.callPowerupState();
		}
		
		if (GUI.Button (new Rect(110,Screen.height-90,100,25), "Pwr Freeze_1")){
			LevelManager.Instance.harryCtrlScript.currentPowerup = HarryController.powerupTypes.freeze;
			LevelManager.Instance.harryCtrlScript.callPowerupState();
		}
		
		if (GUI.Button (new Rect(210,Screen.height-115,100,25), "Pwr Rocket_2")){
			LevelManager.Instance.harryCtrlScript_2.currentPowerup = HarryController.powerupTypes.rockets;
			LevelManager.Instance.harryCtrlScript_2.callPowerupState();
		}
		
		if (GUI.Button (new Rect(210,Screen.height-90,100,25), "Pwr Rocket_1")){
			LevelManager.Instance.harryCtrlScript.currentPowerup = HarryController.powerupTypes.rockets;
			LevelManager.Instance.harryCtrlScript.callPowerupState();
		}
		
		if (GUI.Button (new Rect(310,Screen.height-90,100,25), "Bubble_1")){
			LevelManager.Instance.harryCtrlScript.currentPowerup = HarryController.powerupTypes.bubble;
			LevelManager.Instance.harryCtrlScript.callPowerupState();
		}
		if (GUI.Button (new Rect(310,Screen.height-115,100,25), "Bubble_2")){
			LevelManager.Instance.harryCtrlScript_2.currentPowerup = HarryController.powerupTypes.bubble;
			LevelManager.Instance.harryCtrlScript_2.callPowerupState();
		}
		
		// Weapon buttons use the same two-row pattern lower down, with height-55 for player 2 and
		// height-20 for player 1; the machine gun buttons do not call updateWeaponIcon.
		if (GUI.Button (new Rect(10,Screen.height-55,100,30), "MachineGun_2")){
			LevelManager.Instance.harryCtrlScript_2.currentWeaponType = HarryController.weaponTypes.machineGun;
			LevelManager.Instance.harryCtrlScript_2.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript_2.callWeaponPickup();
		}
		
		if (GUI.Button (new Rect(10,Screen.height-20,100,30), "MachineGun_1")){
			LevelManager.Instance.harryCtrlScript.currentWeaponType = HarryController.weaponTypes.machineGun;
			LevelManager.Instance.harryCtrlScript.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript.callWeaponPickup();
		}
		
		// The rocket launcher buttons refresh the weapon icon before callWeaponPickup, while the
		// gatling, rail and lightning buttons refresh it after.
		if (GUI.Button (new Rect(110,Screen.height-55,100,30), "RocketLauncher_2")){
			LevelManager.Instance.harryCtrlScript_2.currentWeaponType = HarryController.weaponTypes.rocketLauncher;
			LevelManager.Instance.harryCtrlScript_2.triggerScript.getSettingsManagerSettings();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript_2);
			LevelManager.Instance.harryCtrlScript_2.callWeaponPickup();
		}
		
		if (GUI.Button (new Rect(110,Screen.height-20,100,30), "RocketLauncher_1")){
			LevelManager.Instance.harryCtrlScript.currentWeaponType = HarryController.weaponTypes.rocketLauncher;
			LevelManager.Instance.harryCtrlScript.triggerScript.getSettingsManagerSettings();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript);
			LevelManager.Instance.harryCtrlScript.callWeaponPickup();
		}
		
		if (GUI.Button (new Rect(210,Screen.height-55,100,30), "Gatling Gun_2")){
			LevelManager.Instance.harryCtrlScript_2.currentWeaponType = HarryController.weaponTypes.gatlingGun;
			LevelManager.Instance.harryCtrlScript_2.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript_2.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript_2);
		}
		
		if (GUI.Button (new Rect(210,Screen.height-20,100,30), "Gatling Gun_1")){
			LevelManager.Instance.harryCtrlScript.currentWeaponType = HarryController.weaponTypes.gatlingGun;
			LevelManager.Instance.harryCtrlScript.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript);
		}
		
		if (GUI.Button (new Rect(310,Screen.height-55,100,30), "RailGun_2")){
			LevelManager.Instance.harryCtrlScript_2.currentWeaponType = HarryController.weaponTypes.railGun;
			LevelManager.Instance.harryCtrlScript_2.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript_2.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript_2);
		}
		
		if (GUI.Button (new Rect(310,Screen.height-20,100,30), "RailGun_1")){
			LevelManager.Instance.harryCtrlScript.currentWeaponType = HarryController.weaponTypes.railGun;
			LevelManager.Instance.harryCtrlScript.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript);
		}
		
		if (GUI.Button (new Rect(410,Screen.height-55,100,30), "LightningGun_2")){
			LevelManager.Instance.harryCtrlScript_2.currentWeaponType = HarryController.weaponTypes.lightningGun;
			LevelManager.Instance.harryCtrlScript_2.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript_2.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript_2);
		}
		
		if (GUI.Button (new Rect(410,Screen.height-20,100,30), "LightningGun_1")){
			LevelManager.Instance.harryCtrlScript.currentWeaponType = HarryController.weaponTypes.lightningGun;
			LevelManager.Instance.harryCtrlScript.triggerScript.getSettingsManagerSettings();
			LevelManager.Instance.harryCtrlScript.callWeaponPickup();
			UIManager.Instance.updateWeaponIcon(LevelManager.Instance.harryCtrlScript);
		}
	}
}
