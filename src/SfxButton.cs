/*
 * Toggles sound effect muting on release and picks its sprite from Sfx.player.isMute each frame,
 * so the icon tracks the state however it changed.
 */
using UnityEngine;
using DG.Tweening;

public class SfxButton : UIButton 
{
	
	SpriteRenderer spriteRenderer;
	public Sprite muted;
	public Sprite notMuted;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public override void Released ()
	{

		base.Released ();

		Sfx.player.SwitchMuteSFX ();

	}

	void Update()
	{
		if (Sfx.player.isMute)
		{
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}

}
