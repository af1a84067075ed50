/*
 * Opens one of two UI screens on release, chosen by TitleCam.NoAds. Each frame it eases its sprite
 * toward a half-transparent ColorChanger.colorA. When NoAds is set it shows a flickering label and
 * swaps in proSprite; otherwise its text shows TitleCam.AdsCD.
 */
using UnityEngine;
using DG.Tweening;

public class AdsButton : UIButton 
{

	SpriteRenderer spriteRenderer;
	public Sprite proSprite;
	public TextMesh CDtext;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public override void Released ()
	{
		base.Released ();

		if(!TitleCam.NoAds)
			UIManager.SwitchUI (3);
		else
			UIManager.SwitchUI (4);
	}

    public void Update()
	{
		ButtonColor ();
	}

	void ButtonColor()
	{
		Color to = ColorChanger.script.colorA;
		to = new Color (to.r, to.g, to.b, 0.5f);
		// The blend factor 1 - 0.9^(deltaTime*60) keeps the easing independent of frame rate: it
		// is 0.1 per frame at 60 fps and 0.19 at 30 fps.
		Color ori = Color.Lerp (spriteRenderer.color, to, 1 - Mathf.Pow (0.9f, Time.deltaTime * 60));
		spriteRenderer.color = ori;

		if(TitleCam.NoAds)
		{
			CDtext.text = "EPIC";
			CDtext.color = Color.Lerp(ori, new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f), 0.5f);
			spriteRenderer.sprite = proSprite;
		}
		else
		{
			CDtext.color = Color.white - ori;
			CDtext.text = TitleCam.AdsCD.ToString ();
		}
	}

}
