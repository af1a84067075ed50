/*
 * Drives the player character of a stomp-and-jump game: PlayerController's input calls Press and
 * Release, which either jump from a platform or, while airborne, start a slowed charge that ends
 * in a fast downward stomp. Each frame, Update eases Time.timeScale toward a paused, slow or
 * normal target. It spins the active performer while airborne and snaps it to a multiple of 90
 * degrees on the ground. During a charge it drives the colour inversion and low-pass filter.
 * Collision callbacks reset the air and stomp flags on platforms and play stomp, landing or wall
 * effects. Awake must run before Init, because Init uses the distortion wave and tutorial text
 * that Awake creates.
 */
using UnityEngine;

public class PlayerBehavior : MonoBehaviour {
	public bool isInAir;
	public bool isStomped;
	public PlayerPerformer[] performerSource;
	/// <summary>
	/// Static, so every reader shares one performer; GeneratePerformerID sets it, and its voice
	/// arrays and focus particles are used throughout.
	/// </summary>
	public static PlayerPerformer performer;
	public Camera cam;
	public Material ringMaterial;
	public AudioClip stomp;
	public AudioClip blast;
	public AudioClip hitWall;
	public AudioClip hotSpotSFX;
	public AudioClip[] hotSpotAudio;
	public ParticleSystem climaxPar;
	public ParticleSystem climaxEnd;
	public ParticleSystem ringPar;
	public ParticleSystem hotSpotPar;
	public ParticleSystem highScorePar;
	public ParticleSystem crushPar;
	public AudioClip[] scoreVoice;
	public AudioClip[] outStanding;
	/// <summary>
	/// Set in Awake; PlayerController.Start and OnHotSpot read it.
	/// </summary>
	public static PlayerBehavior instance{ get; set;}
	public static ParticleSystem parJump;
	public static ParticleSystem parGlassBroken;
	public static GameObject tweenEffect;
	private ParticleSystem glowWave;
	private ParticleSystem charge;
	private ParticleSystem loop;
	private CameraShake shakeController;
	private InvertController invertColor;
	private GameController game;
	private TutorialText tutText;
	private DistortionWave distortion;
	public Collider2D colliderComponent;
	public Rigidbody2D rigidbodyComponent;
	public bool slowMotion;
	/// <summary>
	/// Real seconds left before a charged stomp fires OnBeat by itself; Stomp sets it to 1 and
	/// Update parks it at 99999 once it has fired, so it fires only once per charge.
	/// </summary>
	private float slowTimeLeft;
	private Vector3 faceAngle;
	private float lowPassWaitTime;
	/// <summary>
	/// Index into outStanding; it advances and wraps on each hot spot.
	/// </summary>
	private int outStandingQue;
	public bool isFocus = true;
	/// <summary>
	/// Performers not yet drawn; GeneratePerformerID refills it from performerSource once it is
	/// empty.
	/// </summary>
	System.Collections.Generic.List<PlayerPerformer> voiceRandomList = new System.Collections.Generic.List<PlayerPerformer>();

