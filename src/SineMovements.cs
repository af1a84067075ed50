/*
 * Applies a periodic offset on one axis each physics step, using a sine, sawtooth, triangle or
 * square wave, as translation, rotation, scale, opacity or 2D body motion. Each step takes the
 * wave's change between the previous and current phase and scales the axis vector by that change
 * and the magnitude. Summed over steps, the motion therefore follows the wave's shape. Start first
 * undoes the offset left by the previous settings, then draws this run's magnitude.
 */
using UnityEngine;

public class SineMovements : MonoBehaviour {
    public Wave wave;
    public Movement movement;
    public Direction direction;
    public float Period;
    public float PeriodRandomRange;
    public float PeriodOffset;
    public float PeriodOffsetRandomRange;
    public float Magnitude;
    public float MagnitudeRandom;
    private float Progress;
	private float ExactMagnitude;
	private float ExactPeriod;
	private float ExactPeriodOffset;
    private Wave lastWave;
    private Movement lastMovement;
    private Direction lastDirection;
    private Vector3 DirectVector;
	private SpriteRenderer thisSprite;

	/// <summary>
	/// Moves the object back by the previous wave's change from the current phase to 0, using the
	/// previous settings. On the first call ExactMagnitude is still 0, so nothing moves.
	/// </summary>
	void Start () {
		float preP = Progress;
		GetDirectionVector(lastDirection);
		float deltaP = CaculateDelta(preP, 0, lastWave);
		DirectVector *= deltaP * ExactMagnitude;
		DoMovement(lastMovement); //End of last update delta movement.
		ExactMagnitude = Magnitude + Random.Range(-1f, 1f) * MagnitudeRandom;
		ExactPeriodOffset = PeriodOffset;
		ExactPeriod = Period;
		// A period of at least 0.01 keeps the phase step in FixedUpdate finite.
		ExactPeriod = Mathf.Clamp(ExactPeriod, 0.01f, float.PositiveInfinity);
		lastDirection = direction;
		lastMovement = movement;
		lastWave = wave;
		// The offset in seconds becomes a starting phase: offset 0.5 with period 2 starts a
		// quarter of a cycle in.
		Progress = ExactPeriodOffset / ExactPeriod; //Begining wave phase.
		Progress %= 1.0f;
		thisSprite = GetComponent<SpriteRenderer>();
	}
	
	void FixedUpdate () {
		float preP = Progress;
		// The phase is not wrapped here; each wave below reduces it as it needs.
		Progress += Time.deltaTime / ExactPeriod; //Wave phase.
		float curP = Progress;
		GetDirectionVector(direction);
		float deltaP = CaculateDelta(preP, curP, wave);
		DirectVector *= deltaP * ExactMagnitude;
		DoMovement(movement);
	}

	void GetDirectionVector(Direction d) {
		switch (d){
			case Direction.XAxis:
			DirectVector = Vector3.right;
			break;
			case Direction.YAxis:
			DirectVector = Vector3.up;
			break;
			case Direction.ZAxis:
			DirectVector = Vector3.forward;
			break;
			default:
			break;
		}
	}
	float CaculateDelta(float from, float to, Wave w) {
		switch (w) {
			case Wave.Sine:
				from = Mathf.Sin(from * 2f * Mathf.PI);
				to = Mathf.Sin(to * 2f * Mathf.PI);
				return to - from;
			case Wave.Sawtooth:
				from %= 1f;
				to %= 1f;
				return to - from;
			// Using % 2 stretches one triangle cycle over two phase units: phase 0 gives 0, 1
			// gives 1, and 2 gives 0 again, so it spans two Periods.
			case Wave.Triangle:
				from = 1 - Mathf.Abs(from % 2 - 1);
				to = 1 - Mathf.Abs(to % 2 - 1);
				return to - from;
			// The value is -1 in the first half of each cycle and +1 in the second, so the change
			// is ±2 at each edge and 0 elsewhere.
			case Wave.Square:
				from = Mathf.Sign(from % 1f - 0.5f);
				to = Mathf.Sign(to % 1f - 0.5f);
				return to - from;
			default:
			return 0;
		}
	}

	void DoMovement(Movement m) {
		switch (m) {
			case Movement.Translate:
			transform.Translate(DirectVector);
			break;
			case Movement.Rotate:
			transform.Rotate(DirectVector);
			break;
			case Movement.Scale:
			transform.localScale += DirectVector;
			break;
			case Movement.Opacity:
			var color = (Vector4)thisSprite.color;
			color.w += Vector3.Magnitude(DirectVector);
			thisSprite.color = color;
			break;
			case Movement.Velocity:
			// Only the x component is used, and the body is moved through MovePosition.
			GetComponent<Rigidbody2D>().MovePosition(GetComponent<Rigidbody2D>().position + new Vector2(DirectVector.x, 0));
			break;
			default:
			break;
		}
	}

	public enum Direction {
		XAxis = 0,
		YAxis = 1,
		ZAxis = 2
	}
	public enum Movement {
		Translate,
		Rotate,
		Scale,
		Opacity,
		Velocity
	}
	public enum Wave {
		Sine,
		Sawtooth,
		Triangle,
		Square
	}
}
