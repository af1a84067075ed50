/*
 * Title option button. Release switches to the option state's UI without the base release
 * handling. Each frame it rotates by -60 degrees per second about its z axis and eases its colour
 * toward a half-transparent colorA.
 */
using UnityEngine;
using DG.Tweening;

public class TitleOption : UIButton 
{

	SpriteRenderer spriteRenderer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public override void Released ()
	{
        UIManager.SwitchUI(LevelState.option);
	}

	public void Update()
	{
		transform.Rotate (Vector3.forward * -60f * Time.deltaTime);
		ButtonColor ();
	}

	void ButtonColor()
	{
		Color to = ColorChanger.script.colorA;
		to = new Color (to.r, to.g, to.b, 0.5f);
		spriteRenderer.color = Color.Lerp (spriteRenderer.color, to, 1 - Mathf.Pow (0.9f, Time.deltaTime * 60));

	}

}
