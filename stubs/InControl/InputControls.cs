// Stand-in for InControl's controls (OneAxisInputControl, InputControl, TwoAxisInputControl): a
// button or axis whose press is set by the host through InputManager and counted in frames
// (Time.frameCount): WasPressed on the frame it goes down, WasReleased on the frame it comes up.
// No hardware is read; analogue values are 1 while pressed, else 0.
using UnityEngine;

namespace InControl
{
	public class OneAxisInputControl
	{
		int downFrame = int.MaxValue, upFrame = int.MaxValue;

		public virtual bool IsPressed
		{
			get { int f = Time.frameCount; return downFrame <= f && !(upFrame > downFrame && upFrame <= f); }
		}
		public virtual bool WasPressed { get { return downFrame == Time.frameCount; } }
		public virtual bool WasReleased { get { return upFrame == Time.frameCount && upFrame > downFrame; } }
		public float Value { get { return IsPressed ? 1f : 0f; } }

		// Down on the next frame; up on the frame given (int.MaxValue: held).
		internal void Press(int framesHeld)
		{
			if (IsPressed) return;
			downFrame = Time.frameCount + 1;
			upFrame = framesHeld == int.MaxValue ? int.MaxValue : downFrame + framesHeld;
		}

		internal void Release()
		{
			if (IsPressed || downFrame > Time.frameCount) upFrame = Mathf.Max(downFrame, Time.frameCount) + 1;
		}
	}

	public class InputControl : OneAxisInputControl
	{
		public readonly InputControlType Target;
		public InputControl(InputControlType target) { Target = target; }
	}

	// A control that is any of several: pressed while one is, pressed/released when one is.
	class AnyOfControl : InputControl
	{
		readonly InputControl[] parts;
		public AnyOfControl(InputControl[] parts) : base(InputControlType.None) { this.parts = parts; }
		public override bool IsPressed { get { foreach (InputControl c in parts) if (c.IsPressed) return true; return false; } }
		public override bool WasPressed { get { foreach (InputControl c in parts) if (c.WasPressed) return true; return false; } }
		public override bool WasReleased { get { foreach (InputControl c in parts) if (c.WasReleased) return true; return false; } }
	}

	public class TwoAxisInputControl
	{
		public readonly OneAxisInputControl Left, Right, Up, Down;

		public TwoAxisInputControl(OneAxisInputControl left, OneAxisInputControl right, OneAxisInputControl up, OneAxisInputControl down)
		{
			Left = left; Right = right; Up = up; Down = down;
		}

		public float X { get { return Right.Value - Left.Value; } }
		public float Y { get { return Up.Value - Down.Value; } }
		public Vector2 Value { get { return new Vector2(X, Y); } }
		public bool IsPressed { get { return Left.IsPressed || Right.IsPressed || Up.IsPressed || Down.IsPressed; } }
	}

	public enum InputControlType
	{
		None,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4,
		LeftTrigger, RightTrigger, LeftBumper, RightBumper,
		Command,
		Button0, Button1, Button2, Button3, Button4, Button5, Button6, Button7, Button8, Button9,
		Button10, Button11, Button12, Button13, Button14, Button15, Button16, Button17, Button18, Button19,
		Analog0, Analog1
	}
}
