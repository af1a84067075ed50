// The stand-in engine's host API (not part of Unity's API): what the example and the tests call to
// register scenes and prefabs, start the first scene, run frames, set input, send focus, answer the
// open dialog, set the resolution and the data folder, and collect the printed lines.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		static Action<string> dialog;

		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static string SceneName { get { return Engine.sceneName; } }

		public static void Print(string line) { Output(line); }

		public static void RegisterScene(int buildIndex, string name, Action build) {
			Engine.scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}
		public static void RegisterPrefab(string path, Func<GameObject> build) {
			Engine.prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build);
		}

		// Clears the world and the engine's clocks and input, then loads the scene.
		public static void Start(int buildIndex) {
			Engine.Reset();
			Coroutines.Reset();
			Time.Reset();
			Input.Reset();
			Physics2D.gravity = new Vector2(0, -9.81f);
			Application.targetFrameRate = -1;
			QuitRequested = false;
			dialog = null;
			PlayerPrefs.Reload();
			Engine.Switch(buildIndex);
		}

		public static void Frame() { Engine.Frame(); }
		public static void RunSeconds(float seconds) {
			float fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			for (int n = Mathf.RoundToInt(seconds * fps); n > 0 && !QuitRequested; n--) Engine.Frame();
		}

		public static void TouchDown(Vector2 screenPoint) { Input.TouchDown(screenPoint); }
		public static void TouchMove(Vector2 screenPoint) { Input.TouchMove(screenPoint); }
		public static void TouchUp() { Input.TouchUp(); }
		public static void KeyDown(KeyCode key) { Input.KeyDown(key); }
		public static void KeyUp(KeyCode key) { Input.KeyUp(key); }
		public static void Focus(bool focus) { Engine.Focus(focus); }

		public static void SetResolution(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}
		public static void SetDataFolder(string folder) {
			Application.persistentDataPath = folder;
			PlayerPrefs.Reload();
		}

		// A dialog waits for the host's answer: yes, no, rated, remind or declined.
		public static void OpenDialog(Action<string> onAnswer) { dialog = onAnswer; }
		public static bool Answer(string answer) {
			Action<string> open = dialog;
			dialog = null;
			if (open == null) return false;
			try { open(answer); } catch (Exception e) { Engine.Error(e); }
			return true;
		}

		// The active objects, in the order they were made.
		public static List<GameObject> ActiveObjects() {
			return Engine.objects.FindAll(go => go.activeInHierarchy);
		}
	}
}
