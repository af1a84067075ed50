// Stand-in for Unity Standard Assets' Bloom image effect (the package can't be had here): state only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Bloom : MonoBehaviour {
		public enum BloomScreenBlendMode { Screen, Add }
		public enum BloomQuality { Cheap, High }

		public BloomScreenBlendMode screenBlendMode = BloomScreenBlendMode.Add;
		public BloomQuality quality = BloomQuality.High;
		public float bloomThreshold = 0.5f;
		public float bloomIntensity = 0.5f;
		public float sepBlurSpread = 2.5f;
		public int bloomBlurIterations = 2;
	}
}
