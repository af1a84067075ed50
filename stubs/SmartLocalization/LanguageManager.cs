// Stand-in for SmartLocalization's LanguageManager (the library can't be had here): reads the
// game's language files Resources/Localization/<code>.txt (one key=value a line, split at the first
// '='; "\n" in a value is a line break) through Resources.Load. "en" is loaded first; the device's
// language is Application.systemLanguage.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization {
	public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

	public class LanguageManager {
		static readonly SmartCultureInfo[] known = {
			new SmartCultureInfo("en", "English", "English"),
			new SmartCultureInfo("ar", "Arabic", "العربية"),
		};
		static LanguageManager instance;
		public static LanguageManager Instance { get { return instance ??= new LanguageManager(); } }

		Dictionary<string, string> texts = new Dictionary<string, string>();
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }
		public event ChangeLanguageEventHandler OnChangeLanguage;

		LanguageManager() { if (!Load(known[0])) CurrentlyLoadedCulture = known[0]; }

		public string GetTextValue(string key) {
			return key != null && texts.TryGetValue(key, out string value) ? value : null;
		}

		public List<string> GetAllKeys() { return new List<string>(texts.Keys); }

		public List<SmartCultureInfo> GetSupportedLanguages() {
			var list = new List<SmartCultureInfo>();
			foreach (var c in known) if (Read(c.languageCode) != null) list.Add(c);
			return list;
		}

		public int NumberOfSupportedLanguages { get { return GetSupportedLanguages().Count; } }

		public SmartCultureInfo GetDeviceCultureIfSupported() {
			string code = Application.systemLanguage == SystemLanguage.Arabic ? "ar"
				: Application.systemLanguage == SystemLanguage.English ? "en" : null;
			foreach (var c in GetSupportedLanguages()) if (c.languageCode == code) return c;
			return null;
		}

		// null, or a language without a file, leaves the loaded language as it is; the event is
		// raised when the loaded language changes.
		public void ChangeLanguage(SmartCultureInfo culture) {
			if (culture == null || CurrentlyLoadedCulture != null && culture.languageCode == CurrentlyLoadedCulture.languageCode) return;
			if (Load(culture)) OnChangeLanguage?.Invoke(this);
		}

		bool Load(SmartCultureInfo culture) {
			string text = Read(culture.languageCode);
			if (text == null) return false;
			var map = new Dictionary<string, string>();
			foreach (string raw in text.Split('\n')) {
				string line = raw.TrimEnd('\r').TrimStart('\uFEFF');
				int eq = line.IndexOf('=');
				if (eq <= 0) continue;
				map[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
			texts = map;
			CurrentlyLoadedCulture = culture;
			return true;
		}

		static string Read(string code) {
			if (string.IsNullOrEmpty(code)) return null;
			TextAsset asset = Resources.Load<TextAsset>("Localization/" + code);
			return asset != null ? asset.text : null;
		}
	}
}
