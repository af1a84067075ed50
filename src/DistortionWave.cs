/*
 * Plays one expanding distortion ripple. Play attaches it at local z -9 under the player, and
 * PlayAtPos places it at a world point. Both start Animator, which grows the mesh to targetScale
 * over duration seconds while the shader intensity fades out, then hides the renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class DistortionWave : MonoBehaviour
{
    public MeshRenderer meshRenderer;
    Material distortion;

    public float startScale = 0.01f;
    public float targetScale = 7.5f;
    public float duration = 1.5f;
    public Vector4 intense = new Vector4(0, 0.3f, 0, 0);

    float progress;

    // Use this for initialization
    void Awake()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));

        meshRenderer = GetComponent<MeshRenderer>();
        // Reading material gives this renderer its own copy, so intensity writes affect only this
        // wave.
        distortion = meshRenderer.material;
    }

    public void Play()
    {
        transform.parent = PlayerBehavior.instance.transform;
        transform.localPosition = new Vector3(0, 0, -9);

        StartCoroutine(Animator());
    }
    public void PlayAtPos(Vector3 pos)
    {
        transform.position = pos;

        StartCoroutine(Animator());
    }

    IEnumerator Animator()
    {
        progress = 0;
        float delta = 1f / duration;

        meshRenderer.enabled = true;

        while (progress < 1)
        {
            progress += delta * Time.deltaTime * Time.timeScale;

            float value = DOVirtual.EasedValue(0, 1, progress, Ease.OutSine);

            transform.localScale = Vector3.one * value * targetScale;
            // Intensity is full at the start and reaches 0 as the eased value reaches 1.
            distortion.SetVector("_IntensityAndScrolling", intense * Mathf.Pow(1 - value, 1));

            yield return null;
        }

        meshRenderer.enabled = false;
    }
}
