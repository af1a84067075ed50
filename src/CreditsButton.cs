/*
 * After the base release handling, sets both TitleCam credits and start flags.
 */
using UnityEngine;
using DG.Tweening;

public class CreditsButton : UIButton 
{
	
	public override void Released ()
	{
		base.Released ();

		TitleCam.instance.isGotoCredits = true;
		TitleCam.instance.isStart = true;

	}
}
