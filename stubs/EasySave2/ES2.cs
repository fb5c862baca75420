// Stand-in for Easy Save 2 (ES2, ES2Writer, ES2Reader): a real keyed save file. A path is taken
// relative to Application.persistentDataPath (folders are made); the file holds one
// "tag<TAB>value" line a tag, each value as invariant text. A writer collects values and Save()
// writes them over the same tags of the file, keeping its other tags; a reader reads a tag as
// int, float, bool or string and throws when the tag is missing. No encryption, no binary format,
// no "?tag=" paths, no arrays or other types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class ES2
{
	public static bool Exists(string path) { return File.Exists(ES2File.FullPath(path)); }
	public static void Delete(string path) { File.Delete(ES2File.FullPath(path)); }
}

internal static class ES2File
{
	internal static string FullPath(string path) { return Path.Combine(Application.persistentDataPath, path); }

	internal static Dictionary<string, string> Load(string fullPath)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(fullPath, Encoding.UTF8))
		{
			int tab = line.IndexOf('\t');
			if (tab > 0) tags[PlayerPrefs.Unescape(line.Substring(0, tab))] = PlayerPrefs.Unescape(line.Substring(tab + 1));
		}
		return tags;
	}

	internal static void Save(string fullPath, Dictionary<string, string> tags)
	{
		StringBuilder b = new StringBuilder();
		foreach (KeyValuePair<string, string> t in tags) b.Append(PlayerPrefs.Escape(t.Key)).Append('\t').Append(PlayerPrefs.Escape(t.Value)).Append('\n');
		string dir = Path.GetDirectoryName(fullPath);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllText(fullPath, b.ToString(), new UTF8Encoding(false));
	}
}

public class ES2Writer : IDisposable
{
	readonly string fullPath;
	readonly Dictionary<string, string> written = new Dictionary<string, string>();

	ES2Writer(string path) { fullPath = ES2File.FullPath(path); }

	public static ES2Writer Create(string path) { return new ES2Writer(path); }

	public void Write<T>(T data, string tag)
	{
		object v = data;
		written[tag] = v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v == null ? "" : v.ToString();
	}

	public void Save()
	{
		Dictionary<string, string> tags = File.Exists(fullPath) ? ES2File.Load(fullPath) : new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> t in written) tags[t.Key] = t.Value;
		ES2File.Save(fullPath, tags);
	}

	public void Dispose() { }
}

public class ES2Reader : IDisposable
{
	readonly string fullPath;
	readonly Dictionary<string, string> tags;

	ES2Reader(string path)
	{
		fullPath = ES2File.FullPath(path);
		tags = ES2File.Load(fullPath);
	}

	public static ES2Reader Create(string path) { return new ES2Reader(path); }

	public T Read<T>(string tag)
	{
		string text;
		if (!tags.TryGetValue(tag, out text)) throw new Exception("ES2: the tag '" + tag + "' is not in " + fullPath);
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}

	public void Dispose() { }
}
