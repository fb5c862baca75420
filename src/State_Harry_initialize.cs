/*
 * Prepares a Harry character each time its initialize state activates, using state components
 * found from the Unity hierarchy in Awake. When all suits are unlocked, it picks animation
 * libraries by player count, difficulty and player number. It then finds the scene target Harry is
 * to walk to, resets the per-level combo, money and score counters and the input flags, and
 * re-enables the collider. When a target is set, it aims the move direction from the spawning
 * point toward that target and hands over to the coming-in state; otherwise Harry stays here with
 * no horizontal speed.
 */
using UnityEngine;

public class State_Harry_initialize : FSM_GameState {
	
	private FSM_StateManager		fsmManager;
	
	private HarryMovement			harryMoveScript;
	private HarryController			harryCtrlScript;
	private InputManagerANS			inputScript;
	
	void Awake() {
		// The state object sits under the state manager, which sits under the Harry object that
		// holds the movement and controller components, hence parent and then parent.parent.
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		
		harryMoveScript	= transform.parent.parent.GetComponent<HarryMovement>();
		harryCtrlScript	= transform.parent.parent.GetComponent<HarryController>();
		
		// Searched among the controller's children, so the input component may sit on the Harry
		// object itself or below it.
		inputScript = harryCtrlScript.GetComponentInChildren<InputManagerANS>();
	}
	
	override public void onActivate() {
		// ANIMATION LIB
		if(GameManager.Instance.allHarrySuitsAreUnlocked){
			if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
				switch(GameManager.Instance.currentLevelDifficulty) {
					case GameManager.levelDifficulties.easy:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryEasy;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryDeathEasy;
						break;
					
					case GameManager.levelDifficulties.medium:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryMedium;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryDeathMedium;
						break;
					
					case GameManager.levelDifficulties.hard:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryHard;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryDeathHard;
						break;
					
				}
			}
			
			// In two-player mode only medium and hard are matched; any other difficulty leaves
			// both animators on the libraries they already had.
			if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
				if(harryCtrlScript.playerNumber == 1) {
					switch(GameManager.Instance.currentLevelDifficulty) {
					case GameManager.levelDifficulties.medium:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryMedium;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryDeathMedium;
						print("**** SET ANIM LIBRARY TO MEDIUM ***");
						break;
					
					case GameManager.levelDifficulties.hard:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryHard;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryDeathHard;
						print("**** SET ANIM LIBRARY TO HARD ***");
						break;
					}
				}
				
				// Player 2 gets the Blue set of libraries for the same two difficulties.
				if(harryCtrlScript.playerNumber == 2) {
					switch(GameManager.Instance.currentLevelDifficulty) {
					case GameManager.levelDifficulties.medium:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryBlueMedium;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryBlueDeathMedium;
						print("**** SET ANIM LIBRARY TO MEDIUM ***");
						break;
					
					case GameManager.levelDifficulties.hard:
						harryCtrlScript.currentMainAnimator.Library = harryCtrlScript.animLibaryBlueHard;
						harryCtrlScript.currentDeathAnimator.Library = harryCtrlScript.animLibaryBlueDeathHard;
						print("**** SET ANIM LIBRARY TO HARD ***");
						break; 
					}
				}
			}
		}
		
		inputScript.callLeftOrRightReleased();
		
		// set targetPos 
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			// GameObject.Find matches an exact name among active objects only, so the named target
			// must exist and be active in the scene before .transform is read.
			harryMoveScript.targetPos = GameObject.Find("HarryTargetPos").transform;
		}
		
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			if(harryCtrlScript.playerNumber == 1) {
				harryMoveScript.targetPos = GameObject.Find("HarryTargetPos_01").transform;
			}
			
			if(harryCtrlScript.playerNumber == 2) {
				harryMoveScript.targetPos = GameObject.Find("HarryTargetPos_02").transform;
			}
		}

		UIManager.Instance.updateFireButton();
		
		// The new level starts with a highest combo of 1 and a current combo of 0.
		harryCtrlScript.currentHighestCombo = 1;
		harryCtrlScript.currentCombo = 0;
		
		harryCtrlScript.currentLevelMoney 	= 0;
		harryCtrlScript.currentLevelScore	= 0;
		
		harryCtrlScript.inputScript.leftKeyIsDown = false;
		harryCtrlScript.inputScript.rightKeyIsDown = false;
		harryCtrlScript.inputScript.fireIsDown = false;
		
		harryCtrlScript.gameObject.GetComponent<Collider>().enabled = true;
		harryCtrlScript.harryIsGrounded = false;
		
		// targetPos stays null only when no branch above assigned it and it held no earlier value,
		// for example for a player number other than 1 or 2.
		if(harryMoveScript.targetPos != null) {
			harryMoveScript.hasTouchedTargetPos = false;
			
			Vector3 directionToTarget = (harryMoveScript.targetPos.position-harryMoveScript.spawningPos.position).normalized;
			// Only the x part of the direction is kept, and the y and z of the current
			// moveDirection are kept with it. Example: spawn (0,0,0) and target (-4,3,0) give
			// (-0.8,0.6,0); with moveDirection (1,0,0) this becomes (-0.8,0,0) and then normalizes
			// to (-1,0,0). A target straight above the spawn gives a zero vector.
			harryMoveScript.moveDirection = new Vector3(directionToTarget.x, harryMoveScript.moveDirection.y, harryMoveScript.moveDirection.z).normalized;
			
			fsmManager.changeState<State_Harry_isComingIn>();	
		} else {
			// Without a target, Harry remains in this state with zero horizontal speed.
			harryMoveScript.currentXSpeed = 0;
		}
	}
	
	override public void onDeactivate() 	{
		
	}
}
