/*
 * Switches to UI screen 2 after the base release; its start animation is UIButton's own.
 */
using UnityEngine;
using DG.Tweening;

public class DeleteDataButton : UIButton 
{
	
	public override void Released ()
	{
		base.Released ();

        UIManager.SwitchUI(2);

    }

	public override float StartAnimation (float progress)
	{
		return base.StartAnimation (progress);
	}
}
