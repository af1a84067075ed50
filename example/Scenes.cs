// A stand-in of the game's scenes (build index and name) as Unity would load them: each holds only
// the objects, components and field values that the scripts look up or read. Art is blank.
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using static Build;

static class Scenes {
	/// <summary>
	/// Register gives the host a build function for each scene index and name: 0 is Loading, 1 to 8
	/// are one game scene per song, 9 is Logo, 10 Title and 11 Credits.
	/// </summary>
	public static void Register() {
		Host.RegisterScene(0, "Loading", Loading);
		for (int i = 1; i <= 8; i++) {
			// The copy keeps each lambda's own song; capturing the for-loop variable itself, every
			// lambda would read its last value, 9.
			int song = i;
			// Game1 to Game8 line up with Prefabs.Songs indexes 1 to 8, so the one number picks
			// both the scene name and the theme's music.
			Host.RegisterScene(i, "Game" + i, () => Game(song));
		}
		Host.RegisterScene(9, "Logo", Logo);
		Host.RegisterScene(10, "Title", Title);
		Host.RegisterScene(11, "Credits", Credits);
	}

	// The main camera: orthographic, at z -10, looking at the play field.
	static GameObject MainCamera(float x, float y, float size) {
		// With no parent, x, y and -10 are world coordinates; the MainCamera tag is what
		// Camera.main looks for.
		GameObject go = Go("Main Camera", null, x, y, -10, tag: "MainCamera");
		Add<Camera>(go, c => c.orthographicSize = size);
		return go;
	}

	/// <summary>
	/// The scene the host starts first: a size-5 camera, the AssetHolder and the loading text 2
	/// below centre.
	/// </summary>
	static void Loading() {
		MainCamera(0, 0, 5);
		GameObject holder = Go("AssetHolder");
		Add<AssetHolder>(holder, a => {
			// Add returns the new component, so each blur camera is made and stored in one step,
			// and its own object then takes a BlurOptimized.
			a.blurCamLeft = Add<Camera>(Go("BlurCamLeft", holder));
			a.blurLeft = Add<BlurOptimized>(a.blurCamLeft.gameObject);
			a.blurCamRight = Add<Camera>(Go("BlurCamRight", holder));
			a.blurRight = Add<BlurOptimized>(a.blurCamRight.gameObject);
		});
		GameObject loading = Go("Loading", null, 0, -2);
		Add<TextMesh>(loading);
		Add<Loading>(loading, l => {
			l.fade = Par("Fade", loading);
			// The 20-by-20 mask is one unit nearer the camera than the text and wider than the
			// 10-unit-tall view of a size-5 camera.
			l.mask = Spr("Mask", loading, 0, 0, -1, 20, 20);
		});
	}

	static void Logo() {
		GameObject cam = MainCamera(0, 0, 7);
		Add<Blur>(cam);
		Add<Logo>(cam, l => {
			l.fadeIn = Par("FadeIn", cam);
			l.fadeOut = Par("FadeOut", cam);
			l.developer = Add<AudioSource>(Go("Developer", cam), a => a.clip = Clip("Developer", 0.9f));
			// Matches the size 7 that MainCamera gave this camera; the end size 5 is that of the
			// Loading scene's camera.
			l.startOrthographic = 7;
			l.endOrthographic = 5;
			// Local z 10 under a camera at z -10 puts the lomo sprite at world z 0.
			l.lomo = Spr("Lomo", cam, 0, 0, 10);
		});
	}

	// One song's look and music: the Title holds all eight, a game scene its own.
	static ThemeManager Theme(int song, GameObject parent) {
		GameObject go = Go("Theme" + song, parent);
		Add<PostEffectManager>(go, p => { p.threshold = 0.5f; p.intensity = 0.5f; p.blurSize = 1; });
		Spr("TouchGlow", go);
		return Add<ThemeManager>(go, t => {
			// A silent 60-second clip named after the song: 60 × 44100 = 2,646,000 samples.
			t.music = Clip(Prefabs.Songs[song], 60);
			t.visualizerMaterial = Mat("Visualizer");
			t.glowA = Mat("GlowA");
			t.glowB = Mat("GlowB");
			t.glowDownAlpha = t.glowUpAlpha = 0.5f;
			t.stompPar = Par("StompPar", go);
			t.childToGameController = Spr("Background", go, 0, 0, 5).transform;
			// Steps of 45 per song: song 1 gets 45, song 8 gets 360.
			t.colorAngle = song * 45;
			t.v = 15;
			t.alphaColor = new Color(0, 0, 0, 0.3f);
		});
	}

	static void Hint(float y, float z) {
		GameObject hint = Go("TrophyHint", null, 0, y, z, 4, 1);
		Add<SpriteRenderer>(hint);
		Add<TrophyHint>(hint, h => {
			// The two lines sit 0.2 above and below the hint's centre and 0.1 nearer the camera
			// than its sprite.
			h.textMeshLineOne = Text("HintLineOne", hint, 0, 0.2f, -0.1f);
			h.textMeshLineTwo = Text("HintLineTwo", hint, 0, -0.2f, -0.1f);
			h.sfx = Clip("Hint");
		});
	}

