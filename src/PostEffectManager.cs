/*
 * Copies bloom settings between this component's inspector fields and the Bloom image effect on
 * the main camera. Init looks up the effect and pushes the fields to it. In the editor, OnValidate
 * finds the effect if it is not yet known, and otherwise handles the two toggle fields before
 * pushing the fields again.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PostEffectManager : MonoBehaviour {
	private Bloom bloom;
	public bool getValueFromCamera;
	public bool sentValueToCamera;

	public float threshold;
	public float intensity;
	public float blurSize;
	public Bloom.BloomScreenBlendMode blendMode;
	public int iterations = 1;

	public void Init(){
		bloom = Camera.main.gameObject.GetComponent<Bloom>();
		SetValueToBloom();
	}
	void OnValidate() {
		if (bloom == null) {
			if (Camera.main.gameObject.GetComponent<Bloom>() == null) return;
			else bloom = Camera.main.gameObject.GetComponent<Bloom>();
		} else {
			// The two bools act as one-shot buttons: each runs its copy and then clears itself.
			// After a pull from the camera, the push below writes the same values straight back.
			if (getValueFromCamera) {
				GetValueFromBloom(); 
				getValueFromCamera = false;
			}
			if (sentValueToCamera) {
				SetValueToBloom();
				sentValueToCamera = false;
			}
			SetValueToBloom();
		}
	}

	void SetValueToBloom() {
		bloom.bloomThreshold = threshold;
		bloom.bloomIntensity = intensity;
		bloom.sepBlurSpread = blurSize;
		bloom.bloomBlurIterations = iterations;
		bloom.screenBlendMode = blendMode;
	}

	void GetValueFromBloom() {
		threshold = bloom.bloomThreshold;
		intensity = bloom.bloomIntensity;
		blurSize = bloom.sepBlurSpread;
		iterations = bloom.bloomBlurIterations;
		blendMode = bloom.screenBlendMode;
	}
}
