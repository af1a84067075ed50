/*
 * Drives the song-select title screen: a horizontal swipe or a button steps Music.player.que, and
 * SwitchSong then refreshes the hint text, activates only the matching ThemeManager child and
 * masks the screen with a padlock when that song's trophy is still locked. Start collects the
 * themes and runs SwitchSong once before starting the Song swipe coroutine, so everything keyed on
 * que is set before the first swipe. Update reads que every frame to set the song title, tint the
 * page dots and fade the camera filter toward the colour the last SwitchSong stored. The two lock
 * coroutines animate the shared lockSpriteWhite and lockSpriteAlpha values, which Update turns
 * into the padlock colour.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class SongSwitcher : MonoBehaviour {

	/// <summary>
	/// Set in Start; TitleButton reaches SwitchSong through it.
	/// </summary>
	public static SongSwitcher instance;


	/// <summary>
	/// Horizontal drag distance, in the units of TouchController.lastDelta.x, that a swipe must
	/// exceed to change song.
	/// </summary>
	private float sensitive = 50;

	public TextMesh songText;
	public ParticleSystem songTextPar;
	public AudioClip switchSongSFX;

	public SpriteRenderer[] masks;

	public ThemeManager[] themes;

	public AudioClip[] unlockVoice;

	/// <summary>
	/// Set once a swipe has switched song and cleared only when a new touch begins, so one press
	/// moves at most one song.
	/// </summary>
	private bool changed;
	/// <summary>
	/// Target colour for TitleCam's alpha filter, taken from the active theme in SwitchSong.
	/// </summary>
	private Color alphaColorTo;
	/// <summary>
	/// Overwritten every Update with songList.Length - 2, the number of page dots drawn.
	/// </summary>
	private int songCount = 7;
	private SpriteRenderer dotResource;
	/// <summary>
	/// Indexed from 1 to songCount to match que, so element 0 is not drawn.
	/// </summary>
	public static SpriteRenderer[] dot;

	/// <summary>
	/// TouchController.lastDelta.x at the moment the current touch began; swipe distance is
	/// measured from it.
	/// </summary>
	private float anchor;
	public ParticleSystem unlockPar;
	public SpriteRenderer lockSprite;
	/// <summary>
	/// 0 keeps the padlock at the theme colour and 1 makes it white; written by the lock coroutines
	/// and applied in Update.
	/// </summary>
	private float lockSpriteWhite;
	private float lockSpriteAlpha;
	public AudioClip unlockSfx;
	private Vector3 lockPos;
	public AudioClip lockShakeSfx;

	private void Start() {
		instance = this;
		lockPos = lockSprite.transform.position;
		// The inspector array is replaced by the ThemeManager children in hierarchy order, which
		// must match song order because theme i is chosen when que is i + 1.
		themes = GetComponentsInChildren<ThemeManager>();
		for (int i = 0; i < themes.Length; i++) {
			// Reparents each theme's gameplay child under this object so SwitchSong can toggle it
			// together with its theme.
			themes[i].childToGameController.parent = transform;
		}
		// SwitchSong has to run before Update relies on alphaColorTo and on an active theme.
		SwitchSong();
		StartCoroutine(Song());
	}

	private void Update() {

		songText.text = Music.player.songList[Music.player.que];
		// Blends the current colorA toward white by lockSpriteWhite, so 0.5 gives the halfway
		// colour.
		Vector3 lockSpriteWhiteMixToColor = Vector3.Lerp(new Vector3(ColorChanger.script.colorA.r, ColorChanger.script.colorA.g, ColorChanger.script.colorA.b), Vector3.one, lockSpriteWhite);
		lockSprite.color = new Color(lockSpriteWhiteMixToColor.x, lockSpriteWhiteMixToColor.y, lockSpriteWhiteMixToColor.z, lockSpriteAlpha);
		for (int i = 0; i < themes.Length; i++) {
			themes[i].transform.position = TouchController.script.projectPoint;
		}
		songCount = Music.player.songList.Length - 2;
		// With 9 songs songCount is 7 and ratio is 4.5 / 7 times screenRatioAdjust capped at
		// 1.333; it is both each dot's step and half its width.
		float ratio = 4.5f / songCount * Mathf.Min(AssetHolder.screenRatioAdjust, 1.333f);
		for (int i = 1; i <= songCount; i++) {
			if(Music.player != null) {
				if (Music.player.que == i) {
					Color dotCurrentColor = new Color(1f, 1f, 1f, 0.3f);
					// 1 - 0.9^(deltaTime * 60) moves 10% of the way per frame at 60 fps and keeps
					// the same fade speed at other frame rates; the current dot fades brightest,
					// its neighbours dimmer, the rest faintest.
					dot[i].color = Color.Lerp(dot[i].color, dotCurrentColor, 1f - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				} else if (Mathf.Abs(Music.player.que - i) <= 1) {
					Color dotNearbyColor = new Color(1f, 1f, 1f, 0.1f);
					dot[i].color = Color.Lerp(dot[i].color, dotNearbyColor, 1f - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				} else {
					Color dotFarColor = new Color(1f, 1f, 1f, 0.05f);
					dot[i].color = Color.Lerp(dot[i].color, dotFarColor, 1f - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				}
				Vector3 dotScale = new Vector3(ratio * 2f, 0.9f, 1f);
				dot[i].transform.localScale = dotScale;
				// firstpos is the middle index, so dots sit symmetric about x = 0: with songCount
				// 7, firstpos is 4, dot 4 lands at 0 and dot 1 at ratio * -3 * 9 / 7.
				float firstpos = songCount * 0.5f + 0.5f;
				dot[i].transform.localPosition = new Vector3(ratio * (i - firstpos) * ((songCount + 2f) / songCount), -5, 0.9f);
			}
		}
		TitleCam.instance.alphaFilter.color = Color.Lerp(TitleCam.instance.alphaFilter.color, alphaColorTo, 1f - Mathf.Pow(0.9f, Time.deltaTime * 60f));
		// Themes are indexed by que - 1; the theme's sprite shows only while the screen is
		// touched.
		themes[Music.player.que - 1].ActiveSprite(TouchController.script.isTouching);
	}

	private void CheckUnlockFilter() {
		//通過識別解鎖獎牌來控制是否遮罩
		Color li;
		// A song counts as open only when its trophy flag is 1 and no unlock animation is pending
		// for it; a pending one stays masked until PlayUnlockVFX clears the masks.
		if (TrophyManager.trophies[Music.player.que - 1] == 1
			&& !TrophyManager.trophiesReadyToUnlock.Contains(Music.player.que - 1)) {
			li = Color.clear;
			lockSpriteAlpha = 0;
			// StopCoroutine by name only stops coroutines started with the same string, which is
			// why LockShake is started by name below.
			StopCoroutine("LockShake");
			AssetHolder.isBlurBack = true;
			AssetHolder.isControlScreenSize = true;
		} else {
			// Locked songs are covered by an opaque mask at half the background start colour.
			li = ColorChanger.script.backgroundColorFrom * 0.5f;
			li = new Color(li.r, li.g, li.b, 1);
			// Every switch onto a locked song replays the padlock drop.
			StartCoroutine("LockShake");
			AssetHolder.isBlurBack = false;
			AssetHolder.isControlScreenSize = false;
		}
		foreach (SpriteRenderer s in masks) {
			s.color = li;
		}
	}

	private IEnumerator Song() {
		while (true) {
			// Each pass of the outer loop handles one touch from press to release.
			anchor = 0;
			changed = false;
			while (!TouchController.script.isTouching && TitleCam.instance.isInputable) {
				yield return null;
			}
			anchor = TouchController.script.lastDelta.x;
			while (TouchController.script.isTouching && TitleCam.instance.isInputable) {
				// Positive delta means lastDelta.x fell by more than sensitive since the press;
				// anchor 300 and a current 240 give 60, which selects the next song, while the
				// opposite drag selects the previous one.
				float delta = anchor - TouchController.script.lastDelta.x;
				if (Mathf.Abs(delta) > sensitive && !changed) {
					changed = true;
					if (delta > 0) {
						Music.player.NextSong();
						instance.SwitchSong();
						// Moves the anchor along with the switch, though a further switch still
						// waits for a new press because changed stays set.
						anchor -= sensitive;
					} else {
						Music.player.PreviousSong();
						instance.SwitchSong();
						anchor += sensitive;
					}
				}
				yield return null;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Picks the hint under the title for the current song: the plain start prompt when its trophy
	/// is open, the trophy description while an unlock is pending, and the description with a
	/// progress count while it is locked.
	/// </summary>
	private void ShowTrophyText() {
		int currentInt = Music.player.que - 1;
		TrophyManager.TrophyGift currentSong = (TrophyManager.TrophyGift)currentInt;
		string tapToStart = string.Empty;
		int needToUnlock;
		int songProgress = 0;
		// Trophy entries are indexed by que - 1, and the same index is cast to TrophyGift to
		// choose the case.
		if (TrophyManager.trophies[currentInt] == 0 || TrophyManager.trophiesReadyToUnlock.Contains(currentInt)) {
			if (TrophyManager.trophiesReadyToUnlock.Contains(currentInt)) {
				// Pending unlocks show the description without any counter.
				switch (currentSong) {
					case TrophyManager.TrophyGift.Lights:
						tapToStart = " ";
						break;
					case TrophyManager.TrophyGift.LevelOne:
						// Progress for this trophy is the best score saved under the Score key, or
						// 0 when none is saved.
						if (PlayerPrefs.HasKey("Score")) {
							songProgress = PlayerPrefs.GetInt("Score");
						}
						needToUnlock = 50 - songProgress;
						tapToStart = AssetHolder.GetTextValue("Trophy.LevelOne");
						break;
					case TrophyManager.TrophyGift.WhoYouAre:
						int correct = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalPlayTimes];
						needToUnlock = 100 - correct;
						tapToStart = AssetHolder.GetTextValue("Trophy.WhoYouAre");
						break;
					case TrophyManager.TrophyGift.Apocalypse:
						int destroyRoad = TrophyManager.dataCollector[(int)TrophyManager.DataType.HotSpotsInOneGame];
						needToUnlock = 5 - destroyRoad;
						tapToStart = AssetHolder.GetTextValue("Trophy.Apocalypse");
						break;
					case TrophyManager.TrophyGift.HonestyNTime:
						int saveRoad = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalHotSpots];
						needToUnlock = 50 - saveRoad;
						tapToStart = AssetHolder.GetTextValue("Trophy.HonestyNTime");
						break;
					case TrophyManager.TrophyGift.DoesntMatter:
						tapToStart = AssetHolder.GetTextValue("Trophy.DoesntMatter");
						break;
					case TrophyManager.TrophyGift.StarDrive:
						int star = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalScores];
						needToUnlock = 10000 - star;
						tapToStart = AssetHolder.GetTextValue("Trophy.StarDrive");
						break;
					case TrophyManager.TrophyGift.LGND:
						if (PlayerPrefs.HasKey("Score")) {
							songProgress = PlayerPrefs.GetInt("Score");
						}
						needToUnlock = 200 - songProgress;
						tapToStart = AssetHolder.GetTextValue("Trophy.LGND");
						break;
					default:
						tapToStart = AssetHolder.GetTextValue("Tap To Start");
						break;
				}
			} else {
				// Locked songs append a progress line, so a best score of 30 shows 30 / 50 under
				// the LevelOne text.
				switch (currentSong) {
					case TrophyManager.TrophyGift.Lights:
						tapToStart = "Hello World!";
						break;
					case TrophyManager.TrophyGift.LevelOne:
						if (PlayerPrefs.HasKey("Score")) {
							songProgress = PlayerPrefs.GetInt("Score");
						}
						needToUnlock = 50 - songProgress;
						tapToStart = AssetHolder.GetTextValue("Trophy.LevelOne") + "\n" + songProgress.ToString() + " / 50";
						break;
					case TrophyManager.TrophyGift.WhoYouAre:
						int correct = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalPlayTimes];
						needToUnlock = 100 - correct;
						tapToStart = AssetHolder.GetTextValue("Trophy.WhoYouAre") + "\n" + correct + " / 100";
						break;
					case TrophyManager.TrophyGift.Apocalypse:
						int destroyRoad = TrophyManager.dataCollector[(int)TrophyManager.DataType.HotSpotsInOneGame];
						needToUnlock = 5 - destroyRoad;
						tapToStart = AssetHolder.GetTextValue("Trophy.Apocalypse") + "\n" + destroyRoad.ToString() + " / 5";
						break;
					case TrophyManager.TrophyGift.HonestyNTime:
						int saveRoad = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalHotSpots];
						needToUnlock = 50 - saveRoad;
						tapToStart = AssetHolder.GetTextValue("Trophy.HonestyNTime") + "\n" + saveRoad.ToString() + " / 50";
						break;
					case TrophyManager.TrophyGift.DoesntMatter:
						tapToStart = AssetHolder.GetTextValue("Trophy.DoesntMatter");
						break;
					case TrophyManager.TrophyGift.StarDrive:
						int star = TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalScores];
						needToUnlock = 10000 - star;
						tapToStart = AssetHolder.GetTextValue("Trophy.StarDrive");
						break;
					case TrophyManager.TrophyGift.LGND:
						if (PlayerPrefs.HasKey("Score")) {
							songProgress = PlayerPrefs.GetInt("Score");
						}
						needToUnlock = 200 - songProgress;
						tapToStart = AssetHolder.GetTextValue("Trophy.LGND") + "\n" + songProgress.ToString() + " / 200";
						break;
					default:
						tapToStart = AssetHolder.GetTextValue("Tap To Start");
						break;
				}
			}
		} else {
			tapToStart = AssetHolder.GetTextValue("Tap To Start");
		}
		// The start prompt sits 0.01 lower than trophy text.
		if (tapToStart == AssetHolder.GetTextValue("Tap To Start")) {
			TitleScore.instance.tapToStart.transform.position = new Vector3(0, 2.09f, -9.5f);
		} else {
			TitleScore.instance.tapToStart.transform.position = new Vector3(0, 2.1f, -9.5f);
		}
		TitleScore.instance.tapToStart.text = tapToStart;
		// Arabic text is reshaped with ArabicFixer before display; the comparison above used the
		// unshaped string.
		if (SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ar") {
			TitleScore.instance.tapToStart.text = ArabicSupport.ArabicFixer.Fix(tapToStart, true, true);
		}
	}

	/// <summary>
	/// Call after que changes: refreshes the hint, activates the theme at que - 1 and disables
	/// every other one, then applies the lock mask for the new song.
	/// </summary>
	public void SwitchSong() {
		ShowTrophyText();
		songTextPar.Play();
		Sfx.player.PlaySFX(instance.switchSongSFX);
		for (int i = 0; i < themes.Length; i++) {
			if (i == Music.player.que - 1) {
				themes[i].gameObject.SetActive(true);
				// Initialize loads this theme's clip into the music player and pushes its colours
				// into ColorChanger, so it runs only for the active theme.
				themes[i].Initialize();
				themes[i].childToGameController.gameObject.SetActive(true);
				themes[i].ActiveTrail(true);
				themes[i].ActiveParticles(true);
				alphaColorTo = themes[i].alphaColor;
			} else {
				themes[i].ActiveTrail(false);
				themes[i].ActiveParticles(false);
				themes[i].childToGameController.gameObject.SetActive(false);
				themes[i].gameObject.SetActive(false);
			}
		}
		// Runs last so the mask colour uses the backgroundColorFrom that Initialize just gave
		// ColorChanger.
		CheckUnlockFilter();
	}

	/// <summary>
	/// Plays the padlock opening for the current song over 1.5 seconds, then clears the masks and
	/// restores the start prompt; trophy data is not touched here.
	/// </summary>
	public IEnumerator PlayUnlockVFX() {
		float param = 0;
		float duration = 1.5f;
		float v = 1 / duration;
		Sfx.player.PlaySFX(unlockSfx);
		Vector3 startPos = new Vector3(0, 3.55f, -9.42f);
		Vector3 endPos = new Vector3(0, 3.8f, -9.42f);
		Vector3 startScale = new Vector3(0.3055f, 0.3087f, 0.6789f);
		Vector3 endScale = new Vector3(0.3055f, 0.3087f, 0.6789f) * 1.1f;
		while (param < 1) {
			// Dividing by timeScale cancels the scaling in deltaTime, so the 1.5 seconds hold
			// under slow motion.
			param += Time.deltaTime * v / Time.timeScale;
			float tweenValue = DOVirtual.EasedValue(0, 1, param, Ease.InOutCubic);
			lockSpriteWhite = Mathf.Lerp(0, 1, tweenValue);
			lockSpriteAlpha = Mathf.Lerp(0.4f, 1, tweenValue);
			// The random jitter scales with 1 - tweenValue, so the padlock shakes hardest at the
			// start and settles at endPos.
			lockSprite.transform.position = Vector3.Lerp(startPos, endPos, tweenValue) + Random.insideUnitSphere * (1f - tweenValue) * 0.15f;
			lockSprite.transform.localScale = Vector3.Lerp(startScale, endScale, tweenValue);
			yield return null;
		}
		TitleScore.instance.tapToStart.text = " ";
		unlockPar.Play();
		lockSpriteAlpha = 0;
		foreach (SpriteRenderer sr in masks) {
			sr.color = Color.clear;
		}
		TitleScore.instance.tapToStart.transform.position = new Vector3(0, 2.09f, -9.5f);
		TitleScore.instance.tapToStart.text = AssetHolder.GetTextValue("Tap To Start");
		CameraShake.script.Shake(0.3f, 1f);
		AssetHolder.instance.distortionWave.PlayAtPos(new Vector3(0, endPos.y, -9f));
		// The voice clip array is indexed by que, not que - 1.
		Sfx.player.PlaySFX(unlockVoice[Music.player.que]);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>成就未解鎖的時候，鎖頭震動一次。</summary>
	public IEnumerator LockShake() {
		Vector3 endPos = new Vector3(0, 3.55f, -9.42f);
		Vector3 endScale = new Vector3(0.3055f, 0.3087f, 0.6789f);
		Vector3 startPos = endPos + Vector3.up * 0.3f;
		Vector3 startScale = endScale * 1.75f;
		float param = 0f;
		float duration = 0.3f;
		float v = 1f / duration;
		Sfx.player.PlaySFX(lockShakeSfx, 0.8f);
		while (param < 1) {
			// Advances in unscaled seconds, reaching 1 after 0.3 seconds.
			param += Time.deltaTime / Time.timeScale * v;
			float tweenValue = DOVirtual.EasedValue(0, 1, param, Ease.OutExpo);
			// The padlock starts white and transparent and fades to its 0.6 resting alpha while it
			// drops 0.3 units and shrinks from 1.75 times its size.
			lockSpriteWhite = Mathf.Lerp(1, 0, tweenValue);
			lockSpriteAlpha = Mathf.Lerp(0, 0.6f, tweenValue);
			lockSprite.transform.position = Vector3.Lerp(startPos, endPos, tweenValue);
			lockSprite.transform.localScale = Vector3.Lerp(startScale, endScale, tweenValue);
			TitleScore.instance.tapToStart.transform.localScale = Vector3.Lerp(Vector3.one * 1.5f, Vector3.one, tweenValue);
			yield return null;
		}
		// Sets the rest values directly after the loop, so the padlock and prompt end exactly at
		// rest whatever the last frame's step was.
		lockSprite.transform.localScale = endScale;
		lockSprite.transform.position = endPos;
		TitleScore.instance.tapToStart.transform.localScale = Vector3.one;
	}
}
