/*
 * On release flags the credits page as leaving and plays the press sound.
 */
using UnityEngine;

public class CreditsBackButton : UIButton 
{

	public AudioClip pressSFX;

	public override void Released ()
	{
		CreditsPageController.instance.isLeaving = true;
		Sfx.player.PlaySFX (pressSFX);
        
	}

}
