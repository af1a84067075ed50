/*
 * Keeps the run's score and difficulty, drives the combo (hot spot) sequence, and scrolls the
 * level after each landing. Awake publishes the instance in the static script field, and several
 * statics here (score, SumPlatID, comboBoost) are shared with Plat. Start launches comboSystem, an
 * endless coroutine. It idles until comboTime reaches 1 and holds the player weightless for 0.75
 * s. It then slides ScrollRoot and the player along eased curves while draining comboTime back to
 * 0 before handing control back. OnJumpNewPlat scores the landed platform, starts TweenUP and
 * recomputes difficulty and gravity from the score.
 */
using DG.Tweening;
using UnityEngine;

public class LevelDesign : MonoBehaviour {
	/// <summary>
	/// Only AddScore increments it; difficulty here and platform sizing in Plat are derived from
	/// it.
	/// </summary>
	public static int score = 0;
	public static int SumPlatID = 0;
	/// <summary>
	/// OnJumpNewPlat and TweenUP read it, so it must point at the landed platform before
	/// OnJumpNewPlat is called.
	/// </summary>
	public static Plat ThisPlat { get; set; }
	public static int hotspotCount = 0;
	public static float DifficultyTimeScale = 1f;
	public static LevelDesign script;
	public static int comboBoost = 0;
	/// <summary>
	/// True only during the 0.75 s weightless hold in comboSystem.
	/// </summary>
	public bool noAir = false;
	public Plat LastPlat;

	public SpriteRenderer comboBar;
	public SpriteRenderer comboBarLerp;
	/// <summary>
	/// Gauge from 0 to 1: comboSystem clamps it at 0 while idle, starts the sequence when it
	/// reaches 1, then drains it to 0; Plat reads it to choose a still platform.
	/// </summary>
	public float comboTime;
	public bool comboEffectPlaying;
	public AudioClip combo;

	public bool tweening;
	public Color combobarColor = Color.white;

	private PlayerBehavior player;
	private PlayerPerformer performer;
	private bool highScored = false;

	public InvertController invert;

	void Awake () {
		script = this;
	}

	void Start () {
		StartCoroutine (comboSystem ());
		invert = GetComponentInChildren<InvertController> ();
		// Gravity is -10 times the square root of difficulty, e.g. -10 at 1 and about -9.22 at
		// 0.85.
		Physics2D.gravity = -10f * Mathf.Sqrt (DifficultyTimeScale) * Vector2.up;
		highScored = false;
		comboBoost = 0;
	}

