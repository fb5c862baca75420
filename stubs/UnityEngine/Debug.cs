// Stand-in for the Unity engine's Debug: Log/LogWarning/LogError/LogException write one line each
// through Engine.LogHandler (standard output by default). No console window, no stack capture.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.LogHandler?.Invoke(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Log("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static bool isDebugBuild { get { return true; } }
	}
}
