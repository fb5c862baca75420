// Stand-in for the Unity engine's Debug: Log/LogWarning/LogError write one line each
// through Engine.LogHandler (standard output by default). No console window, no stack capture.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.LogHandler?.Invoke(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
	}
}
