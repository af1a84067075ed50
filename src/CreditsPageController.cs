/*
 * Runs the credits screen as one coroutine chain. Start resets game state and starts CreditsUI,
 * which eases the camera up into place and opens input after 0.66 s. It then runs SlideInput until
 * Update sets isLeaving on Escape, eases the camera away, starts loading Title and allows
 * activation 0.36 s later. Meanwhile Update keeps both cameras' viewport rects equal and pushes
 * the camera along z with music strength.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class CreditsPageController : MonoBehaviour
{
    public static CreditsPageController instance;
    public static Color bgColor;
    public float boomStrengh = 10;
    Camera creditCam;
    public Camera creditIconCam;
    public bool isLeaving;
    public bool isInputable;

    public ParticleSystem fadeToFull;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_PLACEHOLDER");
        }

        // The coroutines below scale their progress by Time.timeScale, so normal time is restored
        // first.
        Time.timeScale = 1;
        UIManager.SwitchUI(UIType.Credits);
        creditCam = GetComponent<Camera>();
        LevelDesign.score = 0;
        AssetHolder.isBlurBack = false;
        AssetHolder.isControlScreenSize = true;
        StartCoroutine(CreditsUI());
    }
    IEnumerator CreditsUI()
    {
        creditCam.backgroundColor = bgColor;
        // Not awaited, so the rise from 10 units below runs alongside the 0.66 s input delay.
        StartCoroutine(EasingCoroutine(transform, transform.position - 10 * Vector3.up, transform.position, 1f, Ease.OutExpo, 0));
        isInputable = false;
        yield return StartCoroutine(WaitForExactTime(0.66f));
        isInputable = true;
        isLeaving = false;
        yield return StartCoroutine(SlideInput());
        // InBack with overshoot 3 lifts the camera briefly before it drops 10 units.
        StartCoroutine(EasingCoroutine(transform, transform.position, transform.position - 10 * Vector3.up, 0.35f, Ease.InBack, 3));
        ScenePreloader.LoadScene("Title");
        fadeToFull.Play();
        yield return StartCoroutine(WaitForExactTime(0.36f));
        // Activation is allowed only after 0.36 s, just past the 0.35 s exit slide.
        ScenePreloader.async.allowSceneActivation = true;

    }
    /// <summary>
    /// progress usually passes 1 on the last frame, so the final assignment snaps exactly to the
    /// target.
    /// </summary>
    IEnumerator EasingCoroutine(Transform t, Vector3 from, Vector3 to, float duration, Ease easeType, float overshoot)
    {
        float progress = 0;
        float v = 1f / duration;
        while (progress < 1)
        {
            progress += Time.deltaTime * v * Time.timeScale;
            float value = DOVirtual.EasedValue(0, 1, progress, easeType, overshoot);
            Vector3 vect = from + (to - from) * value;
            t.position = vect;
            yield return null;
        }
        t.position = to;
    }
    IEnumerator WaitForExactTime(float time)
    {
        float progress = 0;
        float v = 1f / time;
        while (progress < 1)
        {
            progress += Time.deltaTime * Time.timeScale * v;
            yield return null;
        }
    }
    /// <summary>
    /// Pages sideways in 6-unit steps between x = 0 and x = 6; drags are measured in viewport x, so
    /// they are fractions of screen width.
    /// </summary>
    IEnumerator SlideInput()
    {
        #region Sliding
        float ox = 0;
        float x = 0;
        Vector3 anchor = Vector3.zero;
        while (!isLeaving)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 tmp = creditCam.ScreenToViewportPoint(Input.mousePosition);

                x = tmp.x;
                ox = x;
                anchor = transform.position;
            }
            if (Input.GetMouseButtonUp(0))
            {
                // A release more than 0.3 screen widths left of the press moves one page right,
                // and the reverse moves one page left.
                if (x - ox < -0.3f)
                {
                    anchor += Vector3.right * 6;
                }
                else if (x - ox > 0.3f)
                {
                    anchor += Vector3.left * 6;
                }

                // A drag under 0.03 counts as a tap, and a 2D raycast calls Pressed on any
                // CreditsText it hits.
                if (Mathf.Abs(x - ox) < 0.03f)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);

                    if (hit.collider != null)
                    {
                        CreditsText text = hit.collider.gameObject.GetComponent<CreditsText>();
                        if (text != null)
                        {
                            text.Pressed();
                        }
                    }
                }

                anchor = new Vector3(Mathf.Clamp(anchor.x, 0, 6), anchor.y, anchor.z);

                x = 0;
                ox = 0;

            }

            if (Input.GetMouseButton(0))
            {
                Vector3 tmp = creditCam.ScreenToViewportPoint(Input.mousePosition);

                x = tmp.x;
                if (Mathf.Abs(x - ox) > 0.03f)
                {
                    // The camera follows at 6 units per screen width: dragging 0.5 left puts it 3
                    // units right of the anchor.
                    Vector3 tPos = anchor + Vector3.left * 6 * (x - ox);

                    transform.position = tPos;
                }
            }
            else
            {
                x = 0;
                ox = 0;

                Vector3 tPos = new Vector3(anchor.x, transform.position.y, transform.position.z);

                // After release the camera glides to the anchor's x at 10% of the gap per 60 fps
                // frame.
                transform.position = Vector3.Lerp(transform.position, tPos, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
            }
            yield return null;


        }
        #endregion
    }

    void Update()
    {
        // Whichever camera is Camera.main supplies the shared rect.
        if (Camera.main == creditIconCam)
        {
            creditCam.rect = creditIconCam.rect;
        }
        else
        {
            creditIconCam.rect = creditCam.rect;
        }

        if (Music.player != null)
        {
            // Gives 1 at strengh 0.5 and 16 at strengh 1. At z -445 with strengh 1, -439 exceeds z
            // and the target is -445 + 16 * 10 = -285; at 0.5 the camera settles back to -445.
            float musicPower = Mathf.Pow(Music.player.strengh * 2f, 4) * 1f;

            if (musicPower - 455 > transform.position.z)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, -445 + musicPower * boomStrengh), 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, -445), 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
            }


        }

        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            isLeaving = true;
        }
    }
}
