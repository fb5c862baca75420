/*
 * Runs the level's opening sequence: the intro comic panels, the logo animations, the spaceship
 * landing, and the tutorial message boxes, all driven by switching the shared FSM_StateManager
 * between StartLevel states. While enabled it listens to two HarryMovement trigger events and two
 * skip buttons, and their handlers move that FSM to the chatting, dash or spaceship states. State
 * classes reach it through Instance or through their parent transform, and call its public call*
 * and message methods. The comic advances either by Space presses in Update after callComicAnim,
 * or on timers in animateComicPanels. Both paths can end in comicNextPressed, which moves the ship
 * panel off screen and starts the timed landing sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InControl;

public class StartLevelStateManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; other scripts reach the scene's manager through it.
    /// </summary>
    public static StartLevelStateManager Instance { get; private set; }

	public TextMesh hitMugsInfo;


	public Animation spaceShipAnim;
	public Animation cameraAnim;
	public CameraBehaviour cameraScript;
	public Scientist_Base scientistScript;
	public GameObject chattingTrigger;
	public GameObject tutorialNotificationObj;
	public Animation camShakeAnim;

	public GameObject comicPanelMoverObj;
	public GameObject[] allComicPanels;
	public tk2dSpriteAnimator ansLogo;
	public tk2dUIItem skipIntroCloseBtn;
	public tk2dUIItem skipIntroWideBtn;
	public tk2dUIItem comicNextBtn;

	public Animation introAnimCtrl;

	public Animation landingStreakMaskAnim;
	public GameObject moveOutSpaceShipCtrl;

	public GameObject spaceShiptThirdThrusterObj;

	public GameObject mainEntranceDoor;
	public GameObject rightWall;
	public GameObject rightWallRB;

	public tk2dSpriteAnimator[] allWindAnims;

	public AudioSource spaceShipEngineSFX;
	public AudioSource spaceShipEngineOffSFX;
	public AudioSource spaceShipLandingGearSFX;
	public AudioSource spaceShipLandSFX;
	public AudioSource spaceShipOpenHatchSFX;

	public AudioSource stageWindSFX;
	public AudioSource stageMusicBG;
	public AudioSource entranceDoorOpenSFX;

	public FSM_StateManager fsmManager;

	public Transform scientistChattingPos;
	public Transform scientistThrowingPos;
	public Transform scientistHackingPosA;
	public Transform scientistHackingPosB;
	public Transform scientistHackingPosC;
	public Transform scientistHackingPosD;
	public Transform scientistHackingPosE;
	public Transform harryChattingPos;

	public tk2dSpriteAnimator pointingFingerPowerup;
	public tk2dSpriteAnimator pointingFingerFire;
	public tk2dSpriteAnimator pointingFingerCombo;
	public int explainWeaponTarget = 5;
	public int explainComboTarget = 20;

	public GameObject notificationBarObj;
	public GameObject leftRightMessageObj;
	public GameObject fireButtonMessageObj;
	public GameObject powerupMessageObj;
	public GameObject comboMessageObj;

	public GameObject tvOSNotificationBarObj;
	public GameObject tvOSMoveMessageObj;
	public GameObject tvOSFireMessageObj;
	public GameObject tvOSDashMessageObj;
	public GameObject tvOSPowerMessageObj;

	public GameObject controllerNotificationBarObj;
	public GameObject controllerMoveMessageObj;
	public GameObject controllerFireMessageObj;
	public GameObject controllerDashMessageObj;
	public GameObject controllerPowerMessageObj;

	public tk2dTextMesh ansText;
	public tk2dTextMesh tbbText;
	public GameObject bbLogoTop;
	public GameObject bbLogoBottom;
	public tk2dSpriteAnimator bbSmokeEffectAnim;
	public tk2dSpriteAnimator bbExplosionEffectAnim;
	public tk2dSpriteAnimator bbHighlightsAnim;
	public tk2dSpriteAnimator bbWeaponAnim;
	public AudioSource bbExplosionSFX;
	public AudioSource bbSteamSFX;
	public AudioSource bbLogoCollideSFX;
	public AudioSource bbLogoChargeSFX;

	public AudioSource tutorialFinishedSFX;
	public ParticleSystem bbLogoParticles;

	public GameObject dashTutorialText;

	/// <summary>
	/// Once true, touching the dash trigger no longer re-enters the dash explanation state.
	/// </summary>
	[HideInInspector]
	public bool dashWasPressed = false;

	/// <summary>
	/// Lets Update handle Space presses as comic page turns. Set by callComicAnim; cleared after
	/// the last panel or when the intro is skipped.
	/// </summary>
	private bool comicIsActive = false;
	/// <summary>
	/// Index of the comic panel currently on screen; callComicAnim shows panel 0.
	/// </summary>
	private int comicIndexCounter = 0;

	/// <summary>
	/// Paired with OnDisable so the static HarryMovement events, which hold delegate references,
	/// never call into a disabled or destroyed manager.
	/// </summary>
	void OnEnable() {

		HarryMovement.touchedTriggerTalkToScientist += changeStateToChatting;
		HarryMovement.touchedTriggerDash += changeStateToExplainDash;
		skipIntroCloseBtn.OnRelease += skipIntroPressed;
		skipIntroWideBtn.OnRelease += skipIntroPressed;
	}

	void OnDisable() {

		HarryMovement.touchedTriggerTalkToScientist -= changeStateToChatting;
		HarryMovement.touchedTriggerDash -= changeStateToExplainDash;
		skipIntroCloseBtn.OnRelease -= skipIntroPressed;
		skipIntroWideBtn.OnRelease -= skipIntroPressed;
	}

	void Awake () {
		// Keeps one manager per scene; a second copy destroys its own game object and leaves
		// Instance as it is.
		if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	
		// Enables the level FSM and starts the scientist's own state machine in the chatting
		// state, facing with a positive x scale.
		fsmManager.enabled = true;
		scientistScript.fsmManager.gameObject.SetActive(true);
		scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
		scientistScript.mainAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
    }
	
	// Update is called once per frame
	void Update () {

		// Written every frame, so while this manager updates, Harry stays invincible even if other
		// code clears the flag.
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;


		// Worked example with 7 panels: presses 1 to 6 raise the counter to 1..6 and reveal that
		// panel. Press 7 makes the counter equal Length, which closes the comic, runs
		// comicNextPressed and resets the counter to 0.
		if (comicIsActive && Input.GetKeyUp(KeyCode.Space)) {
			comicIndexCounter++;

			if (comicIndexCounter < allComicPanels.Length) {
				// A panel that is already active is not scaled in a second time.
				if (!allComicPanels[comicIndexCounter].activeInHierarchy) {
					UIManager.Instance.unhideAndScale(allComicPanels[comicIndexCounter], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
					// Once the next panel appears, the previous panel's first child is turned off.
					allComicPanels[comicIndexCounter - 1].transform.GetChild(0).gameObject.SetActive(false);
				}
			} else if (comicIndexCounter == allComicPanels.Length) {
				comicIsActive = false;
				comicNextPressed();
				comicIndexCounter = 0;
			}
		}
	}

	/// <summary>
	/// Lets Harry walk and restarts his own state machine from its initialize state.
	/// </summary>
	public void callHarry() {

		fsmManager.changeState<State_StartLevel_harryCanWalkOnly>();
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_initialize>();
	}

	private void changeStateToChatting() {

		// Guard against repeated trigger touches, so the weapon explanation is not entered again
		// while it is already the current state.
		if (fsmManager.currentState.GetType() != typeof(State_StartLevel_explainingWeapon)) {
			UIManager.Instance.bigHarryMoverObj.SetActive(true);
			UIManager.Instance.bigScientistMoverObj.SetActive(true);
			fsmManager.changeState<State_StartLevel_explainingWeapon>();
		}
	}

	/// <summary>
	/// Touching the dash trigger only starts the explanation until the dash has been pressed.
	/// </summary>
	private void changeStateToExplainDash() {

		if (!dashWasPressed) {
			fsmManager.changeState<State_StartLevel_explainingDash>();
		}
	}

	public void callEndDashTutorial() {

		StartCoroutine(endDashTutorialAfter());
	}

	/// <summary>
	/// After 3 s it hides both dash messages. Each hideInfoMessage call also turns off all three
	/// notification bars.
	/// </summary>
	private IEnumerator endDashTutorialAfter() {

		yield return new WaitForSeconds(3f);
		hideInfoMessage(dashTutorialText);
		hideInfoMessage(controllerDashMessageObj);

		yield break;
	}

	/// <summary>
	/// Starts the key-driven comic: only panel 0 is shown here, and Update reveals the rest.
	/// </summary>
	public void callComicAnim() {
		comicIsActive = true;
		comicIndexCounter = 0;
		UIManager.Instance.unhideAndScale(allComicPanels[comicIndexCounter], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
	}

	/// <summary>
	/// Timed comic that uses fixed indexes 0 to 6, so allComicPanels needs at least seven entries.
	/// One second after panel 6 it shows the next button and starts the 20 s auto-close.
	/// </summary>
	public IEnumerator animateComicPanels() {
		UIManager.Instance.unhideAndScale(allComicPanels[0], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[1], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[2], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[3], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[4], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[5], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return StartCoroutine(waitForComicKeyPress());

		UIManager.Instance.unhideAndScale(allComicPanels[6], Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		yield return new WaitForSeconds(1f);

		UIManager.Instance.unhideAndScale(comicNextBtn.gameObject, Vector3.zero, Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		StartCoroutine("waitBeforeHidingComicPanels");
	}

	/// <summary>
	/// The while loop runs at most once. If any key is held when this starts, it ends at once;
	/// otherwise it waits 4 s whatever keys are pressed later.
	/// </summary>
	private IEnumerator waitForComicKeyPress() {
		while (Input.anyKey) {
			print("comic key pressed");
			yield break;
		}
		yield return new WaitForSeconds(4f);
	}

	/// <summary>
	/// Shakes the camera, makes the text fully transparent, and activates every child transform,
	/// including inactive ones and the text's own object.
	/// </summary>
	public void callDestroyANS() {

		CameraShake.Instance.startShake(new Vector3(10f, 60f, 0f), 0.5f);
		Transform[] allChildrenInText = ansText.transform.GetComponentsInChildren<Transform>(true);
		ansText.color = new Color(1f, 1f, 1f, 0f);
		foreach (Transform child in allChildrenInText) {
			child.gameObject.SetActive(true);
			
		}
	}

	/// <summary>
	/// Same reveal as callDestroyANS, without the camera shake.
	/// </summary>
	public void callDestroyTBB() {

		Transform[] allChildrenInText = tbbText.transform.GetComponentsInChildren<Transform>(true);
		tbbText.color = new Color(1f, 1f, 1f, 0f);
		foreach (Transform child in allChildrenInText) {
			child.gameObject.SetActive(true);
		}
	}

	public void callBBFadeIn() {
		// Logo halves start 500 units above and below their local origin, then bounce to the
		// origin in 0.4 s regardless of time scale.
		bbLogoTop.transform.localPosition = new Vector3(bbLogoTop.transform.localPosition.x, 500f, bbLogoTop.transform.localPosition.z);
		bbLogoBottom.transform.localPosition = new Vector3(bbLogoBottom.transform.localPosition.x, -500f, bbLogoBottom.transform.localPosition.z);

		// The explosion plays 0.15 s into the 0.4 s drop, before the halves land.
		StartCoroutine(playExplosionAfter());

		bbLogoTop.gameObject.SetActive(true);
		bbLogoBottom.gameObject.SetActive(true);

		iTween.MoveTo(bbLogoTop, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "ignoretimescale", true));
		// When the bottom half lands, iTween calls bbLogoExplosion by name on this game object.
		iTween.MoveTo(bbLogoBottom, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "ignoretimescale", true, "oncomplete", "bbLogoExplosion", "onCompleteTarget", gameObject));
	}

	private IEnumerator playExplosionAfter() {
		yield return new WaitForSeconds(0.15f);
		SoundManager.Instance.playSoundSFX(bbLogoCollideSFX, false, 0f, Vector3.zero);
		SoundManager.Instance.playSoundSFX(bbSteamSFX, false, 0f, Vector3.zero);
		bbExplosionEffectAnim.gameObject.SetActive(true);
		// Each completion handler turns its effect off and clears itself, so it runs once and does
		// not fire for later clips on the same animator.
		bbExplosionEffectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) { 
			bbExplosionEffectAnim.gameObject.SetActive(false);
			bbExplosionEffectAnim.AnimationCompleted = null;
		};
		bbSmokeEffectAnim.gameObject.SetActive(true);
		bbSmokeEffectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {

			bbSmokeEffectAnim.gameObject.SetActive(false);
			bbSmokeEffectAnim.AnimationCompleted = null;
		};
	}

	/// <summary>
	/// Shows the highlights when the logo halves land. Only iTween calls it, by name.
	/// </summary>
	private void bbLogoExplosion() {
		bbHighlightsAnim.gameObject.SetActive(true);
	}

	/// <summary>
	/// Timeline: charge sound and clip now, explosion sound at 0.5 s, then at 0.73 s particles play
	/// and the logo and highlights are hidden.
	/// </summary>
	public void callBBFadeOut() {
		SoundManager.Instance.playSoundSFX(bbLogoChargeSFX, false, 0f, Vector3.zero);
		SpriteHelper.playClip(bbWeaponAnim, "Logo_Weapon_Charge");
		StartCoroutine(hideBBLogoAfter());
	}

	private IEnumerator hideBBLogoAfter() {
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.playSoundSFX(bbExplosionSFX, false, 0f, Vector3.zero);
		yield return new WaitForSeconds(0.23f);
		bbLogoParticles.Play();
		bbLogoTop.SetActive(false);
		bbLogoBottom.SetActive(false);
		bbHighlightsAnim.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the fade-in clip, then switches to the idle clip once and removes the handler.
	/// </summary>
	public void callFadeInLogo() {
		ansLogo.gameObject.SetActive(true);
		SpriteHelper.playClip(ansLogo, "Logo_Awfully_FadeIn");
		ansLogo.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) { 
			SpriteHelper.playClip(ansLogo, "Logo_Awfully_Idle");
			ansLogo.AnimationCompleted = null;
		};
	}

	/// <summary>
	/// The logo object is turned off only after the fade-out clip finishes.
	/// </summary>
	public void callFadeOutLogo() {
		SpriteHelper.playClip(ansLogo, "Logo_Awfully_FadeOut");
		ansLogo.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) { 
			ansLogo.gameObject.SetActive(false);
			ansLogo.AnimationCompleted = null;
		};
	}

	/// <summary>
	/// Skips straight to the spaceship state. This bypasses comicNextPressed, so the ship slide-out
	/// and landing streak do not run.
	/// </summary>
	private void skipIntroPressed() {
		StopCoroutine("animateComicPanels");
		comicIsActive = false;
		comicPanelMoverObj.SetActive(false);
		fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
	}

	/// <summary>
	/// Auto-close for the timed comic: the panels close after 20 s unless comicNextPressed stops
	/// this first.
	/// </summary>
	private IEnumerator waitBeforeHidingComicPanels() {
		yield return new WaitForSeconds(20f);
		comicNextPressed();
	}

	/// <summary>
	/// Reached from Update after the last panel or from the 20 s timer. It stops that timer by the
	/// same name it was started with, so it is not called a second time.
	/// </summary>
	private void comicNextPressed() {
		StopCoroutine("waitBeforeHidingComicPanels");
		infoPanelShaker comicScript = moveOutSpaceShipCtrl.GetComponent<infoPanelShaker>();
		// The panel shaker is stopped and disabled before the slide, so it no longer moves the
		// object during the tween.
		comicScript.StopAllCoroutines();
		comicScript.enabled = false;

		// Slides the ship control 30000 units right in local space over 1 s, ignoring time scale.
		Vector3 moveOffSet = new Vector3(30000f, 0f, 0f);
		iTween.MoveTo(moveOutSpaceShipCtrl, iTween.Hash("position", moveOffSet, "islocal", true, "time", 1f, "easeType", iTween.EaseType.easeInBack, 
				                                        "ignoretimescale", true));
		comicPanelMoverObj.SetActive(false);
		StartCoroutine(showLandingStreakAfter());
	}

	/// <summary>
	/// Timeline from the start: third thruster at 0.3 s, landing streak mask at 1.5 s, spaceship
	/// state at 3.5 s.
	/// </summary>
	private IEnumerator showLandingStreakAfter() {
		yield return new WaitForSeconds(0.3f);
		spaceShiptThirdThrusterObj.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		landingStreakMaskAnim.enabled = true;
		landingStreakMaskAnim.Play();
		yield return new WaitForSeconds(2f);
		fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
	}

	// MESSAGE BOX METHODS
	public void showInfoMessage(GameObject messageObj) {
		// No device, or a device named TouchDevice or None, gets the touch notification bar. Any
		// other device gets the controller bar. Only one bar is shown.
		if (NoodleControlsManager.currentInputDevice == null || NoodleControlsManager.currentInputDevice.Name == "TouchDevice" ||
		    NoodleControlsManager.currentInputDevice.Name == "None") {
			notificationBarObj.SetActive(true);
		} else {
			controllerNotificationBarObj.SetActive(true);
		}

		messageObj.SetActive(true);
	}

	/// <summary>
	/// Turns off all three bars whichever one was shown, so hiding one message also removes the bar
	/// under any other message still active.
	/// </summary>
	public void hideInfoMessage(GameObject messageObj) {
		notificationBarObj.SetActive(false);
		controllerNotificationBarObj.SetActive(false);
		tvOSNotificationBarObj.SetActive(false);
		messageObj.SetActive(false);
	}

	/// <summary>
	/// After 2 s hides the movement message for the touch, tvOS and controller variants alike.
	/// </summary>
	public IEnumerator hideInfoMessageAfter() {
		yield return new WaitForSeconds(2f);
		hideInfoMessage(leftRightMessageObj);
		hideInfoMessage(tvOSMoveMessageObj);
		hideInfoMessage(controllerMoveMessageObj);
	}
}
