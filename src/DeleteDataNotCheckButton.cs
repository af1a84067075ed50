/*
 * Cancels the wipe by returning to the option state's UI after the base release.
 */
using UnityEngine;
using DG.Tweening;

public class DeleteDataNotCheckButton : UIButton 
{

	public override void Released ()
	{
		base.Released ();

        UIManager.SwitchUI(LevelState.option);

    }
}
