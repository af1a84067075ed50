/*
 * On release calls TrophyManager.UnlockAll without running the base UIButton release.
 */
using UnityEngine;

public class CheatButton : UIButton {

	public override void Released ()
	{
		TrophyManager.UnlockAll ();

	}
}
