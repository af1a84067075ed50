/*
 * Swings the object horizontally on a 2-second sine around an x position derived from the screen
 * ratio and boarderShift, at a fixed y of 4 and z of 6.
 */
using UnityEngine;

public class SlideHint : MonoBehaviour {

	private float sineParam;
	private float v;
	private Vector3 anchorPos = new Vector3(3, 4, 6);
	private float sineDuration = 2f;
	public float boarderShift = 0.25f;
	public float magnetude = 0.15f;
	void Start () {
		v = 1f / sineDuration;
	}
	
	void Update () {
		sineParam += Time.deltaTime*v;
		sineParam %= 1f;
		float shiftX = 0;
		float ratio = Mathf.Min(AssetHolder.screenRatioAdjust, 1.3333334f);
		// The ratio is capped at 4/3: with that ratio and boarderShift 0.25, deltaShift = 3 - (3 -
		// 0.25) = 0.25, so x swings over 3.25 ± 0.15.
		float deltaShift = 3f - (2.25f * ratio - Mathf.Abs(boarderShift));
		shiftX = 3f + deltaShift * Mathf.Sign(boarderShift) + magnetude * Mathf.Sin(sineParam*Mathf.PI*2f);
		transform.position = new Vector3(shiftX, 4, 6);
	}
}
