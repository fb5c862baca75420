// Stand-in for InControl's InputManager: the list of attached pads and the active one (the null
// device while none is attached). The host attaches a pad and presses its controls by name; no
// hardware is polled. Its state is dropped when the engine is reset (the frame count goes back).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		static readonly List<InputDevice> devices = new List<InputDevice>();
		static InputDevice active;
		static int lastFrame;

		public static ReadOnlyCollection<InputDevice> Devices { get { CheckReset(); return devices.AsReadOnly(); } }
		public static InputDevice ActiveDevice { get { CheckReset(); return active ?? InputDevice.Null; } }

		// Stub-only, for the host: plugs in a pad, which becomes the active device.
		public static InputDevice AttachDevice(string name = "Gamepad")
		{
			CheckReset();
			InputDevice d = new InputDevice(name);
			devices.Add(d);
			active = d;
			Debug.Log("InControl: device attached: " + name);
			return d;
		}

		// Stub-only, for the host: the active pad's control goes down on the next frame and up on the
		// frame after; Hold keeps it down until Release.
		public static void PressControl(InputControlType control) { Target(control, 1); }
		public static void HoldControl(InputControlType control) { Target(control, int.MaxValue); }
		public static void ReleaseControl(InputControlType control)
		{
			InputControl c = Target(control, 0);
			if (c != null) c.Release();
		}

		static InputControl Target(InputControlType control, int framesHeld)
		{
			CheckReset();
			if (active == null) { Debug.Log("InControl: no pad attached; " + control + " is not pressed"); return null; }
			InputControl c = active.GetControl(control);
			if (framesHeld > 0) c.Press(framesHeld);
			return c;
		}

		static void CheckReset()
		{
			if (Time.frameCount < lastFrame) { devices.Clear(); active = null; }
			lastFrame = Time.frameCount;
		}
	}
}