	System.Collections.IEnumerator comboSystem () {
		// Player statics are read once, at the end of the first frame, and cached for the
		// coroutine's lifetime.
		yield return new WaitForEndOfFrame ();
		player = PlayerBehavior.instance;
		performer = PlayerBehavior.performer;

		while (true) {
			comboBarLerp.enabled = false;
			comboBar.enabled = false;
			while (!comboEffectPlaying) {
				// Negative values are clamped here; reaching 1 marks the player stomped and
				// airborne, flags the beat and leaves this idle loop.
				if (comboTime <= 0f) {
					comboTime = 0f;
				}
				if (comboTime >= 1f) {
					player.isStomped = true;
					player.isInAir = true;
					GameController.script.OnBeat = true;
					comboEffectPlaying = true;
				}
				yield return null;
			}
			// Counts this hot spot and raises the per-game record only when the count beats it.
			hotspotCount ++;
			TrophyManager.AddDataValue (TrophyManager.DataType.TotalHotSpots, 1);
			if (hotspotCount > TrophyManager.dataCollector[(int)TrophyManager.DataType.HotSpotsInOneGame]) {
				TrophyManager.SetDataValue (TrophyManager.DataType.HotSpotsInOneGame, hotspotCount);
			}

			LastPlat = null;
			// Gravity stays zero for the hold, and velocity is zeroed every frame below, so the
			// player hangs in place.
			Physics2D.gravity = Vector2.zero;
			performer.transform.rotation = Random.rotation;
			float wait = .75f;
			comboTime = .99f;
			noAir = true;
			while (wait > 0f) {
				// If play stops during the hold, the hold is cut short and goes straight into the
				// ascent once play returns.
				while(!PlayerController.Playable){
					wait = 0f;
					yield return null;
				}
				// Dividing by timeScale counts the 0.75 s in real time rather than scaled time.
				wait -= Time.deltaTime / Time.timeScale;
				player.rigidbodyComponent.velocity = Vector2.zero;
				yield return null;
			}
			PlayerBehavior.instance.transform.parent = null;
			noAir = false;
			player.isInAir = true;
			// Collider stays off for the whole ascent and is re-enabled in the else branch below.
			PlayerBehavior.instance.colliderComponent.enabled = false;
			comboTime = 1f;
			float progress = 0f;
			float v = 0.3f;

			Vector3 scrollPos = GameController.ScrollRoot.position;
			Vector3 playerPos = player.transform.position;

			player.climaxPar.Play ();
			Sfx.player.PlayVoice (performer.climaxHintVoice, 1f);
			yield return new WaitForSeconds (0.3f);
			comboBar.enabled = true;
			comboBarLerp.enabled = true;
			Sfx.player.PlayVoice (performer.comboHighVoice, 1f);

			// The target snaps to a multiple of 4 at least 80 units below, then one step more:
			// with scrollPos.y 10, (10 - 80) / 4 = -17.5 floors to -18, giving -72 - 4 = -76 and a
			// distance of -86.
			float distance = -80f;
			float target = Mathf.Floor ((scrollPos.y + distance) / 4f) * 4f - 4f;
			distance = target - scrollPos.y;


			while (comboEffectPlaying) {
				invert.InvertRate = 1f;
				if (comboTime > 0f) {
					// Bar length is comboTime times 7; fixRate is the square root of camera size
					// over 4, so at size 4 the bar is unscaled and at size 9 it grows by 1.5.
					float length = comboTime / 1f * 7f;
					float yy = 8f;
					float fixRate = Mathf.Pow (GameController.script.mainCam.orthographicSize / 4f, 0.5f);
					comboBarLerp.color = ColorChanger.script.colorB;
					comboBar.color = ColorChanger.script.colorC;
					comboBar.transform.position = new Vector3 (0, yy - 500f, 10f) * fixRate;
					comboBar.transform.localScale = new Vector3 (length, 3000, 1f) * fixRate;
					// The exponent keeps the smoothing frame-rate independent: about 7% of the gap
					// closes per frame at 60 fps.
					comboBarLerp.transform.localScale = Vector3.Lerp (comboBarLerp.transform.localScale, comboBar.transform.localScale, 1f - Mathf.Pow (0.93f, 60f * Time.deltaTime));
					comboBarLerp.transform.position = new Vector3 (0, yy - 500f, 10f) * fixRate;

					// At 0.3 per second, progress reaches 1 and comboTime reaches 0 after about
					// 3.3 s.
					progress += v * Time.deltaTime;//0->1
					comboTime = 1f - progress;
					player.rigidbodyComponent.velocity = Vector2.zero;

					// ScrollRoot is placed absolutely from the captured start position, so it does
					// not drift with frame time.
					float y = DOVirtual.EasedValue (scrollPos.y, scrollPos.y + distance, progress, Ease.InOutSine);
					GameController.ScrollRoot.transform.position = new Vector3 (scrollPos.x, y, scrollPos.z);

					Vector3 delta = new Vector3 (0f, 7.5f, -1f);
					// Spin speed eases from 0 up to 720 degrees per second as progress goes from 0
					// to 1.
					float rotateZ = DOVirtual.EasedValue (0, 1f, progress, Ease.InOutSine);
					performer.transform.Rotate (new Vector3 (0f, 0f, rotateZ * 720f * Time.deltaTime));
					// The player eases to the fixed point (0, 7.5, -1); the Back eases overshoot
					// before settling.
					player.transform.position = new Vector3 (
						DOVirtual.EasedValue (playerPos.x, delta.x, progress, Ease.OutBack),
						DOVirtual.EasedValue (playerPos.y, delta.y, progress, Ease.InOutBack),
						DOVirtual.EasedValue (playerPos.z, delta.z, progress, Ease.OutBack)
					);

				} else {
					// Runs once comboTime hits 0: reattaches the player to ScrollRoot, restores
					// collision and ends the effect, so the outer loop finishes after this pass.
					PlayerBehavior.instance.transform.parent = GameController.ScrollRoot;
					PlayerBehavior.instance.colliderComponent.enabled = true;
					player.climaxPar.Stop ();
					PlayerBehavior.instance.isInAir = true;
					PlayerBehavior.instance.isStomped = false;
					GameController.script.OnBeat = false;
					player.climaxEnd.Play ();
					comboEffectPlaying = false;

					float param = 0.5f;
					// A grace period of up to 0.5 s of zero gravity, cut short if OnBeat is set
					// again; frames while not playable do not count.
					while (param > 0f && !GameController.script.OnBeat) {
						while (!PlayerController.Playable) {
							yield return null;
						}
						param -= Time.deltaTime;
						Physics2D.gravity = Vector2.zero;
						float length = comboTime / 1f * 7f;
						float yy = 8f;
						float fixRate = Mathf.Pow (GameController.script.mainCam.orthographicSize / 4f, 0.5f);
						comboBar.transform.position = new Vector3 (0, yy, 10f) * fixRate;
						comboBar.transform.localScale = new Vector3 (length, .6f, 1f) * fixRate;
						comboBarLerp.transform.localScale = Vector3.Lerp (comboBarLerp.transform.localScale, comboBar.transform.localScale, 1f - Mathf.Pow (0.93f, 60f * Time.deltaTime / Time.timeScale));
						comboBarLerp.transform.position = new Vector3 (0, yy - 500f, 10f) * fixRate;
						yield return null;
					}

					// Normal gravity returns from the current difficulty.
					Physics2D.gravity = -10f * Mathf.Sqrt (DifficultyTimeScale) * Vector2.up;
				}
				yield return null;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Only the first landing on a platform scores; isStomped blocks repeat points and stops Plat
	/// scoring it again on recycle.
	/// </summary>
	public void OnJumpNewPlat () {
		if (!ThisPlat.isStomped) {
			AddScore ();
		}
		ThisPlat.isStomped = true;
		StartCoroutine (TweenUP ());

		// Difficulty grows by 0.005 per point below 150 (1.35 at score 100) and is left unchanged
		// from 150 to 200. Above 200 it climbs from 1.6 toward 2.5: at 270, 1 - 0.99^70 is about
		// 0.5, giving about 2.05.
		if (score < 150) {
			DifficultyTimeScale = 0.85f + (score) * 0.005f;
		} else if (score > 200) {
			DifficultyTimeScale = Mathf.Lerp (1.6f, 2.5f, 1f - Mathf.Pow (0.99f, (score - 200) * 1f));
		}
		Physics2D.gravity = -10f * Mathf.Sqrt (DifficultyTimeScale) * Vector2.up;
	}

	public Vector3 from;
	public Vector3 to;
	public Vector3 delta;
	public bool isTweening;
	/// <summary>
	/// Slides ScrollRoot on y over 2 s with an OutQuart ease, from its current height to (from -
	/// to), where to is the platform's y minus 1; scroll at 0 and platform at 5 ends with the
	/// scroll at -4.
	/// </summary>
	System.Collections.IEnumerator TweenUP () {
		var scroll = GameController.ScrollRoot.gameObject;
		this.from = scroll.transform.position;
		from = new Vector3 (0f, from.y, 0f);
		to = ThisPlat.transform.position + Vector3.up * -1f;
		to = new Vector3 (0f, to.y, 0f);
		delta = from - to;
		TweenUpProgress = 0f;
		// A call during a running tween only overwrites the shared from/to/delta and resets
		// TweenUpProgress, so the running loop restarts toward the new target.
		if (isTweening) {
			yield break;
		}
		isTweening = true;
		while (TweenUpProgress < 1f) {
			TweenUpProgress += 0.5f * Time.deltaTime;
			scroll.transform.position = new Vector3 (
				DOVirtual.EasedValue (from.x, delta.x, TweenUpProgress, Ease.OutQuart),
				DOVirtual.EasedValue (from.y, delta.y, TweenUpProgress, Ease.OutQuart),
				DOVirtual.EasedValue (from.z, delta.z, TweenUpProgress, Ease.OutQuart)
			);
			yield return null;
		}
		isTweening = false;
		scroll.transform.position = from - to;
	}

	void TweenEnd () {
		tweening = false;
	}

	public float TweenUpProgress;

	/// <summary>
	/// Called from OnJumpNewPlat and from Plat when an unstomped platform is recycled; each point
	/// updates the high score check, colour angle and trophy counters.
	/// </summary>
	public static void AddScore() {
		score++;
		TextController.script.CheckHighScore ();
		ColorChanger.script.AddColorAngle ();

		// The no-boost record follows the score only until the game's first hot spot.
		if (hotspotCount == 0) {
			TrophyManager.SetDataValue (TrophyManager.DataType.WithOutBoost, score);
		}

		TrophyManager.SetDataValue (TrophyManager.DataType.ScoreInOneGame, score);

		// Integer division makes n the hundreds digit minus one: score 100 gives index 0 and 200
		// gives 1; milestones past the voice array stay silent.
		int n = (int)Mathf.Floor (score / 100) - 1;

		if (score % 100 == 0 && n < PlayerBehavior.instance.scoreVoice.Length) {
			Sfx.player.PlayVoice (PlayerBehavior.instance.scoreVoice [n]);
			PlayerBehavior.instance.highScorePar.transform.position = new Vector3 (0f, 4.25f, -5f);
			PlayerBehavior.instance.highScorePar.Play ();
		}

		TrophyManager.AddDataValue (TrophyManager.DataType.TotalScores, 1);

		// The saved flag means the EPIC hint shows only on the first run to reach 300 while the
		// flag stays set.
		if (PlayerPrefs.GetInt ("IsGetBadge", 0) == 0 && score >= 300) {
			TrophyHint.Play ("EPIC");
			PlayerPrefs.SetInt ("IsGetBadge", 1);
		}
	}

}
