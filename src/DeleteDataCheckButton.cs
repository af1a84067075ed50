/*
 * Confirms the data wipe: clears trophy storage, zeroes score and hotspot count, then reloads the
 * Title scene.
 */
using UnityEngine;
using DG.Tweening;

public class DeleteDataCheckButton : UIButton 
{

	public override void Released ()
	{
		base.Released ();

		TrophyManager.ClearStorage ();
		LevelDesign.score = 0;
		LevelDesign.hotspotCount = 0;
		ScenePreloader.LoadScene ("Title", true);

	}
}
