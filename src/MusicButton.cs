/*
 * Toggles music mute on release and reads Music.player.isMute each frame, so the icon also follows
 * mute changes made elsewhere.
 */
using UnityEngine;
using DG.Tweening;

public class MusicButton : UIButton 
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

		Music.player.SwitchMute ();
				
	}

	void Update()
	{
		if(Music.player.isMute)
		{	
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}

}
