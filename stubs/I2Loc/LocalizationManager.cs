// Stand-in for I2 Localization's LocalizationManager: reads the language source shipped with the
// game (Data/Localization.csv next to the program: a header "Key,<language>,...", then one term a
// line, comma separated, fields may be double-quoted) and answers a term's text in the current
// language. The chosen language is kept in PlayerPrefs ("I2 Language"), as the plug-in does. No
// Google sheet, no fonts, no right-to-left fixing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		const string PrefKey = "I2 Language";

		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static readonly List<Localize> live = new List<Localize>();

		static void Load()
		{
			if (languages != null) return;
			languages = new List<string>();
			terms = new Dictionary<string, string[]>();
			string path = Path.Combine(AppContext.BaseDirectory, "Data", "Localization.csv");
			if (!File.Exists(path)) { Debug.LogWarning("LocalizationManager: no language source at " + path); return; }
			List<List<string>> rows = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
			if (rows.Count == 0) return;
			for (int i = 1; i < rows[0].Count; i++) languages.Add(rows[0][i].Trim());
			for (int r = 1; r < rows.Count; r++)
			{
				if (rows[r].Count == 0 || rows[r][0].Length == 0) continue;
				string[] texts = new string[languages.Count];
				for (int i = 0; i < texts.Length; i++) texts[i] = i + 1 < rows[r].Count ? rows[r][i + 1] : "";
				terms[rows[r][0]] = texts;
			}
		}

		static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"') field.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"') { quoted = true; any = true; }
				else if (c == ',') { row.Add(field.ToString()); field.Clear(); any = true; }
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					if (any || field.Length > 0) row.Add(field.ToString());
					if (row.Count > 0) rows.Add(row);
					row = new List<string>(); field.Clear(); any = false;
				}
				else { field.Append(c); any = true; }
			}
			if (any || field.Length > 0) row.Add(field.ToString());
			if (row.Count > 0) rows.Add(row);
			return rows;
		}

		public static bool HasLanguage(string language)
		{
			Load();
			return languages.Contains(language);
		}

		// The saved choice when the source has it, else the source's first language.
		public static string CurrentLanguage
		{
			get
			{
				Load();
				string saved = PlayerPrefs.GetString(PrefKey, "");
				if (languages.Contains(saved)) return saved;
				return languages.Count > 0 ? languages[0] : "English";
			}
			set
			{
				Load();
				if (!languages.Contains(value)) { Debug.LogWarning("LocalizationManager: no language '" + value + "' in the source"); return; }
				if (value == CurrentLanguage && PlayerPrefs.HasKey(PrefKey)) return;
				PlayerPrefs.SetString(PrefKey, value);
				LocalizeAll();
			}
		}

		// Every live Localize component shows its term again in the current language.
		public static void LocalizeAll()
		{
			foreach (Localize l in live.ToArray())
				if (l != null) l.OnLocalize();
		}

		// The term's text in the current language (the first language's text where that cell is
		// empty). A term the source lacks answers the term itself, as none of the callers checks for
		// a missing text.
		public static string GetTermTranslation(string Term, bool FixForRTL = true)
		{
			Load();
			string[] texts;
			if (Term == null || !terms.TryGetValue(Term, out texts)) return Term;
			int i = languages.IndexOf(CurrentLanguage);
			string text = i >= 0 ? texts[i] : "";
			return text.Length > 0 || texts.Length == 0 ? text : texts[0];
		}

		internal static void Register(Localize l) { live.RemoveAll(x => x == null); if (!live.Contains(l)) live.Add(l); }
		internal static void Unregister(Localize l) { live.Remove(l); }
	}
}
