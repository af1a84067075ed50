/*
 * Pauses the game on release; StartAnimation returns 1 at once, so there is no entry animation.
 */
using UnityEngine;
using DG.Tweening;

public class GamePlayPauseButton : UIButton {

    public override void Released()
    {
        GamePlayPauseFilter.PauseGame();
    }

    public override float StartAnimation(float progress)
    {
        return 1f;
    }


    

}
