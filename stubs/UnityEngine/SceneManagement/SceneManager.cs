// Stand-in for UnityEngine.SceneManagement and AsyncOperation (Unity's engine can't be had here):
// a scene is the host's builder; loading takes two seconds, and the switch happens at the end of
// the first frame in which the load is done and allowSceneActivation is true.
using System;

namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		internal int scene;
		internal float elapsed;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : Mathf.Min(0.9f, 0.9f * elapsed / SceneManagement.SceneManager.LoadSeconds); } }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal const float LoadSeconds = 2f;
		internal static AsyncOperation pending;

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.SceneIndex(sceneName)); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			if (!Engine.scenes.ContainsKey(sceneBuildIndex)) throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build settings");
			pending = new AsyncOperation { scene = sceneBuildIndex };
			return pending;
		}
		public static void LoadScene(string sceneName) {
			Engine.pendingScene = Engine.SceneIndex(sceneName);
			pending = null;
		}

		internal static void Advance(float dt) {
			if (pending == null) return;
			pending.elapsed += dt;
			if (pending.elapsed >= LoadSeconds && pending.allowSceneActivation && Engine.pendingScene < 0) {
				Engine.pendingScene = pending.scene;
				pending.isDone = true;
				pending = null;
			}
		}
	}
}
