/*
 * Each frame reads spectrum bin feq from Music.player and eases this translucent sprite bar's
 * scale toward a height that gets shorter as that bin grows louder.
 */
using UnityEngine;
 
public class AudioEffectBehavior : MonoBehaviour {
	public int feq;
	public float scaleY;
	SpriteRenderer spriteRenderer;
	
	void Awake(){
		 
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = new Color(1,1,1,0.2f);
	}
	void Update(){
		 
		float[] data = Music.player.spectrum;
		scaleY = data[feq];
		Vector3 target = new Vector3(1.5625f,28.25f - Mathf.Pow(scaleY * 5000f * ThemeManager.script.spectrumRatio,0.2f + 0.02f * feq),1);
		transform.localScale = Vector3.Lerp(transform.localScale,target,Music.player.smooth);
	}
}
