// A stand-in of the prefabs that Unity would load for the game's Resources.Load calls: each holds
// only the objects, components and field values that the scripts look up or read. Art is blank.
using System;
using UnityEngine;
using UnityEngine.Audio;
using static Build;

static class Prefabs {
	// Song names; songList.Length - 2 is the number of songs (AssetHolder, SongSwitcher), so index 0
	// and the last one are unused.
	public static readonly string[] Songs = { "", "Lights", "Level One", "Who You Are", "Apocalypse", "Honesty & Time", "Doesn't Matter", "StarDrive", "LΞGΞND", "" };
	public const int UI = 5; // Unity's UI layer

	public static void Register() {
		Prefab("Prefabs/SfxPlayer", go => Add<Sfx>(go, s => {
			s.voiceMixGroup = new AudioMixerGroup { name = "Voice" };
			s.sfxMixGroup = new AudioMixerGroup { name = "Sfx" };
			s.onUnMuteSFX = Clips("UnMuteSfx", 2);
			s.onUnMuteVoice = Clips("UnMuteVoice", 2);
		}));
		Prefab("Prefabs/MusicPlayer", go => {
			Add<AudioSource>(go);
			Add<AudioLowPassFilter>(go);
			AudioMixer mixer = new AudioMixer { name = "Mixer" };
			Add<Music>(go, m => {
				m.songList = Songs;
				m.audioMixer = mixer;
				m.mute = new AudioMixerSnapshot { name = "Mute", audioMixer = mixer };
				m.unMute = new AudioMixerSnapshot { name = "UnMute", audioMixer = mixer };
			});
		});
		Prefab("Prefabs/ColorChanger", go => Add<ColorChanger>(go));
		Prefab("Prefabs/AudioEffect", go => { Add<SpriteRenderer>(go); Add<AudioEffectBehavior>(go); });
		Prefab("Prefabs/Player", Player);
		Prefab("Prefabs/Plat", Plat);
		Prefab("Prefabs/UI/UICamera", UICamera);
		Prefab("Prefabs/TitleScene/UI/Dot", go => {
			go.layer = UI;
			Add<SpriteRenderer>(go, r => r.sprite = Pic("dot"));
			Add<BoxCollider2D>(go);
			Add<SongSlideButton>(go);
		});
		foreach (string par in new[] { "JumpParticle", "BrokenParticle", "GlowWave", "HighLightPar" })
			Prefab("Prefabs/" + par, go => Add<ParticleSystem>(go));
		Prefab("Prefabs/DistortionWave", go => { Add<MeshRenderer>(go); Add<DistortionWave>(go); });
		Prefab("Prefabs/TweenEffect", go => { Add<SpriteRenderer>(go); Add<TweenOut>(go); });
		Prefab("Prefabs/Crown", go => Add<MeshRenderer>(go));
	}

	static void Prefab(string path, Action<GameObject> build) {
		Host.RegisterPrefab(path, () => {
			GameObject go = Go(path.Substring(path.LastIndexOf('/') + 1));
			build(go);
			return go;
		});
	}

	// The player is 0.5 units tall: PlayerBehavior puts it 0.5 above a plat's centre on landing.
	static void Player(GameObject p) {
		Add<Rigidbody2D>(p);
		Add<BoxCollider2D>(p, c => c.size = new Vector2(0.5f, 0.5f));
		Par("Loop", p); // the first particle system under the player: its charge and loop
		Add<PlayerBehavior>(p, b => {
			b.performerSource = new[] { Performer("PerformerA", p), Performer("PerformerB", p) };
			b.ringMaterial = Mat("Ring");
			b.stomp = Clip("Stomp");
			b.blast = Clip("Blast");
			b.hitWall = Clip("HitWall");
			b.hotSpotSFX = Clip("HotSpot");
			b.hotSpotAudio = Clips("HotSpotVoice", 2);
			b.scoreVoice = Clips("ScoreVoice", 3);
			b.outStanding = Clips("OutStanding", 3);
			b.climaxPar = Par("ClimaxPar", p);
			b.climaxEnd = Par("ClimaxEnd", p);
			b.ringPar = Par("RingPar", p);
			b.hotSpotPar = Par("HotSpotPar", p);
			b.highScorePar = Par("HighScorePar", p);
			b.crushPar = Par("CrushPar", p);
		});
		GameObject tutorial = Go("Tutorial", p, 0, 0, -1);
		Add<SpriteRenderer>(tutorial);
		Add<TutorialText>(tutorial);
	}

