/*
 * Eases a black overlay's alpha toward alphaP with frame-rate independent smoothing, closing 20%
 * of the gap per frame at 60 fps. A ±3% random flicker is added on top.
 */
using UnityEngine;

public class TitleShade : MonoBehaviour 
{
    public float alpha = 0;
    public float alphaP = 0.5f;
    private SpriteRenderer ren;
    void Start()
    {
        alpha = 0;
        alphaP = 0.5f;
        ren = GetComponent<SpriteRenderer>();

    }
	void Update () 
    {
        if (Music.player != null)
        {
            ren.color = Color.black * alpha * (1 + Random.Range(-0.03f, 0.03f));
        }
        alpha = Mathf.Lerp(alpha, alphaP, 1f - Mathf.Pow(0.8f, Time.deltaTime*60f));
	}
}
