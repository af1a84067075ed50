/*
 * Self-destroying burst effect. Two coroutines started in Awake ease xScale from 0.1 to 5 over
 * 0.75 s and yScale from 5 to 0.015 over 0.6 s. LateUpdate applies both each frame, and the object
 * is destroyed when the y ease ends.
 */
using UnityEngine;
using DG.Tweening;

public class TweenOut : MonoBehaviour
{

    float xScale;
    float yScale;

    float absTimeDelta = Time.fixedDeltaTime;

    void Awake()
    {
        StartCoroutine(EaseX());
        StartCoroutine(EaseY());
    }

    void LateUpdate()
    {
        // Unscaled frame time with a 0.01 s floor, so the effect keeps real-time speed; deltaTime
        // 0.008 at timeScale 0.5 gives 0.016.
        absTimeDelta = Mathf.Max(Time.deltaTime / Time.timeScale, 0.01f);

        transform.localScale = new Vector3(xScale, yScale, 1);
    }

    System.Collections.IEnumerator EaseX()
    {
        float param = 0;
        float from = 0.1f;
        float to = 5;
        float duration = .75f;

        while(param < duration)
        {
            param += absTimeDelta;
            // Clamped so the last sample lands exactly on the end value.
            param = Mathf.Min(param, duration);
            xScale = DOVirtual.EasedValue(from, to, param / duration, Ease.OutCubic);

            yield return null;
        }
    }

    System.Collections.IEnumerator EaseY()
    {
        float param = 0;
        float from = 5;
        float to = 0.015f;
        float duration = .6f;

        while (param < duration)
        {
            param += absTimeDelta;
            param = Mathf.Min(param, duration);
            yScale = DOVirtual.EasedValue(from, to, param / duration, Ease.OutQuint);

            yield return null;
        }

        // Y finishes at 0.6 s, before X's 0.75 s, so destruction cuts the X ease off at 80% of its
        // time.
        Destroy(gameObject);

    }
}
