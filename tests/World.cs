/*
 * Builds a throwaway game world for tests on top of Host. Fresh sends Host output into Printed,
 * points saving at a new temp folder, registers scenes, resets static state, and must run before
 * the other builders. Game registers prefab factories and creates the shared scene objects,
 * storing Player and Controller in statics that Plat later reads. UI builds a separate tree of
 * buttons, Run advances Host by frames at sixty per second, and Errors filters the captured
 * output.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// A fresh in-process world for the part tests: an empty scene, a new data folder, the game's
// statics reset, and the shared objects built only as far as the code under test reaches.
static class World
{
	/// <summary>
	/// Printed collects every line Host writes once Fresh has run; because it is static, Fresh
	/// clears it so one test's lines do not leak into the next.
	/// </summary>
	public static readonly List<string> Printed = new List<string>();
	public static PlayerBehavior Player;
	public static GameController Controller;

	public static void Fresh(params string[] scenes)
	{
		Host.Output = Printed.Add;
		Printed.Clear();
		// A random file name gives each world its own data folder, so nothing saved by an earlier
		// test is read back.
		Host.SetDataFolder(Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName()));
		// Scene 0 is always the test scene and caller scenes follow in order, so Fresh("Menu",
		// "Play") gives Menu index 1 and Play index 2.
		Host.RegisterScene(0, "Test", () => { });
		for (int i = 0; i < scenes.Length; i++)
			Host.RegisterScene(i + 1, scenes[i], () => { });
		Host.Start(0);
		Host.SetResolution(1080, 1920);
		// A fixed seed makes random draws repeat identically on every run.
		Random.InitState(1);
		AssetHolder.isInitialized = false;
		AssetHolder.screenRatioAdjust = 1f;
		LevelDesign.score = 0;
		LevelDesign.hotspotCount = 0;
		LevelDesign.comboBoost = 0;
		LevelDesign.DifficultyTimeScale = 1f;
		TrophyManager.Initialize();
		TrophyManager.trophiesReadyToUnlock.Clear();
	}

	public static GameObject Go(string name, bool active = true, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Objects created inactive, as Game does for the level, crusher and controller, hold their
		// components without running them until activated.
		go.SetActive(active);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>
	/// 22050 samples of one channel at 44100 Hz make a half-second clip.
	/// </summary>
	public static AudioClip Clip(string name) { return AudioClip.Create(name, 22050, 1, 44100, false); }

	public static AudioClip[] Clips(string name, int n)
	{
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++)
			clips[i] = Clip(name + i);
		return clips;
	}

	/// <summary>
	/// The particle object sits at the parent's origin because Go zeroes its local position.
	/// </summary>
	static ParticleSystem Par(GameObject parent) { return Go("Par", true, parent).AddComponent<ParticleSystem>(); }

	public static Sfx Sfx()
	{
		Sfx s = Go("Sfx").AddComponent<Sfx>();
		s.sfxMixGroup = new UnityEngine.Audio.AudioMixerGroup { name = "Sfx" };
		s.voiceMixGroup = new UnityEngine.Audio.AudioMixerGroup { name = "Voice" };
		return s;
	}

	public static Music Music()
	{
		GameObject go = Go("Music");
		go.AddComponent<AudioSource>();
		go.AddComponent<AudioLowPassFilter>();
		return go.AddComponent<Music>();
	}

	// Camera, sound, colours, trophy hint, score text (top score topScore), level design,
	// crusher, game controller and an awoken but inactive player: what scoring and plats reach for.
	public static void Game(int topScore = 100000)
	{
		foreach (string p in new[] { "JumpParticle", "BrokenParticle", "GlowWave", "HighLightPar" })
			Host.RegisterPrefab("Prefabs/" + p, () => Go(p).AddComponent<ParticleSystem>().gameObject);
		Host.RegisterPrefab("Prefabs/DistortionWave", () => { GameObject go = Go("Wave"); go.AddComponent<MeshRenderer>(); go.AddComponent<DistortionWave>(); return go; });
		Host.RegisterPrefab("Prefabs/TweenEffect", () => Go("Tween"));
		Host.RegisterPrefab("Prefabs/Crown", () => Go("Crown"));
		// The top score is stored before any object that reads it is created.
		PlayerPrefs.SetInt("Score", topScore);

		GameObject cam = Go("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();
		Sfx();
		Go("Colors").AddComponent<ColorChanger>().v = 10f;
		AssetHolder.instance = Go("Assets", false).AddComponent<AssetHolder>();

		GameObject hint = Go("Hint");
		hint.AddComponent<SpriteRenderer>();
		TrophyHint th = hint.AddComponent<TrophyHint>();
		th.textMeshLineOne = Go("One", true, hint).AddComponent<TextMesh>();
		th.textMeshLineTwo = Go("Two", true, hint).AddComponent<TextMesh>();

		GameObject text = Go("Score");
		text.AddComponent<TextMesh>();
		text.AddComponent<TextController>().material = new Material();

		LevelDesign.script = Go("Level", false).AddComponent<LevelDesign>();
		Crusher.crusher = Go("Crusher", false).AddComponent<Crusher>();
		Controller = Go("Controller", false).AddComponent<GameController>();
		// The controller and Crusher.crusher refer to the same component.
		Controller.crusher = Crusher.crusher;

		GameObject player = Go("Player", false);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		Player = player.AddComponent<PlayerBehavior>();
		PlayerPerformer performer = Go("Performer", true, player).AddComponent<PlayerPerformer>();
		performer.newRecord = Clips("NewRecord", 2);
		Player.performerSource = new[] { performer };
		Player.scoreVoice = Clips("ScoreVoice", 3);
		Player.outStanding = Clips("OutStanding", 2);
		Player.hotSpotAudio = Clips("HotSpotVoice", 2);
		Player.hotSpotSFX = Clip("HotSpot");
		Player.stomp = Clip("Stomp");
		Player.highScorePar = Par(player);
		Player.crushPar = Par(player);
		Player.hotSpotPar = Par(player);
		// Activating and then deactivating runs the player's start-up once, after all its fields
		// are set, and leaves it inactive.
		player.SetActive(true);
		player.SetActive(false);
		// One frame lets the newly built objects run their first update before the test continues.
		Host.Frame();
	}

	// A plat at height y with its hot spot, listed in AssetHolder.plats (after Game).
	public static Plat Plat(float y)
	{
		GameObject go = Go("Plat", false);
		go.tag = "Plat";
		go.transform.position = new Vector3(0, y, 0);
		go.transform.localScale = new Vector3(2, 0.5f, 0.5f);
		// Kinematic, so gravity does not pull the plat away from height y.
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<RigidbodySineBehavior>().period = 1f;
		go.AddComponent<MeshRenderer>();
		Plat plat = go.AddComponent<Plat>();
		plat.dyingPar = Par(go);
		plat.recycleSFX = Clip("Recycle");
		plat.gameController = Controller;
		GameObject spot = Go("HotSpot", true, go);
		spot.transform.localPosition = new Vector3(0, 0, -2);
		spot.AddComponent<HotSpot>().ownerPlat = plat;
		Par(spot);
		go.SetActive(true);
		// Init runs only after the plat is active and its hot spot child exists.
		plat.Init();
		AssetHolder.instance.plats.Add(plat);
		return plat;
	}

	// The UI camera (far from the game, on the UI layer): a UITypeTag per UIType, each with two
	// UILayerTags, each holding one button of type T at (1, 1).
	public static UIManager UI<T>() where T : UIButton
	{
		GameObject root = Go("UICamera");
		root.layer = 5;
		root.transform.position = new Vector3(1000, 0, 0);
		root.AddComponent<Camera>().orthographicSize = 40f / 9;
		UIManager manager = root.AddComponent<UIManager>();
		// Every enum value from Title up to NONE_UI gets its own tag, so this relies on NONE_UI
		// being the highest of them.
		for (UIType type = UIType.Title; type <= UIType.NONE_UI; type++)
		{
			GameObject tag = Go(type.ToString(), true, root);
			tag.AddComponent<UITypeTag>().state = type;
			for (int n = 0; n < 2; n++)
			{
				GameObject layer = Go("Layer" + n, true, tag);
				layer.AddComponent<UILayerTag>().layer = n;
				GameObject b = Go("Button", true, layer);
				b.layer = 5;
				b.transform.localPosition = new Vector3(1, 1, 0);
				b.AddComponent<BoxCollider2D>();
				// GetInitInfo is called after the button's position and collider are already set.
				b.AddComponent<T>().GetInitInfo();
			}
		}
		return manager;
	}

	public static void Run(float seconds)
	{
		// Seconds are rounded to whole frames at 60 per second: Run(0.5) gives 30 frames,
		// Run(0.005) rounds to 0, and zero or negative values run none.
		for (int n = Mathf.RoundToInt(seconds * 60); n > 0; n--)
			Host.Frame();
	}

	/// <summary>
	/// Errors only counts lines that begin with "error:" and is a new list each call.
	/// </summary>
	public static List<string> Errors() { return Printed.FindAll(l => l.StartsWith("error:")); }
}
