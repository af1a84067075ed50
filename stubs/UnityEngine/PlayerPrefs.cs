// Stand-in for UnityEngine.PlayerPrefs (Unity's engine can't be had here): kept in a file in
// Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						int eq = line.LastIndexOf('=');
						if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		/// <summary>
		/// Private here, whereas Unity's PlayerPrefs.Save is public; SetInt and DeleteAll write the
		/// file themselves instead.
		/// </summary>
		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out int v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
	}
}
