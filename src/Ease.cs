/*
 * EaseInfo advances a caller-held progress by one frame and eases it from 0 to 1. Callers keep the
 * returned EaseResult.progress and pass it back next frame, as the StartAnimation overrides do.
 */
using DG.Tweening;

public struct EaseInfo
{ 

    public float duration;
    public Ease easeType;
    public float overShoot;
    
    public EaseInfo(float _duration = 1f, Ease _easeType = Ease.InOutSine, float _overShoot = 1.7f)
    {
        duration = _duration;
        easeType = _easeType;
        overShoot = _overShoot;
    }

    public EaseResult GenerateValue(float progress, bool isRelatedToTimeScale = false)
    {

        // A duration of 0.5 gives v = 2, so at deltaTime 0.016 progress grows by 0.032 per frame.
        float v = 1f / duration;

        if (isRelatedToTimeScale)
        {
            progress += UnityEngine.Time.deltaTime * v;
        }
        else
        {
            // With the default false, deltaTime is divided by timeScale, so the ease keeps
            // real-time speed while the game is slowed.
            progress += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale * v;
        }

        float value = DOVirtual.EasedValue(0, 1, progress, easeType);

        EaseResult result = new EaseResult(progress, value);

        return result;

    }

}

public struct EaseResult
{
    public float progress;
    public float value;

    public EaseResult(float _progress, float _value )
    {
        progress = _progress;
        value = _value;
    }
}