	// The play field runs from y 0 to 16 under the scrolling root; the view shows y 0.25 to 8.25.
	static void Game(int song) {
		GameObject cam = MainCamera(0, 4.25f, 4);
		Add<Bloom>(cam);
		Add<Blur>(cam);
		Add<InvertController>(cam, c => c.InvertMaterial = Mat("Invert"));
		Add<CameraShake>(cam);
		// Only the name and the Scroll tag mark this root; nothing in this file keeps a reference
		// to it.
		Go("Scroll", tag: "Scroll");
		// A 10-by-1 strip at y 0.45, just inside the view's lower edge and wider than the 5.5
		// units between the walls.
		GameObject crusher = Go("Crusher", null, 0, 0.45f, 0, 10, 1);
		Add<MeshRenderer>(crusher);
		Add<AudioSource>(crusher, a => a.clip = Clip("Crusher", 0.9f));
		GameObject controller = Go("GameController");
		Add<GameController>(controller, g => {
			// The Crusher goes onto the crusher object while GameController is set up, so the
			// field and that object's component are one instance.
			g.crusher = Add<Crusher>(crusher);
			// Local z 5 under the camera at -10 puts the speed lines at world z -5.
			g.speedLine = Par("SpeedLine", cam, 0, 0, 5);
		});
		GameObject level = Go("LevelDesign");
		Add<LevelDesign>(level, l => {
			l.comboBar = Spr("ComboBar", level);
			l.comboBarLerp = Spr("ComboBarLerp", level);
			l.combo = Clip("Combo");
		});
		// A second InvertController, under LevelDesign with its own material; the camera holds the
		// first.
		Add<InvertController>(Go("Invert", level), c => c.InvertMaterial = Mat("Invert"));
		Add<PlayerController>(Go("PlayerController"));
		// A null parent leaves the theme at the scene root; the Title puts all eight under its
		// switcher.
		Theme(song, null);
		GameObject score = Go("Score", null, 0, 7);
		Add<TextMesh>(score);
		Add<TextController>(score, t => t.material = Mat("ScoreText"));
		Hint(6, -5);
		foreach (float x in new[] { -2.75f, 2.75f }) {
			// Walls at x ±2.75, each 40 tall around y 8, so from -12 to 28, well past the 16-unit
			// field.
			GameObject wall = Go(x < 0 ? "WallLeft" : "WallRight", null, x, 8, 0, 1, 40, "Wall");
			Add<BoxCollider2D>(wall);
		}
		// At 6 by 16 the stars span the whole field height; they are the only layer here with
		// isWraped set.
		Add<ScrollParallex>(Spr("Stars", null, 0, 8, 20, 6, 16).gameObject, p => { p.parallex = 0.3f; p.isWraped = true; });
		Add<FakeParallax>(Spr("Skyline", null, 0, 2, 15, 6, 4).gameObject);
		Add<ChildToScroll>(Spr("Floor", null, 0, 0, 10, 6, 1).gameObject);
	}

