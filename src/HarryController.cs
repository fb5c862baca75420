/*
 * Keeps one player's run values and turns input calls and enemy contact into changes on the
 * player's own state machine, movement script and weapon trigger. Awake fills any unset links from
 * the player's GameObject and children, then hands this controller to the InputManagerANS. A hit
 * goes through harryIsHit, which either starts the hitFor push coroutine or calls callDeath, while
 * callPunishState starts hitFor on the other players directly. Players reach each other through
 * LevelManager.Instance.allHarryCtrlScripts, which callDeath also checks to find the last death,
 * and LevelManager advances the combo that enemyKilled scores with.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One player: score, money, combo, health and flags, the links to its input, movement, weapon and
/// state machine, and the actions the input calls (dash, punish, powerup, weapon pickup). An enemy
/// that touches the player hits him; with no health left he is dead and the game is over for him.
/// </summary>
public class HarryController : MonoBehaviour {

	public enum harryStates { harryIsIdle, harryIsWalking, harryIsShooting, harryIsDashing, harryIsAgainstWall, harryIsChargingFire, harryIsFalling, harryIsHitLeft, harryIsHitRight, harryIsDead };
	public enum weaponTypes { none, machineGun, gatlingGun, rocketLauncher, railGun, lightningGun, bonus };
	public enum powerupTypes { none, speedUp, freeze, rockets, bubble, bonus };
	public enum perkTypes { none, bonus };

	/// <summary>
	/// addToMultiMeter maps player 1 to powerup button 0 and player 2 to button 1 when there are
	/// enough buttons, with 0 clamped onto button 0; in a two player endless run callDeath treats
	/// every number but 1 as player two.
	/// </summary>
	public int playerNumber = 0;
	public FSM_StateManager fsmManager;
	public InputManagerANS inputScript;
	public HarryMovement moveScript;
	public TriggerAmmo triggerScript;

	public tk2dSpriteAnimator currentMainAnimator;
	public tk2dSpriteAnimator currentDeathAnimator;
	public tk2dSpriteAnimator shieldAnim;
	public GameObject speedLinesObj;
	public GameObject sprintSmokeObj;

	public tk2dSpriteAnimation animLibaryEasy;
	public tk2dSpriteAnimation animLibaryMedium;
	public tk2dSpriteAnimation animLibaryHard;
	public tk2dSpriteAnimation animLibaryDeathEasy;
	public tk2dSpriteAnimation animLibaryDeathMedium;
	public tk2dSpriteAnimation animLibaryDeathHard;
	public tk2dSpriteAnimation animLibaryBlueMedium;
	public tk2dSpriteAnimation animLibaryBlueHard;
	public tk2dSpriteAnimation animLibaryBlueDeathMedium;
	public tk2dSpriteAnimation animLibaryBlueDeathHard;

	public float multiplayerLives = 3f;
	public int punishComboStep = 10;
	public float hitTime = 0.5f;
	public float hitPushSpeed = 400f;
	/// <summary>
	/// Also the length of hitCoolDown after any hit that gets past the first guard in harryIsHit,
	/// including a hit the bubble takes.
	/// </summary>
	public float hitInvincibleTime = 1.5f;
	public float dashCoolDownTime = 0.6f;
	public float powerupTime = 5f;
	public float stunTime = 1.5f;
	public float elevatorRaiseStep = 50f;

	[HideInInspector] public harryStates currentHarryState;
	[HideInInspector] public weaponTypes currentWeaponType = weaponTypes.machineGun;
	[HideInInspector] public powerupTypes currentPowerup = powerupTypes.speedUp;
	[HideInInspector] public GameManager.punishPower currentPunishPower;

	[HideInInspector] public int currentLevelScore;
	[HideInInspector] public int currentLevelMoney;
	[HideInInspector] public int currentCombo;
	[HideInInspector] public int currentHighestCombo = 1;
	[HideInInspector] public float comboTimeLeft;
	[HideInInspector] public int enemiesKilled;
	[HideInInspector] public int numberOfRevives;
	[HideInInspector] public int hitsTaken;
	/// <summary>
	/// Only ever 1 or -1 through setSpriteDirection; callPunishState reads its sign to choose the
	/// stun push direction.
	/// </summary>
	[HideInInspector] public float spriteDirection = 1f;

	[HideInInspector] public bool harryIsAnimated;
	[HideInInspector] public bool harryIsBeaming;
	[HideInInspector] public bool harryIsGameOver;
	[HideInInspector] public bool harryIsGrounded;
	[HideInInspector] public bool harryIsInvincible;
	[HideInInspector] public bool harryIsMoving;
	[HideInInspector] public bool dashIsCoolingDown;
	[HideInInspector] public bool speedUpPowerupIsOn;

	/// <summary>
	/// Seconds left in which harryIsHit ignores hits; Update counts it down, and it may end
	/// slightly below zero, which counts as over.
	/// </summary>
	private float hitCoolDown;

	void Awake() {
		if(fsmManager == null) {
			// The first FSM_StateManager found below the player, inactive ones included, is taken,
			// so at least one must exist.
			fsmManager = GetComponentsInChildren<FSM_StateManager>(true)[0];
		}
		if(inputScript == null) {
			inputScript = GetComponent<InputManagerANS>();
		}
		if(moveScript == null) {
			moveScript = GetComponent<HarryMovement>();
		}
		if(triggerScript == null) {
			triggerScript = GetComponentInChildren<TriggerAmmo>();
		}
		// Runs even when inputScript was set in the Inspector, so the input always calls back into
		// this controller.
		inputScript.harryCtrlScript = this;
	}

	void Update() {
		if(hitCoolDown > 0f) {
			hitCoolDown -= Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider coll) {
		if(coll.tag == "enemy") {
			// True when the enemy is left of the player, e.g. enemy x 100 and player x 150; hitFor
			// then pushes toward +x, away from it.
			harryIsHit(coll.transform.position.x < transform.position.x);
		}
	}

	// ANIMATION
	public void playMove() {
		SpriteHelper.playClip(currentMainAnimator, "Run_Move");
	}

	public void playAgainstWall() {
		SpriteHelper.playClip(currentMainAnimator, "Run_AgainstWall");
	}

	public void playChargeClip() {
		SpriteHelper.playClip(currentMainAnimator, "Run_Charge");
	}

	/// <summary>
	/// Below 0 faces left, otherwise right; only the sign of the sprite's x scale changes.
	/// </summary>
	public void setSpriteDirection(float direction) {
		spriteDirection = direction < 0f ? -1f : 1f;
		Vector3 scale = currentMainAnimator.Sprite.scale;
		// Abs keeps the sprite's size and sets only the sign, e.g. an x scale of -2 with direction
		// 1 becomes 2.
		currentMainAnimator.Sprite.scale = new Vector3(spriteDirection * Mathf.Abs(scale.x), scale.y, scale.z);
	}

	// ACTIONS
	public void callDashState() {
		// While this state is current, harryIsHit ignores hits.
		fsmManager.changeState<State_Harry_isDashing>();
	}

	public void startDashCoolDown() {
		StartCoroutine(dashCoolDown());
	}

	IEnumerator dashCoolDown() {
		// Only the flag is kept here; a second call while one wait runs starts another coroutine,
		// and the first to finish clears the flag.
		dashIsCoolingDown = true;
		yield return new WaitForSeconds(dashCoolDownTime);
		dashIsCoolingDown = false;
	}

	/// <summary>
	/// Uses the punish power held on the other player, who is stunned as if hit.
	/// </summary>
	public void callPunishState() {
		if(currentPunishPower == GameManager.punishPower.none) {
			return;
		}
		// Cleared before the loop, so one held power stuns each other living player once and is
		// then gone.
		currentPunishPower = GameManager.punishPower.none;
		foreach (HarryController otherHarry in LevelManager.Instance.allHarryCtrlScripts) {
			if(otherHarry != this && !otherHarry.harryIsGameOver) {
				// hitFor runs on the other player's MonoBehaviour and skips harryIsHit, so it
				// costs no health and ignores invincibility and the bubble; a target facing left
				// is pushed toward +x.
				otherHarry.StartCoroutine(otherHarry.hitFor(stunTime, otherHarry.spriteDirection < 0f));
			}
		}
	}

	public void raiseElevatorOfOtherHarry() {
		foreach (HarryController otherHarry in LevelManager.Instance.allHarryCtrlScripts) {
			if(otherHarry != this) {
				Vector3 pos = otherHarry.transform.position;
				otherHarry.transform.position = new Vector3(pos.x, pos.y + elevatorRaiseStep, pos.z);
			}
		}
	}

	public void callPowerupState() {
		// The powerup is read now, so a later change to currentPowerup does not affect a running
		// one; only speedUp and freeze wait for powerupTime.
		StartCoroutine(powerupFor(currentPowerup, powerupTime));
	}

	IEnumerator powerupFor(powerupTypes powerup, float time) {
		switch(powerup) {
			case powerupTypes.speedUp:
				speedUpPowerupIsOn = true;
				speedLinesObj.SetActive(true);
				yield return new WaitForSeconds(time);
				speedUpPowerupIsOn = false;
				speedLinesObj.SetActive(false);
				break;
			case powerupTypes.freeze:
				// freezeIsOn is shared on LevelManager, so when two freezes overlap the first to
				// end turns it off.
				LevelManager.Instance.freezeIsOn = true;
				yield return new WaitForSeconds(time);
				LevelManager.Instance.freezeIsOn = false;
				break;
			case powerupTypes.rockets:
				// Every object tagged enemy must carry an EnemyBehaviour; each is handed this
				// player in callDeath.
				foreach (GameObject enemyObj in GameObject.FindGameObjectsWithTag("enemy")) {
					enemyObj.GetComponent<EnemyBehaviour>().callDeath(this);
				}
				break;
			case powerupTypes.bubble:
				// The bubble takes the next hit instead of the player.
				shieldAnim.gameObject.SetActive(true);
				break;
		}
	}

	public void callWeaponPickup() {
		triggerScript.releaseFireInit();
		triggerScript.deleteRailGun();
		triggerScript.getSettingsManagerSettings();
	}

	// SCORE
	public void enemyKilled(EnemyBehaviour enemyScript) {
		enemiesKilled++;
		// The combo goes up before scoring, so each kill counts at its new value: the fourth kill
		// in a row of an enemy worth 100 adds 400.
		LevelManager.Instance.updateComboCounter(this);
		currentLevelScore += enemyScript.scoreValue * currentCombo;
		currentLevelMoney += GameManager.Instance.coinValue;
		addToMultiMeter();
	}

	/// <summary>
	/// While the interface allows it, each hit fills this player's powerup meter by the
	/// SettingsManager amount, up to full.
	/// </summary>
	public void addToMultiMeter() {
		if(UIManager.Instance.canAddToMultiMeter) {
			int buttonIndex = Mathf.Clamp(playerNumber - 1, 0, UIManager.Instance.allPowerupButtons.Length - 1);
			// The meter stays within 0 to 1, e.g. 0.9 plus an add of 0.25 gives 1.15 and is kept
			// at 1.
			float meterValue = UIManager.Instance.allPowerupButtons[buttonIndex].currentMultiMeterValue + SettingsManager.Instance.powerupMeterAdd;
			UIManager.Instance.allPowerupButtons[buttonIndex].currentMultiMeterValue = Mathf.Clamp(meterValue, 0f, 1f);
		}
	}

	// HEALTH
	/// <summary>
	/// Health starts at the level's health tanks (each player's multiplayerLives in two player
	/// mode) and each hit takes one.
	/// </summary>
	public void harryIsHit(bool isHitFromLeft) {
		// Any of these drops the hit before it sets the cooldown or touches the bubble.
		if(harryIsInvincible || harryIsGameOver || hitCoolDown > 0f || fsmManager.currentState is State_Harry_isDashing) {
			return;
		}
		hitCoolDown = hitInvincibleTime;

		// The bubble takes this hit with no health lost and no combo reset, but the cooldown set
		// above still applies.
		if(shieldAnim.gameObject.activeSelf) {
			shieldAnim.gameObject.SetActive(false);
			return;
		}

		hitsTaken++;
		// hitsTaken is counted against the start health, e.g. with 3 tanks the first hit leaves 2
		// and the third leaves 0 and calls callDeath.
		float startHealth = GameManager.Instance.currentPlayers == GameManager.players.twoPlayer ? multiplayerLives : (float)(int)GameManager.Instance.totalHealthTanks;
		float healthLeft = Mathf.Clamp(startHealth - hitsTaken, 0f, startHealth);
		UIManager.Instance.setHarryHealth(this, healthLeft);
		LevelManager.Instance.resetComboCounter(this, false);

		if(healthLeft <= 0f) {
			callDeath();
		} else {
			StartCoroutine(hitFor(hitTime, isHitFromLeft));
		}
	}

	/// <summary>
	/// The player is pushed away from the hit and takes no input until the time is over.
	/// </summary>
	public IEnumerator hitFor(float time, bool isHitFromLeft) {
		// Fire is released and the state machine is parked in the gun-down state so no
		// input-driven state runs during the push.
		triggerScript.releaseFireInit();
		fsmManager.changeState<State_Harry_isIdleWithGunDown>();
		currentHarryState = isHitFromLeft ? harryStates.harryIsHitLeft : harryStates.harryIsHitRight;
		SpriteHelper.playClip(currentMainAnimator, "Run_Hit");

		// Each frame moves the player at hitPushSpeed away from the hit, stopped by walls as
		// moveCharacter does; dying ends the push early.
		moveScript.moveDirection = new Vector3(isHitFromLeft ? 1f : -1f, 0f, 0f);
		moveScript.currentXSpeed = hitPushSpeed;
		float timeLeft = time;
		while(timeLeft > 0f && !harryIsGameOver) {
			moveScript.moveCharacter(1);
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		moveScript.currentXSpeed = 0f;

		if(!harryIsGameOver) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		}
	}

	/// <summary>
	/// Arcade: the level restarts once every player is dead. Endless: the run ends with the end
	/// screen that names who died.
	/// </summary>
	void callDeath() {
		// Set first, so harryIsHit and the loop below already count this player as out.
		harryIsGameOver = true;
		triggerScript.releaseFireInit();
		fsmManager.changeState<State_Harry_isIdleWithGunDown>();
		currentHarryState = harryStates.harryIsDead;
		GetComponent<Collider>().enabled = false;
		SpriteHelper.playClip(currentDeathAnimator, "Death");

		if(LevelManager.Instance.currentLevelMode == LevelManager.levelModes.endlessLevel) {
			UIManager_endless uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
			if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
				if(playerNumber == 1) {
					uiScript.fsmManager.changeState<State_GUI_endless_showingWinEndScreen_player1Died>();
				} else {
					uiScript.fsmManager.changeState<State_GUI_endless_showingWinEndScreen_player2Died>();
				}
			} else {
				uiScript.fsmManager.changeState<State_GUI_endless_showingWinEndScreen>();
			}
			return;
		}

		// Any living player ends this; only the last death, or the only player's, starts the
		// reload two seconds later.
		foreach (HarryController currentHarryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
			if(!currentHarryCtrlScript.harryIsGameOver) {
				return;
			}
		}
		StartCoroutine(reloadLevelAfter(2f));
	}

	IEnumerator reloadLevelAfter(float time) {
		yield return new WaitForSeconds(time);
		UIManager.Instance.callLevelReload();
	}
}
