using UnityEngine;
using InControl;

// This example demonstrates how to detect changes to the Last device as well as the Controller Type.

public class NoodleControlsManager: MonoBehaviour
{
	/// <summary>
	/// One persistent instance that shows or hides the touch control containers whenever the active
	/// InControl device changes.
	/// </summary>
	public static NoodleControlsManager Instance { get; private set; }
	public static bool debugMode;
	private TouchManager touchManager;
	private InControlManager controlManager;
	private bool isTouchControls;
	private bool shouldShow;

	private InputDevice activeInputDevice;
	[HideInInspector]
	public static InputDevice currentInputDevice;
	[HideInInspector]
	public static string siriRemoteName = "AppleTV Remote";    // Apple TV's device name

	// This object defines the GUI for the touch controls appearing in the scene.
	public GameObject touchActivatorButton;
	public GameObject movementControlsContainer;
	public GameObject fireButtonContainer;
	public GameObject dashButtonContainer;
	public GameObject dialogueAdvancer;



	// This sets our singleton pattern
	private void Awake () 
    {
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
		}

		// TouchManager and InControlManager are looked up on this same GameObject;
		// ShowTouchControls relies on touchManager being found here.
		touchManager = gameObject.GetComponent<TouchManager>();
		controlManager = gameObject.GetComponent<InControlManager>();
    }

	// Make sure the TouchControls are disabled at the start. We turn them
	// on if we detect a Vita GameCartridge or Touch device.
    private void Start()
    {
		// The first ShowTouchControls call hides everything whatever the device is. SetInputDevice
		// then sets the state for the real device.
		isTouchControls = true;
		shouldShow = false;
		ShowTouchControls(false);
		SetInputDevice();
    }

	// Here, we attempt to detect whenever input has switched between device types.
	// This helps us to display the appropriate UI and button prompts at all times.
    private void Update()
    {
		// Whenever we switch to a different input device, the new device becomes
		// the ActiveDevice. This is contingent on its Command button having been 
		// pressed or tilted last.
		activeInputDevice = InputManager.ActiveDevice;

		// This takes action whenever the Active Device has changed since our last check.
		if (activeInputDevice != null)
		{
			// Devices are compared by name, so two devices with the same name do not count as a
			// change.
			if ( currentInputDevice.Name != activeInputDevice.Name )
			{
				SetInputDevice();
			}
		}
    }

	public void SetInputDevice()
	{
		// Get our active InputDevice
		currentInputDevice = InputManager.ActiveDevice;
		
		// Make sure we can do what we're about to.
		if (currentInputDevice == null)
			return;
		
		if (debugMode)
			Debug.Log("MORGAN~ Device change to: " + currentInputDevice.Name);
		
		// Do some stuff based on type of device we've switched to.
		if ( currentInputDevice.Name == "TouchDevice" )
		{
			// Touch controls appear only if shouldShow was left true by an earlier
			// ShowTouchControls(true); otherwise only the flag is recorded.
			isTouchControls = true;
			
			// Only set the buttons active if they're supposed to be
			if (shouldShow == true)
				ShowTouchControls(true);
		}
		else if (currentInputDevice.Name == siriRemoteName)
		{
			// Clearing shouldShow means a later switch to touch keeps the controls hidden until
			// ShowTouchControls(true) is called again.
			isTouchControls = false;
			ShowTouchControls(false);
			shouldShow = false;
		}
		else
		{
			isTouchControls = false;
			
			// Don't let this disable our combat buttons 
			// entirely because we might go back to Vita.
			bool lastValue = shouldShow;
			ShowTouchControls(false);
			shouldShow = lastValue;
		}
	}
	
	public static void AppleTVMenuControls(bool isInMenus)
	{
	}
	
	public void AppleTVAllowExit(bool allowExit)
	{
	}
    
    public void ShowTouchControls(bool show)
    {
		// Without a LevelManager, touch input is disabled and shouldShow is cleared, whatever was
		// requested.
		if (LevelManager.Instance == null)
		{
			shouldShow = false;
			
			touchManager.controlsEnabled = false;
			ShowMovementControls( false );
			ShowDashControls( false );
			ShowFireControls( false );
		}
		else
		{
			touchManager.controlsEnabled = true;
			// shouldShow records the request even on a non-touch device, so SetInputDevice can
			// honour it on the next switch to touch.
			shouldShow = show;

			if (isTouchControls)
			{
				ShowMovementControls( show );
				ShowDashControls( show );
				ShowFireControls( show );
			}
			else
			{
				ShowMovementControls( false );
				ShowDashControls( false );
				ShowFireControls( false );
			}
		}
    }

	public void ShowMovementControls( bool show )
	{
		// Each container also checks the device name, so a request to show still hides it unless
		// the current device is TouchDevice.
		if (show && currentInputDevice.Name == "TouchDevice" )
			movementControlsContainer.SetActive(true);
		else
			movementControlsContainer.SetActive(false);
	}

	public void ShowFireControls( bool show )
	{
		if (show && currentInputDevice.Name == "TouchDevice" )
			fireButtonContainer.SetActive(true);
		else
			fireButtonContainer.SetActive(false);
	}

	public void ShowDashControls( bool show )
	{
		if (show && currentInputDevice.Name == "TouchDevice" )
			dashButtonContainer.SetActive(true);
		else
			dashButtonContainer.SetActive(false);
	}

	public void ActivateDialogueButton()
	{
		// The dialogue button ignores the device type and shouldShow.
		dialogueAdvancer.SetActive(true);
	}

	public void DeactivateDialogueButton()
	{
		dialogueAdvancer.SetActive(false);
	}

	/// <summary>
	/// Logs every control held at the moment of the call. Called every frame, a held button is
	/// logged every frame.
	/// </summary>
	public void DebugInput()
	{
		// Simple code debug where you can quickly see which 
		//inputs are being decoded by the game.
		
		InputDevice activeDevice = InputManager.ActiveDevice;
		
		// Debug every button
		if(activeDevice.Action1.IsPressed)
			Debug.Log ("Action1 pressed.");
		
		if(activeDevice.Action2.IsPressed)
			Debug.Log ("Action2 pressed.");
		
		if(activeDevice.Action3.IsPressed)
			Debug.Log ("Action3 pressed.");
		
		if(activeDevice.Action4.IsPressed)
			Debug.Log ("Action4 pressed.");
		
		if(activeDevice.DPadLeft.IsPressed)
			Debug.Log ("DpadLeft pressed.");
		
		if(activeDevice.DPadRight.IsPressed)
			Debug.Log ("DPadRight pressed.");
		
		if(activeDevice.DPadUp.IsPressed)
			Debug.Log ("DPadUp pressed.");

		if(activeDevice.DPadDown.IsPressed)
			Debug.Log ("DPadDown pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button0).IsPressed)
			Debug.Log ("Button0 pressed.");

		if(activeDevice.GetControl(InControl.InputControlType.Button1).IsPressed)
			Debug.Log ("Button1 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button2).IsPressed)
			Debug.Log ("Button2 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button3).IsPressed)
			Debug.Log ("Button3 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button4).IsPressed)
			Debug.Log ("Button4 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button5).IsPressed)
			Debug.Log ("Button5 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button6).IsPressed)
			Debug.Log ("Button6 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button7).IsPressed)
			Debug.Log ("Button7 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button8).IsPressed)
			Debug.Log ("Button8 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button9).IsPressed)
			Debug.Log ("Button9 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button10).IsPressed)
			Debug.Log ("Button10 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button11).IsPressed)
			Debug.Log ("Button11 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button12).IsPressed)
			Debug.Log ("Button12 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button13).IsPressed)
			Debug.Log ("Button13 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button14).IsPressed)
			Debug.Log ("Button14 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button15).IsPressed)
			Debug.Log ("Button15 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button16).IsPressed)
			Debug.Log ("Button16 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button17).IsPressed)
			Debug.Log ("Button17 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button18).IsPressed)
			Debug.Log ("Button18 pressed.");
			
		if(activeDevice.GetControl(InControl.InputControlType.Button19).IsPressed)
			Debug.Log ("Button19 pressed.");

		if(activeDevice.GetControl(InControl.InputControlType.Analog0).IsPressed)
			Debug.Log ("Analog0 pressed: " + activeDevice.GetControl(InControl.InputControlType.Analog0).Value);
			
		if(activeDevice.GetControl(InControl.InputControlType.Analog1).IsPressed)
			Debug.Log ("Analog1 pressed: " + activeDevice.GetControl(InControl.InputControlType.Analog1).Value);
	}
}
