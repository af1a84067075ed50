/*
 * On release, waits one frame in a coroutine, then switches the UI to the Home layer. The start
 * animation is UIButton's own.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TitleUIBackButton : UIButton 
{

	public override void Released ()
	{

		StartCoroutine (Switcher ());

	}

	IEnumerator Switcher()
	{
		
		yield return null;
		UIManager.SwitchUI(UILayer.Home);
        
    }

	public override float StartAnimation (float progress)
	{
		return base.StartAnimation (progress);
	}
}