	/// <summary>
	/// Starts the player high and already falling at 50 units/s with both flags set, so the first
	/// platform contact is handled as a stomp. The theme manager is reparented to follow the
	/// player, while its stomp particles move under ScrollRoot so they no longer move with the
	/// player.
	/// </summary>
	public void Init() {
		game = GameController.script;
		cam = Camera.main;
		transform.position = new Vector3(0f, 8.6f, 0f);
		rigidbodyComponent.velocity = Vector2.down * 50f;
		isInAir = true;
		isStomped = true;
		shakeController = CameraShake.script;
		invertColor = cam.GetComponent< InvertController >();
		performer.transform.Rotate(new Vector3(0f, 0f, Random.Range(0f, 360f)));
		gameObject.SetActive(true);
		distortion.Play();
		tutText.Init();
		UIManager.instance.fadeToAlpha.Play();
		ThemeManager.script.transform.parent = this.transform;
		ThemeManager.script.transform.position = this.transform.position + Vector3.forward;
		ThemeManager.script.stompPar.transform.parent = GameController.ScrollRoot;
    }
	private void Awake() {
		instance = this;
		charge = GetComponentInChildren< ParticleSystem >();
		parJump = Instantiate(Resources.Load("Prefabs/JumpParticle") as GameObject).GetComponent< ParticleSystem >();
		parJump.Stop();
		parJump.transform.parent = this.transform;
		parJump.transform.localPosition = Vector3.zero;
		parGlassBroken = Instantiate(Resources.Load("Prefabs/BrokenParticle") as GameObject).GetComponent< ParticleSystem >();
		parGlassBroken.GetComponent<ParticleSystem>().Stop();
		parGlassBroken.transform.parent = this.transform;
		distortion = Instantiate(Resources.Load("Prefabs/DistortionWave") as GameObject).GetComponent< DistortionWave >();
		distortion.transform.parent = this.transform;
		tutText = GetComponentInChildren<TutorialText>();
		loop = GetComponentInChildren< ParticleSystem >();
		colliderComponent = GetComponent< Collider2D >();
		rigidbodyComponent = GetComponent< Rigidbody2D >();
		tweenEffect = Resources.Load("Prefabs/TweenEffect") as GameObject;
		glowWave = Instantiate(Resources.Load("Prefabs/GlowWave") as GameObject).GetComponent< ParticleSystem >();
		glowWave.transform.parent = this.transform;
		glowWave.Stop();
		// The body itself never turns; all visible spin is applied to the performer's transform in
		// Update.
		rigidbodyComponent.freezeRotation = true;
		GeneratePerformerID();
	}
	private void Update () {
		if (LevelDesign.script.comboEffectPlaying) {
			ringMaterial.SetColor("_Color", ColorChanger.script.colorC);
			ringMaterial.SetFloat("_Cutoff", 1f - LevelDesign.script.comboTime);
		} else {
			ringMaterial.SetColor("_Color", Color.clear);
		}
		Color color = ColorChanger.script.colorB;
		loop.startColor = new Color(color.r, color.g, color.b, 0.3f);
		// The blend factor 1 - 0.5^(deltaTime*60/timeScale) measures real time, so easing speed
		// does not depend on the current scale. For example, at scale 1 with a 1/60 s frame the
		// factor is 0.5, so slow motion takes the scale from 1 to 0.525 in one frame. The normal
		// case uses 0.8, which closes 20% of the gap per sixtieth of a second.
		float target = Time.timeScale;
		if (!isFocus) {
			target = Mathf.Lerp(target, 0.001f, 1 - Mathf.Pow(0.5f, Time.deltaTime*60f/target));
		} else if (slowMotion) {
			target = Mathf.Lerp(target, 0.05f, 1 - Mathf.Pow(0.5f, Time.deltaTime*60f/target));
		} else {
			target = Mathf.Lerp(target, 1f, 1 - Mathf.Pow(0.8f, Time.deltaTime*60f/target));
		}
		// While a combo effect plays, full speed overrides every other target.
		if (LevelDesign.script.comboEffectPlaying) target = 1f;
		Time.timeScale = target;
		// This keeps the physics step at 0.03 real seconds at any scale; at scale 0.05 it is
		// 0.0015 scaled seconds.
		Time.fixedDeltaTime = 0.03f * Time.timeScale;
		if (isStomped && slowTimeLeft <= 0f) {
			GameController.script.OnBeat = true;
			slowTimeLeft = 99999f;
		}
		// Dividing by the time scale turns the scaled frame time back into real seconds.
		slowTimeLeft -= Time.deltaTime / Time.timeScale;
		if (isInAir) {
			var velocity = rigidbodyComponent.velocity;
			// The sign of vx*vy sets the spin direction, and the spin rate grows with squared
			// speed: at speed 10 it is 100*15 = 1500 degrees per second.
			var direction = Mathf.Sign(velocity.x*velocity.y);
			var torque = Vector2.SqrMagnitude(velocity) * 15f;
			performer.transform.Rotate(new Vector3(0f, 0f, direction*torque*Time.deltaTime));
			faceAngle = performer.transform.rotation.eulerAngles;
		} else {
			// Rounds to the nearest quarter turn: 130 degrees gives round(1.44) = 1, which is 90.
			faceAngle = new Vector3(faceAngle.x, faceAngle.y, Mathf.Round(faceAngle.z/90f)*90f);
			performer.transform.rotation = Quaternion.Euler(faceAngle);
		}
		// While a charged stomp is in the air, inversion grows by 1.25 per real second. The
		// low-pass filter turns on after 0.3 real seconds of slow motion, and the charge particles
		// are cleared every frame.
		if (isInAir && isStomped) {
			if (slowMotion) lowPassWaitTime += Time.deltaTime / Time.timeScale;
			invertColor.InvertRate += Time.deltaTime * 1.25f / Time.timeScale;
			if (lowPassWaitTime > 0.3f) {
				Music.player.filter.enabled = true;
			}
			charge.Clear();
		} else {
			invertColor.InvertRate = 0f;
			// The filter is only switched off while input is playable.
			if (PlayerController.Playable) Music.player.filter.enabled = false;
			lowPassWaitTime = 0f;	
		}
		// Placed after the branch above, so noAir wins over that branch's disabling of the filter.
		if (LevelDesign.script.noAir) Music.player.filter.enabled = true;
		// Once OnBeat is set, whether by the timer above or by Release, a charged stomp ends slow
		// motion and drives the player straight down at 50 units/s.
		if (game.OnBeat && isInAir && isStomped) {
			slowMotion = false;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			rigidbodyComponent.velocity = new Vector2(0f, -50f);
            
		}
	}

