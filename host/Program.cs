// The start: builds the boot scene, then runs the engine's loop from commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using InControl;

namespace Host
{
	public static class Program
	{
		public const string Usage = "commands: press|hold|release KEY, click NAME, pad CONTROL, hold|release CONTROL, wait SECONDS, state, texts, quit";

		public static int Main(string[] args)
		{
			Engine.LogHandler = line => Console.Out.WriteLine(line);
			Scenes.Install();
			Engine.LoadScene(Scenes.Boot);
			Engine.Step();
			string line;
			while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Console.Out.WriteLine("> " + line.Trim());
				RunCommand(line);
			}
			// End of input quits as the engine does, so the game saves.
			if (!Engine.QuitRequested) Engine.Quit();
			return 0;
		}

		// Runs one typed command; false when it is not understood.
		public static bool RunCommand(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return true;
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (parts[0].ToLowerInvariant())
				{
					case "press": Engine.PressKey(Parse<KeyCode>(arg)); break;
					// A name that is no key is a pad control.
					case "hold": if (Enum.TryParse(arg, true, out KeyCode held)) Engine.HoldKey(held); else InputManager.HoldControl(PadControl(arg)); break;
					case "release": if (Enum.TryParse(arg, true, out KeyCode released)) Engine.ReleaseKey(released); else InputManager.ReleaseControl(PadControl(arg)); break;
					case "pad": InputManager.PressControl(PadControl(arg)); break;
					case "click":
						// A tk2d button of that name, else an OnGUI button of that label.
						tk2dUIItem item = FindButton(arg);
						if (item != null) item.Click();
						else if (!Engine.ClickGUI(arg)) { Console.Out.WriteLine("no active button " + arg); return false; }
						break;
					case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
					case "quit": Engine.Quit(); return true;
					case "state":
						foreach (FSM_StateManager fsm in Engine.AllObjects.SelectMany(go => go.GetComponents<FSM_StateManager>()))
							Console.Out.WriteLine(fsm.name + ": " + (fsm.currentState != null ? fsm.currentState.GetType().Name : "(none)"));
						return true;
					case "texts":
						foreach (GameObject go in Engine.AllObjects.Where(go => go.activeInHierarchy))
						{
							foreach (tk2dTextMesh text in go.GetComponents<tk2dTextMesh>()) Console.Out.WriteLine(go.name + ": " + text.text);
							foreach (TextMesh text in go.GetComponents<TextMesh>()) Console.Out.WriteLine(go.name + ": " + text.text);
						}
						return true;
					default: Console.Out.WriteLine(Usage); return false;
				}
			}
			catch (ArgumentException e) { Console.Out.WriteLine(e.Message + " — " + Usage); return false; }
			catch (FormatException e) { Console.Out.WriteLine(e.Message + " — " + Usage); return false; }
			// A few frames so that the press or click takes effect before the next command.
			Engine.Run(0.1f);
			return true;
		}

		static T Parse<T>(string name) where T : struct { return (T)Enum.Parse(typeof(T), name, true); }

		// The first use of a pad control plugs a pad in, as a player does.
		static InputControlType PadControl(string name)
		{
			InputControlType control = Parse<InputControlType>(name);
			if (InputManager.Devices.Count == 0) InputManager.AttachDevice();
			return control;
		}

		// An active object of that name with a button; "parent/child" names one below a parent.
		static tk2dUIItem FindButton(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy || go.name != names[names.Length - 1] || go.GetComponent<tk2dUIItem>() == null) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = names.Length - 2; i >= 0 && match; i--) { t = t.parent; match = t != null && t.name == names[i]; }
				if (match) return go.GetComponent<tk2dUIItem>();
			}
			return null;
		}
	}
}
