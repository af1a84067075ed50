/*
 * Shakes the transform with two Perlin-noise walks, one for x and one for y, seeded randomly by
 * Shake. Each Update first removes the previous frame's offset, so the shake never builds up drift
 * and other movement is kept. progress falls from 1 to 0 at rate delta, and the InQuad ease of
 * progress fades the amplitude and walk speed toward zero.
 */
using UnityEngine;
using DG.Tweening;

public class CameraShake : MonoBehaviour {

	public static CameraShake script;
	public float magnitude = 0f;
	public float duration = 0f;

	private float delta;
	private Vector2 perlinVectorForX;
	private Vector2 perlinVectorForY;
	private Vector2 seedForX;
	private Vector2 seedForY;
	private float progress;
	private Vector3 last = Vector3.zero;

	void Update () {
		ResetPos();
		if(progress > 0){
			progress -= Time.deltaTime * delta;
			float easer = DOVirtual.EasedValue(0,1,progress,Ease.InQuad);
			seedForX += Time.deltaTime * perlinVectorForX * 40 * easer;
			seedForY += Time.deltaTime * perlinVectorForY * 40 * easer;
			// Each axis offset lies within plus or minus magnitude, and magnitude is 1.5 times m.
			last = new Vector3(
				2 * (Mathf.PerlinNoise(seedForX.x % 10,seedForX.y % 10) - 0.5f) * easer * magnitude,
				2 * (Mathf.PerlinNoise(seedForY.x % 10,seedForY.y % 10) - 0.5f) * easer * magnitude,
				0);
			transform.position += last;
		}
	}
	public void Shake(float m,float d){
		ResetPos();
		 
		seedForX = new Vector2(Random.Range(0f,10f),Random.Range(0f,10f));
		seedForY = new Vector2(Random.Range(0f,10f),Random.Range(0f,10f));
		perlinVectorForX = Random.insideUnitCircle;
		perlinVectorForX.Normalize();
		perlinVectorForY = Random.insideUnitCircle;
		perlinVectorForY.Normalize();

		progress = 1;
		magnitude = m * 1.5f;
		duration = Mathf.Clamp(d,0.001f,float.PositiveInfinity);
		// The shake lasts 1.5 times d seconds, so d = 2 gives 3 seconds. A d of zero or less
		// floors at 0.001, which ends the shake within one frame.
		delta = 1 / Mathf.Max(d * 1.5f,0.001f);
		 
	}
	void Awake(){
		script = this;
	}
	void ResetPos(){
		transform.position -= last;
		last = Vector3.zero;
	}
}
