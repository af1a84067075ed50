/*
 * Unlock banner. Awake records the static instance and the starting scale, then hides the object.
 * Play fills two text lines and starts two coroutines. ShowAnimation opens a thin vertical strip,
 * widens it, holds, squashes it and shrinks it, then hides the object. ColorAnimation runs
 * alongside: it darkens the background to translucent black, fades the second line in, then
 * returns the background to white. The eased steps divide by timeScale, so they run in real time
 * when the game is slowed.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using SmartLocalization;
using ArabicSupport;

public class TrophyHint : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Play assumes Awake has already run.
    /// </summary>
    public static TrophyHint instance;

    SpriteRenderer spriteRenderer;
    Vector3 originalScale;

    public TextMesh textMeshLineOne;
    public TextMesh textMeshLineTwo;

    public AudioClip sfx;
    
    /// <summary>
    /// True from the start of ShowAnimation until it hides the banner.
    /// </summary>
    public bool isPlaying = false;

    void Awake()
    {
        instance = this;
        originalScale = transform.localScale;

        spriteRenderer = GetComponent<SpriteRenderer>();

        gameObject.SetActive(false);
    }

    public static void Play(string songName)
    {

        instance.gameObject.SetActive(true);

		// songName also selects the layout: "HighScore" and "EPIC" get fixed texts, and any other
		// value is shown as the name of an unlocked theme.
		if(songName == "HighScore")
        {
			instance.textMeshLineOne.text = " ";
			instance.textMeshLineTwo.text = AssetHolder.GetTextValue ("New Record");
			// When the loaded culture is Arabic, the localized text is passed through
			// ArabicFixer.Fix before display.
			if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ar")
			{
				instance.textMeshLineTwo.text = ArabicFixer.Fix (AssetHolder.GetTextValue ("New Record"), true, true);
			}
		}
		else if(songName == "EPIC")
		{
			instance.textMeshLineOne.text = "300 points!";
			instance.textMeshLineTwo.text = "EPIC Badge";
		}
		else
		{
			instance.textMeshLineOne.text = AssetHolder.GetTextValue ("ThemeUnlocked");
			if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ar")
			{
				instance.textMeshLineOne.text = ArabicFixer.Fix (AssetHolder.GetTextValue ("ThemeUnlocked"), true, true);
			}
			instance.textMeshLineTwo.text = songName;
		}

        // Both coroutines run on the instance at the same time; StartCoroutine does not stop a
        // pair started by an earlier Play.
        instance.StartCoroutine(instance.ShowAnimation());
        instance.StartCoroutine(instance.ColorAnimation());
    }

    public IEnumerator ShowAnimation()
    {

        Sfx.player.PlaySFX(instance.sfx);

        textMeshLineTwo.color = Color.white;
            
        // Starts at zero scale so nothing shows before the first step.
        transform.localScale = Vector3.zero;
        isPlaying = true;

        float progress = 0f;
        float duration = .2f;
        // v = 1/duration; at 0.2 s, progress gains 5 * deltaTime per frame, about 0.083 at 60 fps
        // and timeScale 1.
        float v = 1f / duration;

        while(progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            float param = DOVirtual.EasedValue(0, 1, progress, Ease.OutCirc);

            // Phase one holds the width at 0.05 while the height opens to full with OutCirc.
            transform.localScale = new Vector3(0.05f, param * originalScale.y, 1);
            yield return null;
        }

        progress = 0f;
        duration = .4f;
        v = 1f / duration;

        while (progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            float param = DOVirtual.EasedValue(0, 1, progress, Ease.InOutCubic);

            // Phase two widens the strip from 0.05 to the original width over 0.4 s.
            transform.localScale = new Vector3(Mathf.Lerp(0.05f, originalScale.x, param), originalScale.y, 1);
            yield return null;
        }

        // WaitForSeconds uses scaled time, unlike the loops, so this 1.4 s hold gets longer when
        // timeScale is below 1.
        yield return new WaitForSeconds(1.4f);

        progress = 0f;
        duration = .3f;
        v = 1f / duration;

        while (progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            float param = DOVirtual.EasedValue(0, 1, progress, Ease.InOutCubic);

            // Height eases slightly past zero to -0.05, which flips the banner vertically at the
            // end.
            transform.localScale = new Vector3(originalScale.x, Mathf.Lerp(originalScale.y, -0.05f, param), 1);
            yield return null;
        }

        progress = 0f;
        duration = .2f;
        v = 1f / duration;

        while (progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            // Eased from 1 down to 0, so the width collapses to nothing.
            float param = DOVirtual.EasedValue(1, 0, progress, Ease.InOutCubic);

            transform.localScale = new Vector3(originalScale.x * param, -0.05f, 1);
            yield return null;
        }

        // Deactivating the object also stops ColorAnimation if it is still running.
        gameObject.SetActive(false);
        isPlaying = false;
        
    }

    IEnumerator ColorAnimation()
    {
        // Waits out the 0.2 s opening. With 0.55 + 1 + 0.75 s after it, this track lasts 2.5 s,
        // matching ShowAnimation's 0.2 + 0.4 + 1.4 + 0.3 + 0.2 s at timeScale 1.
        yield return new WaitForSeconds(0.2f);

        float progress = 0f;
        float duration = .55f;
        float v = 1f / duration;

        while (progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            float param = DOVirtual.EasedValue(0, 1, progress, Ease.InOutSine);

            spriteRenderer.color = Color.Lerp(Color.white, new Color(0, 0, 0, 0.5f), param);
            // The second line fades in from clear, replacing the white set at the start of
            // ShowAnimation.
            textMeshLineTwo.color = Color.Lerp(Color.clear, Color.white, param);

            yield return null;
        }

        yield return new WaitForSeconds(1f);

        progress = 0f;
        duration = .75f;
        v = 1f / duration;

        while (progress < 1f)
        {
            progress += Time.deltaTime * v / Time.timeScale;
            float param = DOVirtual.EasedValue(0, 1, progress, Ease.InOutCubic);

            spriteRenderer.color = Color.Lerp(new Color(0, 0, 0, 0.5f), Color.white, param);
       
            yield return null;
        }


    }
    
}
