/*
 * Pause overlay. PauseGame sets the Play UI to state 1, stops player focus and camera shake,
 * enables the music filter and starts a coroutine on the static instance. While
 * PlayerController.Playable is false, that coroutine tints the overlay toward ColorChanger.colorC
 * and the camera background. Once ResumeGame, also run by tapping the overlay, sets Playable true,
 * the coroutine fades the overlay out until Time.timeScale is about 1. It then sets the Play UI to
 * state 0.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class GamePlayPauseFilter : UIButton {

    /// <summary>
    /// Set in Awake; the static PauseGame goes through it, so this overlay must have awoken before
    /// any pause.
    /// </summary>
    static GamePlayPauseFilter instance;

    SpriteRenderer filter;
    public SpriteRenderer playButton;
    SpriteRenderer[]   sprites;
    /// <summary>
    /// Starting colour of each child sprite; only its alpha is reused during the tint.
    /// </summary>
    Color[] spriteDefaultColor;


    public override void Released ()
    {
        ResumeGame();
    }

    void Awake()
    {
        instance = this;

        filter = GetComponent<SpriteRenderer>();

        // GetComponentsInChildren includes this object's own renderer, so the filter is tinted in
        // the loops too, but its colour is overwritten right after.
        sprites = GetComponentsInChildren<SpriteRenderer>();
        spriteDefaultColor = new Color[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            spriteDefaultColor[i] = sprites[i].color;
        }

    }
    
    public void Play()
    {
        StartCoroutine(fadeOut());
    }

    IEnumerator fadeOut()
    {

        while(!PlayerController.Playable)
        {
            Color To = new Color(ColorChanger.script.colorC.r, ColorChanger.script.colorC.g, ColorChanger.script.colorC.b, 0.6f);

            for (int i = 0; i < sprites.Length; i++)
            {
                // Moves 20% of the way to colorC each frame while keeping each sprite's original
                // alpha.
                sprites[i].color = Color.Lerp(sprites[i].color, new Color(To.r, To.g, To.b, spriteDefaultColor[i].a), 0.2f);
            }

            Color mainCamBgColor = Camera.main.backgroundColor;
            filter.color = new Color(mainCamBgColor.r, mainCamBgColor.g, mainCamBgColor.b, 0.8f);

            yield return null;
        }

        // Ends once timeScale is within 0.005 of 1; for example, 0.996 gives round(0.4) = 0.
        while(Mathf.Round(100f * (1 - Time.timeScale)) != 0)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = new Color(ColorChanger.script.colorC.r, ColorChanger.script.colorC.g, ColorChanger.script.colorC.b, Mathf.Lerp(sprites[i].color.a, 0f, Time.timeScale));
            }
            Color mainCamBgColor = Camera.main.backgroundColor;
            // Alpha lerps by timeScale itself, so the overlay fades as time speeds back up; at
            // timeScale 0.5 the filter alpha is 0.4.
            filter.color = new Color(mainCamBgColor.r, mainCamBgColor.g, mainCamBgColor.b, Mathf.Lerp(0.8f, 0f, Time.timeScale));

            yield return null;
        }

        UIManager.SwitchUI(UIType.Play, 0);
    }

    public static void PauseGame()
    {
        UIManager.SwitchUI(UIType.Play, 1);
        PlayerController.Playable      = false;
        PlayerBehavior.instance.isFocus = false;
        CameraShake.script.enabled     = false;
        Music.player.filter.enabled    = true;

        instance.Play();
    }

    public static void ResumeGame()
    {
        PlayerController.Playable = true;
        PlayerBehavior.instance.isFocus = true;
        CameraShake.script.enabled = true;
    }


    public override float StartAnimation(float progress)
    {
        EaseInfo easeInfo = new EaseInfo(0.3f, Ease.OutSine, 1.7f);
        EaseResult result = easeInfo.GenerateValue(progress);
        progress = result.progress;

        // Scales from 70% to 100% of initScale over 0.3 s.
        transform.localScale = initScale * 0.7f + initScale * 0.3f * result.value;

        return progress;
    }




}
