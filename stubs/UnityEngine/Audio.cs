// Stand-in for Unity's audio classes (no audio device here): a source plays its clip for the clip's
// length, scaled by pitch, and then reports isPlaying false; mixers and filters are plain state.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		static readonly List<AudioSource> all = new List<AudioSource>();
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public AudioMixerGroup outputAudioMixerGroup;
		bool playing;
		float position;

		public AudioSource() { all.Add(this); }

		public bool isPlaying { get { return playing && clip != null; } }
		public float time {
			get { return position; }
			set { position = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length); }
		}

		public void Play() {
			position = 0;
			playing = clip != null;
		}
		public void Stop() { playing = false; }

		internal static void Advance(float dt) {
			all.RemoveAll(s => s.destroyed);
			foreach (AudioSource s in all) {
				if (!s.isPlaying) continue;
				if (!s.enabled || !s.gameObject.activeInHierarchy) {
					s.playing = false;
					continue;
				}
				s.position += dt * Mathf.Abs(s.pitch);
				if (s.position < s.clip.length) continue;
				if (s.loop) s.position %= s.clip.length;
				else {
					s.position = 0;
					s.playing = false;
				}
			}
		}
	}

	public class AudioLowPassFilter : Behaviour {
		public float cutoffFrequency = 5000f;
	}

	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public static class AudioListener {
		// No audio device here: the spectrum is silent.
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
			System.Array.Clear(samples, 0, samples.Length);
		}
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		public AudioMixerSnapshot snapshot;
	}

	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object {
		public AudioMixer audioMixer;
		public void TransitionTo(float timeToReach) {
			if (audioMixer != null) audioMixer.snapshot = this;
		}
	}
}
