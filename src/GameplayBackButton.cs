/*
 * Leaves the paused game: restores play state, marks the game interrupted and ends it through
 * GameController.OnGameOver.
 */
using UnityEngine;
using DG.Tweening;

public class GamePlayBackButton : UIButton
{
	
	public override void Released ()
    {
        GamePlayPauseFilter.ResumeGame();

        GameController.isInterrupted = true;
        GameController.script.OnGameOver();

    }

    public override float StartAnimation (float progress)
	{
        EaseInfo easeInfo = new EaseInfo(0.5f, Ease.OutBack, 1.7f);
        EaseResult result = easeInfo.GenerateValue(progress);
        progress = result.progress;

        // Grows from zero to initScale over 0.5 s; OutBack briefly overshoots full size before
        // settling.
        transform.localScale = initScale * result.value;

		return progress;
	}

}
