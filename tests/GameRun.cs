// Runs the game as the host does, in a save folder of its own: the boot scene, typed commands,
// and what the game logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class GameRun
	{
		public readonly string DataPath;
		public readonly List<string> Log = new List<string>();

		// A new run; with a data path of an earlier run it starts on that run's saves.
		public GameRun(string dataPath = null, bool boot = true)
		{
			DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataPath);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
			Engine.Reset();
			ForgetStaticListeners();
			Engine.LogHandler = line => Log.Add(line);
			Host.Scenes.Install();
			if (boot)
			{
				Engine.LoadScene(Host.Scenes.Boot);
				Engine.Step();
			}
		}

		// A new process starts with no listener on the static events of the game and the plug-ins; a
		// run here starts after others in the same process, whose listeners sit on objects that
		// Engine.Reset destroyed.
		static void ForgetStaticListeners()
		{
			const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (Type type in typeof(GameManager).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()))
				foreach (EventInfo e in type.GetEvents(all))
				{
					FieldInfo field = type.GetField(e.Name, all);
					if (field != null && !type.IsGenericTypeDefinition) field.SetValue(null, null);
				}
		}

		// Runs typed commands, one a line, as the host reads them.
		public GameRun Do(params string[] lines)
		{
			foreach (string line in lines) Assert.True(Host.Program.RunCommand(line), "command not run: " + line);
			return this;
		}

		public GameRun Wait(float seconds) { Engine.Run(seconds); return this; }

		// Steps until the condition holds, failing after the given simulated seconds.
		public GameRun Until(Func<bool> condition, float seconds, string what)
		{
			for (float t = 0f; !condition(); t += Engine.FrameTime)
			{
				Assert.True(t < seconds, "not reached in " + seconds + " s: " + what);
				Engine.Step();
			}
			return this;
		}

		public string State(string managerName)
		{
			FSM_StateManager fsm = Engine.AllObjects.SelectMany(go => go.GetComponents<FSM_StateManager>()).FirstOrDefault(m => m.name == managerName);
			return fsm != null && fsm.currentState != null ? fsm.currentState.GetType().Name : null;
		}

		public bool InState(string stateName)
		{
			return Engine.AllObjects.SelectMany(go => go.GetComponents<FSM_StateManager>()).Any(m => m.currentState != null && m.currentState.GetType().Name == stateName);
		}

		public string Text(string objectName)
		{
			GameObject go = Engine.AllObjects.FirstOrDefault(o => o.name == objectName && o.GetComponent<tk2dTextMesh>() != null);
			return go != null ? go.GetComponent<tk2dTextMesh>().text : null;
		}

		// Exceptions that the engine caught in the game's messages and coroutines, and logged errors.
		public string[] Errors { get { return Log.Where(l => l.StartsWith("Error:") || l.StartsWith("Exception:")).ToArray(); } }

		public bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

		public GameRun QuitGame() { Engine.Quit(); return this; }
	}
}