	// The title seen from (0, 4.25): song name, lock and tap-to-start in the middle, scores above.
	static void Title() {
		GameObject cam = MainCamera(0, 4.25f, 4);
		Add<Bloom>(cam);
		Add<Blur>(cam);
		Add<CameraShake>(cam);
		Add<TitleShade>(Spr("Shade", cam, 0, 0, 1, 20, 20).gameObject);
		Add<TitleCam>(cam, t => {
			// 3.2 above a camera centred at 4.25 puts the title at world y 7.45.
			t.text = Text("Title", cam, 0, 3.2f, 0.5f, "STOMP");
			t.alphaFilter = Spr("AlphaFilter", cam, 0, 0, 0.9f, 20, 20);
			t.highScoreAlphaFadeOutPar = Par("HighScoreFadePar", cam);
			t.fadeToFull = Par("FadeToFull", cam);
			t.fragile = Par("Fragile", cam);
			t.textPar = Par("TextPar", cam);
			t.gameStartSfx = Clip("GameStart");
			t.gameOverSfx = Clip("GameOver");
			t.creditsSfx = Clip("Credits");
		});
		GameObject score = Go("TitleScore");
		Add<TitleScore>(score, s => {
			// The score texts sit at z -9.5, half a unit in front of the camera at -10.
			s.topScoreText = Text("TopScore", score, 0, 6.6f, -9.5f);
			s.lastScoreText = Text("LastScore", score, 0, 6.1f, -9.5f);
			s.tapToStart = Text("TapToStart", score, 0, 2.09f, -9.5f);
			// The 2-by-0.02 line at 6.35 falls halfway between the top score at 6.6 and the last
			// score at 6.1.
			s.line = Spr("Line", score, 0, 6.35f, -9.5f, 2, 0.02f).transform;
			s.crown = Spr("Crown", score, 0, 7, -9.5f).transform;
			s.highScorePar = Par("HighScorePar", score);
			s.explodePar = Par("ExplodePar", score);
		});
		GameObject switcher = Go("SongSwitcher");
		Add<SongSwitcher>(switcher, s => {
			s.songText = Text("SongName", switcher, 0, 5.2f, -9.5f);
			s.songTextPar = Par("SongNamePar", switcher);
			s.switchSongSFX = Clip("SwitchSong");
			// Masks near the view's top and bottom edges, at z -9.4, just behind the texts at
			// -9.5.
			s.masks = new[] { Spr("MaskUp", switcher, 0, 8, -9.4f, 5, 0.5f), Spr("MaskDown", switcher, 0, 0.5f, -9.4f, 5, 0.5f) };
			s.lockSprite = Spr("Lock", switcher, 0, 3.55f, -9.42f, 0.3055f, 0.3087f, "lock");
			s.unlockPar = Par("UnlockPar", switcher);
			s.unlockSfx = Clip("Unlock");
			s.lockShakeSfx = Clip("LockShake");
			// Songs has 10 entries, so this makes 9 clips, slots 0 to 8.
			s.unlockVoice = Clips("UnlockVoice", Prefabs.Songs.Length - 1); // indexed by song 1 to 8
		});
		// Eight themes in song order, each with its own ThemeManager and music.
		for (int i = 1; i <= 8; i++) Theme(i, switcher);
		GameObject touch = Go("TouchController");
		Add<TouchController>(touch, t => { t.tapInPar = Par("TapIn", touch); t.tapOutPar = Par("TapOut", touch); });
		TitleBtn("PreviousSong", TitleButtonType.PreviousSong, -1.7f, 5.2f, "previous");
		TitleBtn("NextSong", TitleButtonType.NextSong, 1.7f, 5.2f, "next");
		// TitleBtn gives the Loop button its isLoop sprite; isNotLoop is set here on the button it
		// returns.
		TitleBtn("Loop", TitleButtonType.Loop, 0, 1, "isLoop").isNotLoop = Pic("isNotLoop");
		Hint(6, -9);
		Add<TitleScroll>(Spr("Hills", null, 0, 2, 5, 8, 3).gameObject, t => t.parallax = 0.3f);
		Add<TitleScroll>(Spr("Stars", null, 0, 6, 10, 8, 6).gameObject, t => t.parallax = 0.1f);
		Add<XScaleModifayer>(Spr("Floor", null, 0, 0.4f, 0, 4, 0.2f).gameObject, x => x.XMaxSize = 100);
	}

	static TitleButton TitleBtn(string name, TitleButtonType type, float x, float y, string sprite) {
		// Title buttons share the score texts' z of -9.5 and are scaled to 0.6.
		GameObject go = Go(name, null, x, y, -9.5f, 0.6f, 0.6f);
		Add<SpriteRenderer>(go, r => r.sprite = Pic(sprite));
		Add<BoxCollider2D>(go);
		return Add<TitleButton>(go, t => {
			t.buttonType = type;
			t.buttonSFX = Clip("Button");
			// Only the Loop button gets isLoop: a new Sprite with the same name as the one shown,
			// since each Pic call makes its own.
			if (type == TitleButtonType.Loop) t.isLoop = Pic(sprite);
		});
	}

	// Two pages six units apart; the camera slides between them. Each text has a collider.
	static void Credits() {
		GameObject cam = MainCamera(0, 4.25f, 4);
		// A second camera at the main camera's own place, set aside for the credit icons.
		Camera icons = Add<Camera>(Go("IconCam", cam));
		Add<CreditsPageController>(cam, c => { c.creditIconCam = icons; c.fadeToFull = Par("FadeToFull", cam); });
		Page("CreditsTitle", 0, 6.5f, "Credits", ColorType.COLORA);
		// The text starts empty; the TextLocalizer carries the key for it.
		Add<TextLocalizer>(Page("Thanks", 0, 4.25f, "").gameObject, t => t.key = "Credits.Thanks");
		Page("Made", 6, 5.5f, "Music, code and art\nby the developers");
		Page("Link", 6, 3.5f, "Visit our page").goToUrl = "https://example.com/";
		// The hints at x 2 and 4 stand between the pages at 0 and 6, with boarderShift of opposite
		// sign on each.
		Add<SlideHint>(Spr("SlideHintRight", null, 2, 4, 6, 0.3f, 0.3f).gameObject, h => h.boarderShift = -0.25f);
		Add<SlideHint>(Spr("SlideHintLeft", null, 4, 4, 6, 0.3f, 0.3f).gameObject, h => h.boarderShift = 0.25f);
	}

	static CreditsText Page(string name, float x, float y, string text, ColorType color = ColorType.NONE) {
		TextMesh t = Text(name, null, x, y, 0, text);
		// Every credits text gets the same 4-by-0.8 collider whatever its length; only the title
		// passes a colour, the rest keep NONE.
		Add<BoxCollider2D>(t.gameObject, c => c.size = new Vector2(4, 0.8f));
		return Add<CreditsText>(t.gameObject, c => c.isChangeColor = color);
	}
}
