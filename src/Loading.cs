/*
 * Boot scene: fixes frame rate and orientation, initialises trophies and preloads scene 9 while
 * showing its progress. After the splash screen, a fade and 3 s, it lets that scene activate. A
 * web request checks connectivity first, and Google Play is connected only when it succeeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	public ParticleSystem fade;
	public SpriteRenderer mask;
	TextMesh text;
	public static bool firstTime = true;
	void Awake () {
		firstTime = true;
		text = GetComponent<TextMesh> ();
		// The 40 fps cap only applies with vSync off, which the next line sets.
		Application.targetFrameRate = 40;
		QualitySettings.vSyncCount = 0;
		TrophyManager.Initialize ();
		mask.enabled = true;
		if (AndroidRotationLockUtil.AllowAutorotation ()) {
			Screen.orientation = ScreenOrientation.AutoRotation;
		} else {
			Screen.orientation = ScreenOrientation.Portrait;
		}
		StartCoroutine (checkInternetConnection (isConnected => {
			if (!isConnected) {
				return;
			}
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			GooglePlayConnection.Instance.Connect ();
		}));
	}

	System.Collections.IEnumerator checkInternetConnection (System.Action<bool> action) {
		var www = new WWW ("http://google.com");
		yield return www;
		// Any request error is treated as offline.
		if (www.error != null) {
			action (false);
		} else {
			action (true);
		}
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
	}

	void Start () {
		AssetHolder.isBlurBack = false;
		AssetHolder.isControlScreenSize = false;
		StartCoroutine (loadingCheck ());
	}

	void Update () {
		// Progress is divided by 0.9 and capped at 100, since a preload held before activation
		// stops at 0.9; e.g. 0.45 shows 50 %.
		int p = (int)Mathf.Min (Mathf.Round((ScenePreloader.async.progress * 100) /0.9f), 100);
		if (p == 100) {
			text.text = " -- -- ";
		} else {
			text.text = AssetHolder.GetTextValue ("Loading...") +  p.ToString () + " %";
		}
		if (Input.GetKeyDown (KeyCode.Z)) {
			SceneManager.LoadScene ("Loading");
		}
	}

	System.Collections.IEnumerator loadingCheck () {
		ScenePreloader.LoadScene (9, false);
		while (Application.isShowingSplashScreen) {
			yield return null;
		}
		fade.Play ();
		yield return null;
		mask.enabled = false;
		float wait = 3.0f;
		while (wait > 0f) {
			wait -= Time.deltaTime;
			yield return null;
		}
		ScenePreloader.async.allowSceneActivation = true;
	}
}
