// Stand-in for UnityEngine.Resources and TextAsset (Unity's engine can't be had here): a prefab is
// what the host registered under a path; a TextAsset is a file under Resources/ in the output folder.
using System;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		public static Object Load(string path) {
			if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}
