// Stand-in for Unity Standard Assets' Blur image effect (the package can't be had here): state only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Blur : MonoBehaviour {
		public int iterations = 3;
		public float blurSpread = 0.6f;
		public Shader blurShader;
	}
}
