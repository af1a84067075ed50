// Stand-in for UnityEngine.Time, Application, Screen and QualitySettings (Unity's engine can't be
// had here). Time never comes from the wall clock: a frame lasts 1 / targetFrameRate seconds.
using System;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Reset() {
			deltaTime = unscaledDeltaTime = time = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum SystemLanguage { Arabic, English, Unknown }

	public static class Application {
		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static bool isShowingSplashScreen { get { return false; } }
		public static string persistentDataPath { get; internal set; } = "";

		// The device's language: the first two letters of LANG.
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("ar")) return SystemLanguage.Arabic;
				if (lang.StartsWith("en") || lang.Length < 2 || lang == "C" || lang.StartsWith("C.") || lang.StartsWith("POSIX")) return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Unity opens the link; this stub only prints it.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("url: " + url); }
		public static void Quit() {
			// Unity closes the player; here Quit prints and sets the flag that stops the input
			// loop.
			Host.Print("quit");
			Host.QuitRequested = true;
		}
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen {
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class QualitySettings {
		public static int vSyncCount = 1;
	}
}
