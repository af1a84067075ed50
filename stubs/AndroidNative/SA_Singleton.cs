// Stand-in for the Android Native plugin's SA_Singleton (the plugin can't be had here): one
// component of type T on its own GameObject, named after T, kept across scenes.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				var go = new GameObject(typeof(T).Name);
				instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
}
