/*
 * A persistent audio player that pools AudioSource components on its own object. Play reuses an
 * idle source or adds a new one and lists it as playing, and Update moves finished sources back to
 * the idle list. Sound effects and voices have separate mute flags and mixer groups. Master voice
 * uses no mixer group and follows the sound-effect mute. Turning a mute off plays a random
 * confirmation clip, and turning one on stops every playing source.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Sfx : MonoBehaviour {
	public static Sfx player;
	public bool isMute;
	public bool isMuteVoice;
	public AudioMixerGroup voiceMixGroup;
	public AudioMixerGroup sfxMixGroup;
	public System.Collections.Generic.List<AudioSource> playingSfx;
	public System.Collections.Generic.List<AudioSource> IdleSfx;
	public AudioClip[] onUnMuteSFX;
	public AudioClip[] onUnMuteVoice;

	void Awake() {
		player = this;
		// Because the object survives scene loads, its pooled sources are kept across scenes.
		DontDestroyOnLoad(gameObject);
	}
	public void PlaySFX(AudioClip clip) {
		if (isMute) return; Play(clip, 1f, sfxMixGroup);
	}
	public void PlaySFX(AudioClip clip, float volume) {
		if (isMute) return;
		Play(clip, volume, sfxMixGroup);
	}
	public void PlayMasterVoice(AudioClip clip, float volume){
		if (isMute) return;
		Play(clip, volume, null);
	}
	public void PlayVoice(AudioClip clip) {
		if (isMuteVoice) return; Play(clip, 1f, voiceMixGroup);
	}
	public void PlayVoice(AudioClip clip, float volume) {
		if (isMuteVoice) return;
		Play(clip, volume, voiceMixGroup);
	}
	void Play(AudioClip clip, float volume, AudioMixerGroup mixGroup) {
		AudioSource source;
		// The first idle source is reused; the pool only grows when all sources are busy.
		if (IdleSfx.Count > 0) {
			source = IdleSfx[0];
			IdleSfx.Remove(source);
		} else source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		source.volume = volume;
		source.outputAudioMixerGroup = mixGroup;
		playingSfx.Add(source);
	}

	void Update() {
		if (playingSfx.Count > 0) 
		foreach (var x in playingSfx.ToArray()) {
			if (!x.isPlaying) {
				IdleSfx.Add(x);
				playingSfx.Remove(x);
			}
		}
	}

	void StopAll() {
		foreach (var x in playingSfx.ToArray()) {
			x.Stop();
			IdleSfx.Add(x);
			playingSfx.Remove(x);
		}
	}

	public void SwitchMuteSFX() {
		isMute = !isMute;
		// StopAll also stops voices, since it does not tell the two kinds apart.
		if (isMute) StopAll();
		else player.PlaySFX(onUnMuteSFX[Random.Range(0, onUnMuteSFX.Length)]);
	}

	public void SwitchMuteVoice() {
		isMuteVoice = !isMuteVoice;
		if (isMuteVoice) StopAll();
		else player.PlayVoice(onUnMuteVoice[Random.Range(0, onUnMuteVoice.Length)]);
	}
}
