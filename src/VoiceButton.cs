/*
 * Toggles voice muting on release and picks the muted or unmuted sprite from
 * Sfx.player.isMuteVoice each frame, so the icon reflects the state whichever way it changed.
 */
using UnityEngine;
using DG.Tweening;

public class VoiceButton : UIButton 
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

		Sfx.player.SwitchMuteVoice ();

	}

	void Update()
	{
		if (Sfx.player.isMuteVoice)
		{
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}

}
