/*
 * Blinks a TextMesh in unscaled time: hidden for the first half of each duration period and a new
 * random colour every frame in the second half, so 0 to 0.15 s and 0.15 to 0.3 s for a duration of
 * 0.3.
 */
using UnityEngine;

public class TextFlash : MonoBehaviour {

	private TextMesh text;
	private float progress;
	public float duration = 0.3f;

	private void Start() {
		text = GetComponent<TextMesh>();
	}

	private void Update() {
		progress += Time.deltaTime / Time.timeScale;
		if (progress % duration < duration * 0.5f) {
			text.color = Color.clear;
		} else {
			text.color = new Color(Random.Range(0, 1f), Random.Range(0, 1f), Random.Range(0, 1f));
		}
	}
}
