/*
 * Starts loading a scene by name or build index in the background after hiding the UI. When
 * isAutoLoad is false, the scene waits unactivated until something sets async.allowSceneActivation
 * to true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenePreloader : MonoBehaviour {
	public static AsyncOperation async;
    public static void LoadScene(string sceneName, bool isAutoLoad = false) {
        UIManager.SwitchUI(UIType.NONE_UI, 0);
        async = SceneManager.LoadSceneAsync(sceneName);
        async.allowSceneActivation = isAutoLoad;
    }

    public static void LoadScene(int sceneNo, bool isAutoLoad = false) {
        UIManager.SwitchUI(UIType.NONE_UI, 0);
        async = SceneManager.LoadSceneAsync(sceneNo);
        async.allowSceneActivation = isAutoLoad;
    }
}