	static PlayerPerformer Performer(string name, GameObject player) {
		GameObject go = Go(name, player);
		Add<SpriteRenderer>(go);
		return Add<PlayerPerformer>(go, v => {
			v.jumpVoice = Clips(name + "Jump", 2);
			v.stompVoice = Clips(name + "Stomp", 2);
			v.hitVoice = Clips(name + "Hit", 2);
			v.chargeVoice = Clips(name + "Charge", 2);
			v.landingVoice = Clips(name + "Landing", 2);
			v.gameOverVoice = Clips(name + "GameOver", 2);
			v.gameStartVoice = Clips(name + "GameStart", 2);
			v.highScoreVoice = Clips(name + "HighScore", 2);
			v.newRecord = Clips(name + "NewRecord", 2);
			v.comboHighVoice = Clip(name + "ComboHigh");
			v.climaxHintVoice = Clip(name + "ClimaxHint");
			v.gameTitleVoice = Clip(name + "Title", 0.9f);
			v.focusPar = Par("FocusPar", go);
		});
	}

	// A unit box, kinematic; GameController and Plat scale it. Its hot spot knows its plat.
	static void Plat(GameObject p) {
		p.tag = "Plat";
		Add<Rigidbody2D>(p, r => r.isKinematic = true);
		Add<BoxCollider2D>(p);
		Add<RigidbodySineBehavior>(p);
		Add<MeshRenderer>(p);
		Plat plat = Add<Plat>(p, x => {
			x.recycleSFX = Clip("Recycle");
			x.dyingPar = Par("DyingPar", p);
			x.crushPar = Par("CrushPar", p);
		});
		GameObject spot = Go("HotSpot", p, 0, 0, -2);
		plat.hotSpotScript = Add<HotSpot>(spot, h => h.ownerPlat = plat);
		Add<Flash>(Spr("Flash", spot).gameObject);
		Par("HotSpotPar", spot);
	}

