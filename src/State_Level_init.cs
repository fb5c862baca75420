/*
 * Level-start state. On activation it counts a try, turns off the alarm lights, and resets each
 * controller's canFire, game-over and grounded flags. It then sets health and the health-powerup
 * odds from the difficulty. In single-player levels outside the tutorial, it applies the chosen
 * suit's combo time and walking speed. Two-player mode overrides health with each controller's
 * multiplayerLives and uses the base combo time. It ends by hiding the UI controller manager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using FullInspector;

public class State_Level_init : FSM_GameState {

	public override void onActivate () {
		GameManager.Instance.currentLevelTries++;

		LevelManager.Instance.turnOffAlarmLights ();
				
		foreach (HarryController currentHarryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
			currentHarryCtrlScript.inputScript.canFire = true;
			currentHarryCtrlScript.harryIsGameOver = false;
			currentHarryCtrlScript.harryIsGrounded = true;
		}
		
		// Difficulty sets totalHealthTanks and the main controller's health to 8, 4 or 1, along
		// with the matching health-powerup probability. Any other difficulty leaves all three
		// unchanged.
		switch (GameManager.Instance.currentLevelDifficulty) {	
			case GameManager.levelDifficulties.easy:
				GameManager.Instance.totalHealthTanks = 8;
				UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 8f);

				LevelManager.Instance.powerupHealthProbability = GameManager.Instance.powerupHealthProbabilityEasy;
				break;
			case GameManager.levelDifficulties.medium:				
				GameManager.Instance.totalHealthTanks = 4;
				UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 4f);

				LevelManager.Instance.powerupHealthProbability = GameManager.Instance.powerupHealthProbabilityMedium;
				break;
			case GameManager.levelDifficulties.hard:
				GameManager.Instance.totalHealthTanks = 1;
				UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 1f);

				LevelManager.Instance.powerupHealthProbability = GameManager.Instance.powerupHealthProbabilityHard;
				break;
		}

		// Each pass overwrites totalHealthTanks, so the last controller in the list decides its
		// value. The int cast drops any fraction, for example 2.5 becomes 2.
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			foreach (HarryController currentHarryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
				GameManager.Instance.totalHealthTanks = (int)currentHarryCtrlScript.multiplayerLives;
				UIManager.Instance.setHarryHealth(currentHarryCtrlScript, currentHarryCtrlScript.multiplayerLives);
			}
		}

		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {
			if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
				// Only the combo suit lengthens combo time, by extraComboTime. The speed suit
				// raises walking speed, and the shield suit shows the shield animation. The
				// default case hides the combo perk, shield, speed lines and sprint smoke.
				switch (GameManager.Instance.currentHarrySuit) {
				case GameManager.harrySuits.suit_01_speed:
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harrySuperWalkSpeed;
					break;
				case GameManager.harrySuits.suit_02_shield:
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					LevelManager.Instance.harryCtrlScript.shieldAnim.gameObject.SetActive(true);
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;				
					break;
				case GameManager.harrySuits.suit_03_combo:
					UIManager.Instance.comboPerkObj.SetActive(true);
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime + GameManager.Instance.extraComboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;
					break;
				default:
					UIManager.Instance.comboPerkObj.SetActive(false);
					
					LevelManager.Instance.harryCtrlScript.shieldAnim.gameObject.SetActive(false);

					LevelManager.Instance.harryCtrlScript.speedLinesObj.SetActive(false);
					LevelManager.Instance.harryCtrlScript.sprintSmokeObj.SetActive(false);
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;
					break;
				}
			}
		}

		// Two-player mode always uses the base combo time, including in the tutorial.
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
		}
		
		UIManager.Instance.uiControllerManager.gameObject.SetActive (false);
	}
	
	public override void onDeactivate () {		
	}
}
