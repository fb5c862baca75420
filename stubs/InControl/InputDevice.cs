// Stand-in for InControl's InputDevice: a named pad with one control for each InputControlType,
// the sticks and d-pad built from their four directions. The null device (Name "None") stands for
// "no pad": the host never presses its controls. No hardware profile or mapping.
using System;
using System.Collections.Generic;

namespace InControl
{
	public class InputDevice
	{
		public static readonly InputDevice Null = new InputDevice("None");

		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
		readonly InputControl anyButton;

		public string Name { get; private set; }
		public TwoAxisInputControl LeftStick { get; private set; }
		public TwoAxisInputControl DPad { get; private set; }

		public InputDevice(string name)
		{
			Name = name;
			foreach (InputControlType t in Enum.GetValues(typeof(InputControlType))) controls[t] = new InputControl(t);
			LeftStick = new TwoAxisInputControl(GetControl(InputControlType.LeftStickLeft), GetControl(InputControlType.LeftStickRight),
				GetControl(InputControlType.LeftStickUp), GetControl(InputControlType.LeftStickDown));
			DPad = new TwoAxisInputControl(DPadLeft, DPadRight, DPadUp, DPadDown);
			List<InputControl> buttons = new List<InputControl>();
			foreach (KeyValuePair<InputControlType, InputControl> c in controls)
				if (c.Key >= InputControlType.Action1 && c.Key <= InputControlType.Button19 && c.Key != InputControlType.Command) buttons.Add(c.Value);
			anyButton = new AnyOfControl(buttons.ToArray());
		}

		public InputControl GetControl(InputControlType type) { return controls[type]; }

		public InputControl Action1 { get { return controls[InputControlType.Action1]; } }
		public InputControl Action2 { get { return controls[InputControlType.Action2]; } }
		public InputControl Action3 { get { return controls[InputControlType.Action3]; } }
		public InputControl Action4 { get { return controls[InputControlType.Action4]; } }
		public InputControl DPadUp { get { return controls[InputControlType.DPadUp]; } }
		public InputControl DPadDown { get { return controls[InputControlType.DPadDown]; } }
		public InputControl DPadLeft { get { return controls[InputControlType.DPadLeft]; } }
		public InputControl DPadRight { get { return controls[InputControlType.DPadRight]; } }
		public InputControl LeftBumper { get { return controls[InputControlType.LeftBumper]; } }
		public InputControl RightBumper { get { return controls[InputControlType.RightBumper]; } }
		public InputControl LeftTrigger { get { return controls[InputControlType.LeftTrigger]; } }
		public InputControl RightTrigger { get { return controls[InputControlType.RightTrigger]; } }

		// Any of the action, trigger, bumper and numbered buttons (not the menu button).
		public InputControl AnyButton { get { return anyButton; } }
		public bool MenuWasPressed { get { return controls[InputControlType.Command].WasPressed; } }
	}
}