	// The UI: its camera far from the game's colliders; one UITypeTag per UIType, its UILayerTags in
	// layer order, and under each layer its buttons on the UI layer.
	static void UICamera(GameObject root) {
		root.layer = UI;
		root.transform.position = new Vector3(1000, 0, 0);
		Add<Camera>(root, c => c.orthographicSize = 40f / 9); // 2.5 units each side of a 9:16 screen
		Add<UIManager>(root, m => {
			m.fadeToFull = Par("FadeToFull", root);
			m.fadeToAlpha = Par("FadeToAlpha", root);
		});
		GameObject[] title = Type(root, UIType.Title, 5), play = Type(root, UIType.Play, 2);
		GameObject[] credits = Type(root, UIType.Credits, 1), badge = Type(root, UIType.BadgeGet, 1);
		Type(root, UIType.NONE_UI, 1);

		Button<TitleOption>(title[0], "TitleOption", 2, 3, "option");
		Button<AdsButton>(title[0], "AdsButton", -2, 3, "ads", b => {
			b.proSprite = Pic("pro");
			b.CDtext = Text("CDtext", b.gameObject, 0, 0, -0.1f);
		});
		Button<HighScoreButton>(title[0], "HighScoreButton", -1.8f, -3.4f, "leaderboard");
		Button<TrophyButton>(title[0], "TrophyButton", 1.8f, -3.4f, "achievements");

		Button<TitleUIBackButton>(title[1], "TitleUIBackButton", -2, 3);
		Button<MusicButton>(title[1], "MusicButton", -1.5f, 1.5f, "notMuted", Mute);
		Button<SfxButton>(title[1], "SfxButton", 0, 1.5f, "notMuted", Mute);
		Button<VoiceButton>(title[1], "VoiceButton", 1.5f, 1.5f, "notMuted", Mute);
		Button<DeleteDataButton>(title[1], "DeleteDataButton", -1.5f, 0);
		Button<CreditsButton>(title[1], "CreditsButton", 0, 0);
		Button<RateButton>(title[1], "RateButton", 1.5f, 0);
		Button<CheatButton>(title[1], "CheatButton", 0, -1.5f);

		Button<DeleteDataCheckButton>(title[2], "DeleteDataCheckButton", -1, 0);
		Button<DeleteDataNotCheckButton>(title[2], "DeleteDataNotCheckButton", 1, 0);
		Button<TitleUIBackButton>(title[3], "TitleUIBackButton", -2, 3);
		Button<EpicBackButton>(title[4], "EpicBackButton", -2, 3, null, b => {
			b.miu = Spr("Miu", b.gameObject, 0, 5.5f, 20).transform;
			b.distortion = Add<MeshRenderer>(Go("Distortion", b.gameObject, 0, 0, 20)).transform;
			b.stompPar = Par("StompPar", b.gameObject);
			b.awesome = Clip("Awesome");
			b.boom = Clip("Boom");
		});

		Button<GamePlayPauseButton>(play[0], "GamePlayPauseButton", 2, 3);
		// The filter covers the screen behind the back button (the lowest z is hit first).
		Button<GamePlayPauseFilter>(play[1], "GamePlayPauseFilter", 0, 0, "filter", b => {
			b.transform.localPosition = new Vector3(0, 0, 1);
			b.transform.localScale = new Vector3(12, 12, 1);
			b.playButton = Spr("PlayButton", b.gameObject, 0, 0, -0.1f, 0.1f, 0.1f, "play");
		});
		Button<GamePlayBackButton>(play[1], "GamePlayBackButton", -2, 3);
		Button<CreditsBackButton>(credits[0], "CreditsBackButton", -2, 3, null, b => b.pressSFX = Clip("Back"));
		Button<TitleGrading>(badge[0], "TitleGrading", 0, 0, "badge", b => b.transform.localScale = new Vector3(3, 3, 1));
	}

	static void Mute(UIButton b) {
		Sprite[] s = { Pic("muted"), Pic("notMuted") };
		if (b is MusicButton m) { m.muted = s[0]; m.notMuted = s[1]; }
		if (b is SfxButton f) { f.muted = s[0]; f.notMuted = s[1]; }
		if (b is VoiceButton v) { v.muted = s[0]; v.notMuted = s[1]; }
	}

	// The type's layer tags, in layer order. The tags sit 0.75 up so that the song dots, which the
	// scripts put 5 below them, show at the bottom edge.
	static GameObject[] Type(GameObject root, UIType type, int count) {
		GameObject tag = Go(type.ToString(), root, 0, 0.75f);
		Add<UITypeTag>(tag, t => t.state = type);
		GameObject[] layers = new GameObject[count];
		for (int i = 0; i < count; i++) {
			int n = i;
			layers[i] = Go("Layer" + i, tag);
			Add<UILayerTag>(layers[i], l => l.layer = n);
		}
		return layers;
	}

	// A button with its collider, its sprite if it has one, and its initial place and scale. One at
	// x 0 keeps the centre; the others keep their gap to the screen's edge (UIButton.Init).
	static T Button<T>(GameObject layer, string name, float x, float y, string sprite = null, Action<T> set = null) where T : UIButton {
		GameObject go = Go(name, layer, x, y, 0, 0.8f, 0.8f);
		Add<BoxCollider2D>(go);
		if (sprite != null) Add<SpriteRenderer>(go, r => r.sprite = Pic(sprite));
		T b = Add<T>(go, set);
		b.isIgnoreScreen = x == 0;
		b.initPosition = go.transform.localPosition;
		b.initScale = go.transform.localScale;
		return b;
	}
}
