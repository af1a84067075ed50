/*
 * Sways a 2D body sideways along a sine wave: each physics step it advances a phase and moves the
 * body by the wave's change since the previous step.
 */
using UnityEngine;

public class RigidbodySineBehavior : MonoBehaviour {
    public float vScale;
	public float magnitude;
	public float period;
	public float progress;
	Rigidbody2D rigidbodyComponent;

	void Awake() {
		rigidbodyComponent = GetComponent<Rigidbody2D>();
	}

	void Start () {
		progress = 0;
	}
	
	void FixedUpdate () {
		// Mathf.Pow(0, x) is 0 for any positive frame time, so vScale closes 90% of its gap to 1
		// every step.
		vScale = Mathf.Lerp(vScale, 1f, 0.9f - Mathf.Pow(0, Time.deltaTime * 60f));
		var from = progress;
		// At time scale 1 the Lerp yields 1, so the phase speed is deltaTime*DifficultyTimeScale;
		// at scale 0 it yields 5/DifficultyTimeScale, making the speed deltaTime*5.
		var time = Time.deltaTime * LevelDesign.DifficultyTimeScale * Mathf.Lerp(5f/LevelDesign.DifficultyTimeScale, 1f, Mathf.Sqrt(Time.timeScale));
		progress += vScale * (time/period); //Wave phase.
		progress %= 1.0f;
		var to = progress;
		var delta = CaculateDelta(from, to);
		Do(delta);
	}

	float CaculateDelta(float from, float to) {
		var pi = Mathf.PI * 2f;
		// The change in the sine's value is passed through Asin: going from phase 0 to 0.25 moves
		// the sine from 0 to 1, and Asin(1) ≈ 1.571, which Do then multiplies by magnitude.
		var delta = Mathf.Asin(Mathf.Sin(to*pi) - Mathf.Sin(from*pi));
		return delta;

	}

	void Do(float delta) {
		var p = (Vector3)rigidbodyComponent.position;
		p.x += delta * magnitude;
		rigidbodyComponent.MovePosition(p);
	}
}
