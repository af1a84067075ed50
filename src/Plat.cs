/*
 * Scrolling platform that recycles itself: once it sinks to the crusher it jumps 12 units up and
 * scores if it was never landed on. It is then resized and given new sine-motion settings from the
 * score. Its collider is enabled only while the player falls, so it can be passed from below.
 * Recycling renumbers it from LevelDesign.SumPlatID and may spawn a hot spot.
 */
using DG.Tweening;
using UnityEngine;

public class Plat : MonoBehaviour {
	public int platID;
	public bool isStomped = false;
	public bool JumpThrough = false;
	private bool isJumpThrough;
	public bool Fragile;
	public PlayerBehavior player;
	private Transform Scroll;

	public RigidbodySineBehavior sin;
	private Rigidbody2D rigidbodyComponent;
	public Vector3 size;
	private Collider2D coll;
	public GameController gameController;
	public HotSpot hotSpotScript;
	public MeshRenderer meshRenderer;
	public AudioClip recycleSFX;
	public ParticleSystem dyingPar;
	public ParticleSystem crushPar;

	public void Init () {
		hotSpotScript.available = false;
		hotSpotScript.gameObject.SetActive (false);
	}

	void Awake () {
		player = PlayerBehavior.instance;
		rigidbodyComponent = GetComponent<Rigidbody2D> ();
		rigidbodyComponent.freezeRotation = true;
		sin = GetComponent<RigidbodySineBehavior> ();
		size = transform.localScale;
		coll = GetComponent<Collider2D> ();
		meshRenderer = GetComponent<MeshRenderer> ();
	}

	void Update () {
		// Below 0.55 the crusher particles play; below 0.1 the platform is crushed and recycled.
		if (transform.position.y <= 0.55f) {
			if (!dyingPar.isPlaying) {
				dyingPar.Play ();
			}
			dyingPar.transform.position = new Vector3 (transform.position.x, 0.55f, -2f);
			gameController.crusher.eating = true;
			if (transform.position.y <= 0.1f) {
				PlayerBehavior.instance.crushPar.transform.position = transform.position;
				PlayerBehavior.instance.crushPar.Play ();
				RecyclePlat ();
			}
		} else {
			dyingPar.Stop ();
		}
		if (player.rigidbodyComponent.velocity.y <= 0f) {
			coll.enabled = true;
		} else {
			coll.enabled = false;
		}
		if (!isJumpThrough) {
			if (transform.position.y < player.transform.position.y) {
				isJumpThrough = true;
			}
		}
	}

	void RecyclePlat () {
		isJumpThrough = false;
		transform.position += Vector3.up * 4f * 3f;
		if (hotSpotScript.available && !LevelDesign.script.comboEffectPlaying) {
			LevelDesign.comboBoost = 0;
		}
		if (isStomped) {
			isStomped = false;
		} else {
			LevelDesign.AddScore ();
		}

		float scalar = 0f;
		// Width base eases from 2.5 to 1.25 over scores 0 to 150 (1.875 at 75), then runs from 1.5
		// toward 1.
		if (LevelDesign.score < 150) {
			scalar = DOVirtual.EasedValue (2.5f, 1.25f, LevelDesign.score / 150f, DG.Tweening.Ease.InOutSine);
		} else {
			scalar = Mathf.Lerp (1.5f, 1f, 1f - Mathf.Pow (0.98f, LevelDesign.score - 150));
		}
		
		float times = 1f;
		meshRenderer.enabled = true;
		if (LevelDesign.score > 50 && LevelDesign.score < 100) {

			// times divides the width; Lerp clamps its weight to 1, so while 0.99^(score - base)
			// is at least 1, times is exactly 1 (e.g. score 30 in the next branch), and the random
			// range takes over as score rises.
			times = Mathf.Lerp (Random.Range (0.6f, 1.4f), (1f), Mathf.Pow (0.99f, LevelDesign.score - 50));
		} else if (LevelDesign.score < 200) {

			times = Mathf.Lerp (Random.Range (0.8f, 1.2f), (1f), Mathf.Pow (0.99f, LevelDesign.score - 50));

		} else {

			times = Mathf.Lerp (Random.Range (0.6f, 1.8f), (1f), Mathf.Pow (0.99f, LevelDesign.score - 100));

		}
		hotSpotScript.available = false;
		hotSpotScript.gameObject.SetActive (false);
		sin.enabled = true;

		// In the combo window (comboTime 0.15 to 0.2 during the effect) the platform stays still
		// and centred, and carries a hot spot when comboBoost is 3 or more.
		if (LevelDesign.script.comboTime > 0.15f && LevelDesign.script.comboTime < 0.2f && LevelDesign.script.comboEffectPlaying) {
			sin.progress = 0;
			sin.period = 10f;
			sin.magnitude = 0f;
			if (LevelDesign.comboBoost >= 3) {
				LevelDesign.comboBoost = 0;
				hotSpotScript.transform.position = transform.position;
				hotSpotScript.available = true;
				foreach (ParticleSystem p in hotSpotScript.par) {
					p.Play ();
				}
				hotSpotScript.gameObject.SetActive (true);
			}
		} else {
			sin.progress = Random.Range (0f, 1f);
			// A smaller scalar gives a longer, wider sway: scalar 2.5 gives period about 1.23
			// before the times factor and magnitude 1; scalar 1 gives 2.0 and 1.75.
			sin.period = (0.5f + 1.5f / (scalar * 0.7f + 0.3f)) * times;
			sin.magnitude = 0.5f * (4.5f - scalar);
		}


		transform.localScale = new Vector3 (scalar / times, 0.5f, 0.5f);
		size = transform.localScale;
		Fragile = false;
		JumpThrough = true;
		transform.position = new Vector3 (sin.magnitude * Mathf.Sin (sin.progress * 2f * Mathf.PI), transform.position.y, transform.position.z);
		hotSpotScript.transform.localScale = new Vector3 (0.5f / hotSpotScript.transform.parent.localScale.x, 1f, 1f);
		AssetHolder.instance.plats.Remove (this);
		LevelDesign.SumPlatID++;
		AssetHolder.instance.plats.Add (this);
		platID = LevelDesign.SumPlatID;
		// Hot spots appear on every tenth id and on ids 5, 55, 105 and so on.
		if (platID % 10 == 0 || (platID % 50) == 5) {
			SpawnHotSpot ();
		}
		Crusher.crusher.pitch = 0.1f;
		Sfx.player.PlaySFX (recycleSFX);
		CameraShake.script.Shake (0.3f, 0.5f);
	}

	public void Initialized () {
		
	}

	public void SpawnHotSpot () {
		// The offset keeps the hot spot within half the platform width minus 0.25; width 2 allows
		// up to 0.75 either side.
		float dx = Random.Range (-1f, 1f) * Mathf.Max (transform.lossyScale.x * 0.5f - 0.25f, 0f);
		hotSpotScript.transform.position = transform.position + new Vector3 (dx, 0, -2f);
		hotSpotScript.available = true;
		foreach (ParticleSystem p in hotSpotScript.par) {
			p.Play ();
		}
		hotSpotScript.gameObject.SetActive (true);
	}
}