    /// <summary>
    /// Runs on every frame of contact with a platform, so both flags stay clear and Jump stays
    /// available for as long as the player stands there.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.CompareTag("Plat")) {
			isInAir = false;
			isStomped = false;
			performer.transform.rotation = Quaternion.identity;
			GameController.script.OnBeat = false;
			GameController.script.speedLine.gameObject.SetActive(false);
			slowMotion = false;
		}
	}

	/// <summary>
	/// On first contact, a stomp snaps the player on top of the platform and plays the heavy
	/// effects, while a plain landing plays the lighter ones. Either way the hot spot is then
	/// checked and a new platform is reported.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		var obj = coll.collider.gameObject;
		var thisPlat = coll.collider.gameObject.GetComponent<Plat>();
		if (obj.gameObject.CompareTag("Plat")) {
			if(isStomped){
				ThemeManager.script.stompPar.transform.position = this.transform.position + 0.5f * Vector3.down;
				ThemeManager.script.stompPar.Play();
				isInAir = false;
				Instantiate(tweenEffect, transform.position-Vector3.up*0.25f, Quaternion.identity);
				CameraShake.script.Shake(0.3f, 0.5f);
				// Sets the player 0.5 units above the platform's centre, whatever the penetration
				// depth.
				transform.position = new Vector3(transform.position.x, coll.transform.position.y + 0.5f, transform.position.z);
				ThemeManager.script.blur.blurSpread = 10f;
				glowWave.transform.position = transform.position;
				glowWave.startColor = Color.Lerp(ColorChanger.script.colorA, Color.clear, 0.5f);
				glowWave.startLifetime = 1.2f;
				glowWave.Play();
				Sfx.player.PlayVoice(performer.stompVoice[Random.Range(0, performer.stompVoice.Length)]);
				Sfx.player.PlaySFX(stomp);
			} else {
				parJump.Play();
				shakeController.Shake(0.2f, 0.5f);
				Sfx.player.PlaySFX(hitWall);
				Sfx.player.PlayVoice(performer.landingVoice[Random.Range(0, performer.landingVoice.Length)]);
			}
			thisPlat.hotSpotScript.CheckHotSpot(this);
			LevelDesign.ThisPlat = thisPlat;
			// OnJumpNewPlat runs only when this platform differs from the last one, so landing on
			// the same platform again is not counted.
			if (LevelDesign.ThisPlat != LevelDesign.script.LastPlat) {
				LevelDesign.script.LastPlat = LevelDesign.ThisPlat;
				LevelDesign.script.OnJumpNewPlat();
			}
		}
		else if(coll.gameObject.CompareTag("Wall")) {
			parJump.Play();
			shakeController.Shake(0.1f, 0.4f);
			Sfx.player.PlaySFX(hitWall);
			Sfx.player.PlayVoice(performer.hitVoice[Random.Range(0, performer.hitVoice.Length)]);
		}
	}

	/// <summary>
	/// Acts only in the airborne, not-yet-stomped state. It opens a 1-real-second slow-motion
	/// window, after which Update sets OnBeat.
	/// </summary>
	void Stomp() {
		if (isInAir && !isStomped) {
			slowTimeLeft = 1f;
			isStomped = true;
			slowMotion = true;
			performer.focusPar.startLifetime = 0.075f;
			performer.focusPar.Play();
			GameObject tmp = Instantiate(tweenEffect, performer.transform.position, Quaternion.identity) as GameObject;
			tmp.transform.parent = performer.transform;
			GameController.script.speedLine.gameObject.SetActive(true);
			Sfx.player.PlayVoice(performer.chargeVoice[Random.Range(0, performer.chargeVoice.Length)]);
		}
	}

	/// <summary>
	/// Acts only when grounded and not stomped. Vs = sqrt(10*g) gives an apex of v²/(2g) = 5 units
	/// when the body's gravity scale is 1; with g = 9.81 the take-off speed is about 9.9 units/s.
	/// </summary>
	public void Jump() {
			if (!isInAir && !isStomped) {
				float Vs = Mathf.Sqrt(10f * (Physics2D.gravity.y*-1));
				rigidbodyComponent.velocity = new Vector2(rigidbodyComponent.velocity.x, Vs);
				isStomped = false;
				parJump.Play();
				shakeController.Shake(0.15f, 0.4f);
				Sfx.player.PlaySFX(blast);
				Instantiate(tweenEffect, transform.position, Quaternion.identity);
				Sfx.player.PlayVoice(performer.jumpVoice[Random.Range(0, performer.jumpVoice.Length)]);
				isInAir = true;
				isStomped = false;
			}
	}

	/// <summary>
	/// Sets the air and stomp flags again, as in a stomp. It hides the platform's hot spot by
	/// moving it 100 units below the player and stopping its particles, refills the combo time, and
	/// plays the next outStanding clip in turn.
	/// </summary>
	public void OnHotSpot(Plat other){
		LevelDesign.comboBoost++;
		hotSpotPar.transform.position = other.transform.position + Vector3.up*0.5f;
		hotSpotPar.Play();
		other.meshRenderer.enabled = false;
		other.sin.enabled = false;
		isInAir = true;
		isStomped = true;
		Music.player.filter.cutoffFrequency = 0f;
		other.hotSpotScript.transform.position = this.transform.position + Vector3.down * 100f;
		foreach (var par in other.hotSpotScript.par) par.Stop();
		LevelDesign.script.comboTime = 1f;
		Sfx.player.PlaySFX(outStanding[outStandingQue]);
		outStandingQue++;
		// With three clips the sequence is 0, 1, 2, 0, and so on.
		outStandingQue %= outStanding.Length;
		Sfx.player.PlayMasterVoice(hotSpotSFX, 1f);
		Sfx.player.PlayVoice(hotSpotAudio[Random.Range(0, hotSpotAudio.Length)]);
		CameraShake.script.Shake(0.4f, 0.75f);
		ThemeManager.script.blur.blurSpread = 10f;
		PlayerBehavior.instance.distortion.Play();
	}

	public void AutoJump() {
		Jump();
	}

	/// <summary>
	/// At most one of the two acts, because Stomp needs isInAir and Jump needs it false. The order
	/// matters: calling Jump first would set isInAir, and Stomp would then fire in the same press.
	/// </summary>
	public void Press() {
		Stomp();
		Jump();
	}

	/// <summary>
	/// Letting go during a charge sets OnBeat early, and Update turns it into the downward dash.
	/// </summary>
	public void Release() {
		if (isStomped) {
			GameController.script.OnBeat = true;
		}
	}

	public void Packed() {
		glowWave.transform.parent = this.transform;
		colliderComponent.enabled = true;
		performer.transform.rotation = Quaternion.identity;
		slowMotion = false;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Draws without replacement: with three performers, three calls give each one once, and the
	/// next call refills the pool, so it may repeat the last pick. Only the chosen performer's
	/// object is left active.
	/// </summary>
	public void GeneratePerformerID() {
		if (voiceRandomList.Count == 0) {
			foreach (var perf in performerSource) {
				voiceRandomList.Add(perf);
			}
		}
		performer = voiceRandomList[Random.Range(0, voiceRandomList.Count)];
		voiceRandomList.Remove(performer);
		foreach (var perf in performerSource) {
			if (perf == performer) perf.gameObject.SetActive(true);
			else perf.gameObject.SetActive(false);
		}
	}
}
