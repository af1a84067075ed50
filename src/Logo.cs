/*
 * Splash scene: preloads Title and zooms the camera from startOrthographic to endOrthographic
 * while the blur clears over 1.5 s. It plays the developer sound, holds, fades out, enables the
 * music, sfx and colour singletons, then activates Title.
 */
using DG.Tweening;
using UnityEngine;

public class Logo : MonoBehaviour {
	public ParticleSystem fadeIn;
	public ParticleSystem fadeOut;
	public UnityStandardAssets.ImageEffects.Blur blur;
	public AudioSource developer;
	public float startOrthographic;
	public float endOrthographic;
	public SpriteRenderer lomo;
	Camera cam;
	void Start () {
		cam = GetComponent<Camera> ();
		ScenePreloader.LoadScene ("Title", false);
		blur = GetComponent<UnityStandardAssets.ImageEffects.Blur> ();
		StartCoroutine (logo ());
		Time.timeScale = 1f;
		AssetHolder.isBlurBack = false;
		AssetHolder.isControlScreenSize = false;
	}

	System.Collections.IEnumerator logo () {
		fadeIn.Play ();
		float progress = 0f;
		bool played = false;
		while (progress<1f) {
			// progress reaches 1 after 1.5 s; blur spread falls from 10 to 0 along the OutCirc
			// curve, and the sound fires once after about 0.15 s.
			progress += Time.deltaTime / 1.5f;
			float tweenParam = DOVirtual.EasedValue (0, 1, progress, Ease.OutCirc);
			blur.blurSpread = (1f - tweenParam) * 10f;
			cam.orthographicSize = Mathf.Lerp (startOrthographic, endOrthographic, tweenParam);
			if (!played & progress > 0.1f) {
				played = true;
				developer.Play ();
			}
			yield return null;
		}
		blur.enabled = false;
		yield return new WaitForSeconds (1.5f);
		fadeOut.Play ();
		yield return new WaitForSeconds (0.5f);
		Music.player.enabled = true;
		Sfx.player.enabled = true;
		ColorChanger.script.enabled = true;
		ScenePreloader.async.allowSceneActivation = true;
	}

	void Update () {
		// Logo scale follows the screen ratio, capped at 0.3.
		lomo.transform.localScale = Vector3.one * Mathf.Min (AssetHolder.screenRatioAdjust * 0.15f, .3f);
	}
}
