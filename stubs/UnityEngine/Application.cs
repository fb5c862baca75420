// Stand-in for the Unity engine's Application and Screen: the player is an Android phone
// (platform Android), persistentDataPath comes from the GAME_DATA_PATH environment variable
// (default ~/.local/share/shooter-host, created if missing), LoadLevel/LoadLevelAsync go to the
// Engine's scene loading, Quit ends the host's loop after OnApplicationQuit, OpenURL only logs the
// address. Screen is a fixed 1920x1080 with no window behind it.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, tvOS = 31
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "shooter-host");
				// The engine's path is a full one, so the game's Path.Combine with it stays in the folder.
				path = Path.GetFullPath(path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestSceneAsync(name); }
		public static void Quit() { Engine.Quit(); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static bool fullScreen { get; set; } = true;
	}

}

namespace UnityEngine.SceneManagement
{
	// Stand-in for the Unity engine's SceneManager: scene loads by name through the Engine (the host builds the scene).
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestSceneAsync(sceneName); }
	}
}

namespace UnityEngine.UI
{
	// Stand-in for the Unity engine's UI namespace: the game imports it but uses no type from it.
	internal static class NamespaceMarker { }
}
