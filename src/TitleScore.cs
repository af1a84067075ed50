/*
 * Animates the best-score area of the title screen. A record run gets a muted count-up that drops
 * the new score in from large and below, with sound, shake and particles. Other runs fade in the
 * line, the saved best score and the last score one after another. ScoreAnimation picks the branch
 * from the static isTopScored, which it then clears; Awake copies the flag first, so the prompt
 * styling still knows about the record. Update flashes the best score and blinks the tap-to-start
 * prompt once TitleCam turns it on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TitleScore : MonoBehaviour 
{
    public static TitleScore instance;

    public static bool isTopScored = false;
    /// <summary>
    /// Copy of isTopScored taken in Awake, because ScoreAnimation resets the static flag.
    /// </summary>
    private bool _isTopScored;

    public TextMesh topScoreText;
	public TextMesh lastScoreText;
	public TextMesh tapToStart;
	
	private bool topScoreFlashed;

	private Vector3 lineScale;
	private Vector3 crownScale;
	private float tapToStartProgress = 0f;

	public bool tapToStartSwitch;
	
	public Transform line;
	public Transform crown;

    public ParticleSystem highScorePar;
    public ParticleSystem explodePar;

    void Awake()
    {
        instance = this;
        _isTopScored = isTopScored;

        tapToStartSwitch = false;
		tapToStart.color = Color.clear;
        // Detached from its parent, so later moves of that parent, such as TitleCam's easing, do
        // not carry the prompt along.
        tapToStart.transform.parent = null;

        topScoreText.text = " ";
		lastScoreText.text = " ";

		// The crown and line start collapsed and the best score starts transparent. The line's
		// full scale is kept in lineScale for EaseLine to grow back to.
		crownScale = Vector3.one * 0.1305944f;
		topScoreText.color = Color.clear;
		crown.localScale = Vector3.zero;
		
		lineScale = line.localScale;
		line.localScale = new Vector3(0f,lineScale.y,lineScale.z);

        topScoreFlashed = isTopScored;
    }
    

	void Update()
	{
		if (topScoreFlashed)
		{
			// Picks a random bright RGB color each frame but keeps the current alpha, so fades
			// still apply.
			topScoreText.color = new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), topScoreText.color.a);	
		}

		if(tapToStartSwitch)
		{
			tapToStartProgress += Time.deltaTime*Time.timeScale;

			// Blinks with a one-second period and hides in the second half of each second; for
			// example, progress 1.7 gives 0.7, which is hidden. It blinks only when the selected
			// song is unlocked; a locked song keeps the prompt visible.
			if(tapToStartProgress%1f>0.5f && TrophyManager.trophies[Music.player.que-1]==1)
				tapToStart.color = Color.clear;
			else if(_isTopScored)
				tapToStart.color = Color.white;
			else
				tapToStart.color = new Color(Random.Range(0.75f,1f),Random.Range(0.75f,1f),Random.Range(0.75f,1f));

		}
	}

	/// <summary>
	/// Staggers the pieces by 0.25 s each. The last ease is started but not awaited, so this
	/// coroutine ends while the last score is still fading in.
	/// </summary>
	IEnumerator NoNewRecordAnimation()
	{
		yield return StartCoroutine(WaitForExactTime(0.25f));
		
		StartCoroutine(EaseCrown());
		yield return StartCoroutine(WaitForExactTime(0.25f));

		StartCoroutine(EaseLine());
		yield return StartCoroutine(WaitForExactTime(0.25f));

		StartCoroutine(EaseTopScore());
		yield return StartCoroutine(WaitForExactTime(0.25f));

		StartCoroutine(EaseLastScore());

	}

    /// <summary>
    /// Reads the score of the run just played, not the saved one, and keeps the music muted until
    /// the count-up lands.
    /// </summary>
    IEnumerator NewRecordAnimation()
    {
        // Mute music
        Music.player.audioSoruce.mute = true;

        int topScore = LevelDesign.score;

        yield return StartCoroutine(EaseLine());

        Sfx.player.PlaySFX(SongSwitcher.instance.unlockSfx);
        CameraShake.script.Shake(0.1f, 1.5f);

        // Ease Top Score
        yield return StartCoroutine(EaseNewRecord(topScore));

        Sfx.player.PlayVoice(PlayerBehavior.performer.highScoreVoice[Random.Range(0, PlayerBehavior.performer.highScoreVoice.Length)]);

        explodePar.Play();
        // Unmute music
        Music.player.audioSoruce.mute = false;
        CameraShake.script.Shake(0.3f, 1f);
        
        // Background Distortion Around Title
        AssetHolder.instance.distortionWave.PlayAtPos(new Vector3(0f, 4.5f, -9f));

        yield return StartCoroutine(WaitForExactTime(0.1f));
        yield return StartCoroutine(EaseCrown());

    }
    /// <summary>
    /// Over 1.5 s the text rises 8 units, shrinks from 20 times to normal scale and fades in with
    /// raw progress. Meanwhile it shows random numbers below round(score*progress): for a score of
    /// 120 at half way, Random.Range(0, 60) gives 0 to 59. Scale and text are set exactly at the
    /// end.
    /// </summary>
    IEnumerator EaseNewRecord(int score)
    {
        float progress = 0f;
        float duration = 1.5f;
        float yOffset = -8f;
        float dt = 1f / duration;

        Vector3 endPos = topScoreText.transform.position;
        Vector3 endScale = topScoreText.transform.localScale;
        topScoreText.transform.position += Vector3.up * yOffset;

        while (progress < 1f)
        {
            progress += Time.deltaTime * dt * Time.timeScale;

            float value = DOVirtual.EasedValue(0f, 1f, progress, Ease.InCubic);

            topScoreText.transform.position = new Vector3(
                endPos.x, 
                endPos.y + Mathf.Lerp(yOffset, 0f, value), 
                endPos.z);

            topScoreText.transform.localScale = Vector3.Lerp(endScale*20f, endScale*1f, value);

            topScoreText.color = new Color(topScoreText.color.r, topScoreText.color.g, topScoreText.color.b,progress);

            topScoreText.text = Random.Range(0, (int)(Mathf.Round(score * progress))).ToString();

            yield return null;
        }

        topScoreText.transform.localScale = endScale;
        topScoreText.text = score.ToString();
    }

    IEnumerator EaseLastScore()
    {
        float progress = 0f;
        float duration = 3f;
        float yOffset = 0.075f;
        float dt = 1f / duration;

        Vector3 endPos = lastScoreText.transform.position;

        // With a score of 0 the text stays blank, so only nonzero runs show a last score.
        if (LevelDesign.score != 0)
        {
			lastScoreText.text = LevelDesign.score.ToString ();
        }
            
        while (progress < 1f)
        {
            progress += Time.deltaTime * dt * Time.timeScale;

            float value = DOVirtual.EasedValue(0f, 1f, progress, Ease.OutQuint);

            // Slides down from 0.075 above its resting position while fading in over 3 s.
            lastScoreText.transform.position = new Vector3(
                endPos.x,
                endPos.y + Mathf.Lerp(yOffset, 0f, value),
                endPos.z);

            lastScoreText.color = new Color(lastScoreText.color.r, lastScoreText.color.g, lastScoreText.color.b, value);

            yield return null;
        }
    }


    IEnumerator EaseLine()
    {
		float progress = 0f;
		float duration = 1f;
		float dt = 1f / duration;
		
		while (progress < 1f)
		{
			progress += Time.deltaTime * dt * Time.timeScale;
			
			float value = DOVirtual.EasedValue(0f, 1f, progress, Ease.OutQuint);			
			// Grows the line's width from zero to its stored width over 1 s.
			line.localScale = new Vector3(value * lineScale.x, lineScale.y, lineScale.z);
			
			yield return null;
		}
    }

    IEnumerator EaseTopScore()
    {
        float progress = 0f;
        float duration = 3f;
        float yOffset = -0.075f;
        float dt = 1f / duration;

        Vector3 endPos = topScoreText.transform.position;

        while (progress < 1f)
        {
            progress += Time.deltaTime * dt * Time.timeScale;

            float value = DOVirtual.EasedValue(0f, 1f, progress, Ease.OutQuint);

            // Rises from 0.075 below its resting position and fades in as white over 3 s.
            topScoreText.transform.position = new Vector3(
                endPos.x,
                endPos.y + Mathf.Lerp(yOffset, 0f, value),
                endPos.z);

            topScoreText.color = new Color(1f, 1f, 1f, value);

            yield return null;
        }
    }

    IEnumerator EaseCrown()
    {
        yield break;
    }



	/// <summary>
	/// Same scaled-time wait as in TitleCam: it finishes when the accumulated deltaTime*timeScale
	/// reaches time, and it stalls while timeScale is 0.
	/// </summary>
	IEnumerator WaitForExactTime(float time)
	{
		float progress = 0f;
		float v = 1f / time;
		while (progress < 1f)
		{
			progress += Time.deltaTime * Time.timeScale * v;
			yield return null;
		}
	}

    /// <summary>
    /// Returns the started coroutine so a caller can yield on it; TitleCam does so only for a
    /// record.
    /// </summary>
    public Coroutine ScoreAnimation()
    {
        Coroutine coroutine = null;

		// get PlayerPref before update
		int topScore = 0;
		int lastScore = 0;

        if (PlayerPrefs.HasKey("Score"))
			topScore = PlayerPrefs.GetInt ("Score");
        
        if (LevelDesign.score != 0)
        {
			lastScore = LevelDesign.score;
        }

        // Clearing the static flag here makes the record animation play only once per record. The
        // texts are blanked so that EaseNewRecord can fill them.
        if (isTopScored)
        {
            lastScoreText.text = " ";
            coroutine = StartCoroutine(NewRecordAnimation());

            isTopScored = false;
            topScoreText.text = " ";
            lastScoreText.text = " ";
        }
        else
        {

            if (topScore != 0)
            {
                // Shows the stored best score, which stays transparent until EaseTopScore fades it
                // in.
                topScoreText.text = PlayerPrefs.GetInt("Score").ToString();
            }
            else
            {
                topScoreText.text = "0";
            }

            lastScoreText.text = " ";

            topScoreText.color = Color.clear;
            coroutine = StartCoroutine(NoNewRecordAnimation());
        }
        return coroutine;
    }
}
