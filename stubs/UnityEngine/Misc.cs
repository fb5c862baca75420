// Stand-in for the Unity engine's smaller parts, all plain state with no output: Renderer and
// Material (color, float properties), ParticleSystem (plays for its duration), GUI (draws nothing,
// Button answers true once for a label that Engine.ClickGUI pressed), TextAsset, TextMesh,
// Texture/Texture2D, Resources (nothing to unload), and the Android Java bridge, which answers as a
// normal phone (UI mode "normal", not television).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; foreach (var kv in source.floats) floats[kv.Key] = kv.Value; name = source.name; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		// As in the engine, reading `material` gives this renderer its own copy of the shared material.
		public Material material
		{
			get { if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; } return sharedMaterial; }
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class ParticleSystem : Component, ITicking
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake;
		bool playing, autoPlayed;
		float time;

		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; time = 0f; }
		public bool IsAlive(bool withChildren) { return playing; }

		void ITicking.Tick(float deltaTime)
		{
			if (!autoPlayed) { autoPlayed = true; if (playOnAwake) Play(); }
			if (!playing) return;
			time += deltaTime;
			if (time >= duration && !loop) playing = false;
		}
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) { }
		internal static readonly List<string> clicks = new List<string>();
		public static bool Button(Rect position, string text) { return clicks.Remove(text); }
		public static string TextField(Rect position, string text, int maxLength) { return text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture : Object
	{
	}
	public class Texture2D : Texture
	{
	}

	public enum CursorMode { Auto }

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progressValue = 1f, doneFlag = true }; }
	}

	// The Android Java bridge answers as a normal phone: objects come back as further stand-in objects
	// named after what was asked, the UI mode constants and getCurrentModeType have their Android
	// values (normal = 1, television = 4); any other call gives the type's default value.
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>
		{
			{ "UI_MODE_TYPE_NORMAL", 1 }, { "UI_MODE_TYPE_DESK", 2 }, { "UI_MODE_TYPE_CAR", 3 }, { "UI_MODE_TYPE_TELEVISION", 4 },
			{ "getCurrentModeType", 1 },
		};
		readonly string javaName;
		public AndroidJavaObject(string className, params object[] args) { javaName = className; }

		static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(int) && ints.TryGetValue(name, out int v)) return (T)(object)v;
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
		public void Dispose() { }
		public override string ToString() { return javaName; }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
