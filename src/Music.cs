/*
 * Persistent music player: one instance survives scene loads, picks a starting song and keeps the
 * clip playing from a per-song start time. Each frame it reads the spectrum to bend pitch, set
 * theme smoothing, switch colours on bass hits and pulse the camera zoom. que indexes progress
 * using entries 1 to Length-1, and RandomSong skips songs whose trophy entry is 0.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;

public class Music : MonoBehaviour {
	public int que = 1;
	public bool isLoop = true;
	public static Music player;
	public string[] songList;
	public float[] progress = new float[9];
	public AudioLowPassFilter filter;
	public float filterValue;
	public AudioSource audioSoruce;

	public float beatFilter = 100f;
	public float[] spectrum = new float[64];
	public float[] lastSpectrum = new float[64];
	public float[] lastSpectrumDelta = new float[64];
	public float smooth = 0f;
	public float strengh = 0f;
	public float beat = 0f;
	public bool isMute = false;
	public AudioMixer audioMixer;
	public AudioMixerSnapshot mute;
	public AudioMixerSnapshot unMute;
	int scene;
	Camera mainCam;
	int colorSwitch;
	Color colorNow;
	Color colorTo;
	float musicProgress;

	void Awake () {
		lastSpectrum = new float[64];
		lastSpectrumDelta = new float[64];
		spectrum = new float[64];
		player = this;
		audioSoruce = GetComponent<AudioSource> ();
		// Random.Range on ints excludes the maximum, so with 9 entries the first song is 1 to 7.
		que = Random.Range (1, progress.Length - 1);
		filter = GetComponent<AudioLowPassFilter> ();
		filterValue = filter.cutoffFrequency;
		DontDestroyOnLoad (gameObject);
	}

	public void Init () {
		ColorChanger.script.SetColorC (colorSwitch);
		StartCoroutine (EnsureMusicIsPlay ());
	}

	void Update () {
		if (PlayerBehavior.instance != null) {
			// The cutoff eases toward filterValue only while a player exists, with the rate
			// compensated for timeScale.
			filter.cutoffFrequency = Mathf.Lerp (filter.cutoffFrequency, filterValue, 1f - Mathf.Pow (0.95f, Time.deltaTime * 60f / Time.timeScale));
		}
		SpectrumStuff ();
	}

	IEnumerator EnsureMusicIsPlay () {
		for (;;) { 
			// Whenever the source stops with a clip assigned, it is restarted and seeked to the
			// song's start time in progress.
			while (!audioSoruce.isPlaying && audioSoruce.clip != null) {
				audioSoruce.Play ();
				audioSoruce.time = progress [que];
				yield return null;
			}
			yield return null;
		}
	}

	public bool IsPlaying () {
		return audioSoruce.isPlaying;
	}

	public void NextSong () {
		if (que < progress.Length - 1) {
			que++;
		} else {
			que = 1;
		}
	}

	public void RandomSong () {
		int temp = player.que;
		int times = Random.Range (0, progress.Length);
		// Advances times + 1 steps (1 to Length), each landing on a song with a nonzero trophy
		// entry; the checks below force a song different from the starting one.
		for (int i = 0; i <= times; i++) {
			NextSong ();
			while (TrophyManager.trophies [player.que-1] == 0) {
				player.NextSong ();
			}
		}
		if (temp == player.que) {
			NextSong ();
		}
		while (TrophyManager.trophies [player.que-1] == 0) {
			player.NextSong ();
		}
	}

	public void PreviousSong () {
		if (que > 1) {
			que--;
		} else {
			que = progress.Length-1;
		}
	}

	public void SetSong (int songID) {
		que = songID;
	}

	void SpectrumStuff () {
		if (GameController.script != null) {
			if (PlayerController.Playable) {
				// Pitch drifts to 1 in play, to 0.1 when not playable, and to 0.5 when no
				// GameController exists.
				audioSoruce.pitch = Mathf.Lerp (audioSoruce.pitch, 1f, 1f - Mathf.Pow (0.9f, Time.deltaTime * 60f));
			} else {
				audioSoruce.pitch = Mathf.Lerp (audioSoruce.pitch, 0.1f, 1f - Mathf.Pow (0.9f, Time.deltaTime * 60f / Time.timeScale));
			}
		} else {
			audioSoruce.pitch = Mathf.Lerp (audioSoruce.pitch, 0.5f, 1f - Mathf.Pow (0.9f, Time.deltaTime * 60f));
		}
		AudioListener.GetSpectrumData (spectrum, 0, FFTWindow.Rectangular);
		if (ThemeManager.script != null) {
			if (PlayerBehavior.instance.slowMotion) {
				smooth = 0.02f * spectrum [5] * 2f * 2f * Time.deltaTime * 120f * ThemeManager.script.smoothRatio;
				ThemeManager.script.bloom.enabled = false;
			} else {
				ThemeManager.script.bloom.enabled = true;
				smooth = spectrum [5] * 2f * 2f * Time.deltaTime * 120f * ThemeManager.script.smoothRatio;
			}
		}
		// A rise of 0.2 or more in the lowest bin since last frame steps the colour through three
		// values.
		if (spectrum [0] - beat >= 0.2) {
			colorSwitch = (colorSwitch + 1) % 3;
			ColorChanger.script.SetColorC (colorSwitch);
		}
		strengh = 0;
		for (int i = 0; i < 48; i++) {
			strengh += spectrum[i];
			float delta = (spectrum [i] - lastSpectrum [i]) / (lastSpectrum [i]);
			lastSpectrumDelta [i] = delta;
		}
		spectrum.CopyTo (lastSpectrum, 0);
		beat = spectrum[0];
		mainCam = Camera.main;
		if (mainCam.orthographic) {
			float fov = 4f;
			// Zoom tightens with loudness but never below 4/1.1 (about 3.64): strengh 5 gives 4 -
			// 0.004 times 100 = 3.6, so 3.64 is used; tighter targets snap in, otherwise it eases
			// back.
			float targetFov = Mathf.Max (fov - fov * 0.001f * Mathf.Pow (strengh * 2, 2), fov / 1.1f);
			if (targetFov < mainCam.orthographicSize) {
				mainCam.orthographicSize = targetFov;
			} else {
				mainCam.orthographicSize = Mathf.Lerp (mainCam.orthographicSize, fov, 1f-Mathf.Pow(0.95f, Time.deltaTime * 60f));
			}
			mainCam.orthographicSize = Mathf.Lerp (mainCam.orthographicSize, targetFov, 1f - Mathf.Pow (0.95f, Time.deltaTime * 60f));
		}
	}

	/// <summary>
	/// Toggles mute on both the mixer snapshot and the source.
	/// </summary>
	public void SwitchMute () {
		if (isMute) {
			isMute = false;
			unMute.TransitionTo (0f);
		} else {
			isMute = true;
			mute.TransitionTo (0f);
		}
		audioSoruce.mute = isMute;
	}
}
