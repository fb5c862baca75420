// Stand-in for the Unity engine's Input: keys (by KeyCode or by the engine's key names) and the
// axes they make, set by the host through Engine.PressKey/HoldKey/ReleaseKey and seen by the game
// from the next frame on. No mouse (never pressed, at 0,0), no touches (touchCount 0), no real keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> releaseNext = new List<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, int>> queued = new List<KeyValuePair<KeyCode, int>>();

		internal static void Queue(KeyCode key, int action) { queued.Add(new KeyValuePair<KeyCode, int>(key, action)); }

		// Start of a frame: last frame's one-frame presses end, queued host input takes effect.
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode k in releaseNext) if (held.Remove(k)) up.Add(k);
			releaseNext.Clear();
			foreach (KeyValuePair<KeyCode, int> q in queued)
			{
				if (q.Value == 2) { if (held.Remove(q.Key)) up.Add(q.Key); continue; }
				if (held.Add(q.Key)) down.Add(q.Key);
				if (q.Value == 0) releaseNext.Add(q.Key);
			}
			queued.Clear();
		}

		internal static void ResetState()
		{
			held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); queued.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyUp(string name) { return up.Contains(KeyFromName(name)); }
		public static bool anyKey { get { return held.Count > 0; } }

		// The engine's key names: "escape", "return", "space", "left", "a", "1", "[1]", "left shift", "f1" ...
		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
		{
			{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow },
			{ "enter", KeyCode.KeypadEnter }, { "[enter]", KeyCode.KeypadEnter }, { "left shift", KeyCode.LeftShift }, { "right shift", KeyCode.RightShift },
			{ "left ctrl", KeyCode.LeftControl }, { "right ctrl", KeyCode.RightControl }, { "left alt", KeyCode.LeftAlt }, { "right alt", KeyCode.RightAlt },
			{ "left cmd", KeyCode.LeftCommand }, { "right cmd", KeyCode.RightCommand }, { "/", KeyCode.Slash }, { "escape", KeyCode.Escape },
		};
		public static KeyCode KeyFromName(string name)
		{
			if (names.TryGetValue(name, out KeyCode k)) return k;
			string n = name.Trim();
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
			if (Enum.TryParse(n.Replace(" ", ""), true, out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
			return 0f;
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public struct Touch
	{
		public Vector2 position;
	}
}
