/*
 * A UIButton whose start animation reports completion immediately by returning 1.
 */
using UnityEngine;
using DG.Tweening;

public class TitleGrading : UIButton 
{
	
	public override float StartAnimation (float progress)
	{
		return 1f;
	}

}
