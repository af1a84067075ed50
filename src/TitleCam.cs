/*
 * Runs the title screen shown after each game. On load it sets up trophies, music and sound, then
 * one coroutine plays the score animation, any queued trophy unlock animations, an optional rating
 * prompt and a one-time badge screen, and then waits for a start tap. Tap is called by the Space
 * key here and by TouchController, and it sets isStart only when the selected song is unlocked and
 * input is open. TitleUI then eases the view away and loads either the credits scene or the scene
 * numbered by the current song. Static fields carry the ad and rating cooldowns across title
 * visits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class TitleCam : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so TitleScroll and TouchController can reach this object.
    /// </summary>
    public static TitleCam instance = null;

    /// <summary>
    /// True once the saved "Score" value is 300 or more; both ShowAd and the badge screen check it.
    /// </summary>
    public static bool NoAds = false;
    /// <summary>
    /// Counts down on each title visit without a new record, and an ad is requested once it reaches
    /// zero or below. It is static, so it survives scene reloads.
    /// </summary>
    public static int AdsCD = 0;

    public bool isStart;
    public bool isInputable;
    public TitleShade shade;

    public TextMesh text;
    public SpriteRenderer alphaFilter;

    public Renderer maskUp;
    public Renderer maskDown;

    public ParticleSystem highScoreAlphaFadeOutPar;
    public ParticleSystem fadeToFull;
    public ParticleSystem fragile;
	public ParticleSystem textPar;
	public AudioClip gameStartSfx;
	public AudioClip gameOverSfx;
    public AudioClip creditsSfx;
    public bool isGotoCredits = false;

    /// <summary>
    /// Reset value for AdsCD. With 4, the countdown runs 4→3→2→1→0, so the ad comes on the fourth
    /// non-record visit after a reset.
    /// </summary>
    private int AdsCDMax = 4;

	private void Awake()
	{
        instance = this;

        NoAds = (PlayerPrefs.GetInt("Score") >= 300);

        UIManager.SwitchUI(UIType.Title);

        // check unlock when start
        TrophyManager.Initialize();
        // Passing true re-checks every trophy without showing hints or adding to
        // trophiesReadyToUnlock. This syncs stored progress without queueing unlock animations.
        TrophyManager.CheckTrophyAll(true);

        shade = GetComponentInChildren<TitleShade>();
        Time.timeScale = 1f;
	  
	    // Only the first title load of a session plays the title voice and fills the ad countdown,
	    // so no ad appears before four non-record visits.
	    if (Loading.firstTime)
	    {
	        Sfx.player.PlaySFX(PlayerBehavior.performer.gameTitleVoice);
	        Loading.firstTime = false;
            AdsCD = AdsCDMax;
	    }

        AssetHolder.instance.AwakeContoller();
        Music.player.filter.enabled = true;
        Sfx.player.PlaySFX(gameOverSfx,0.7f);

        // No random song is picked while trophies are pending, because CheckIfTrophyUnlocked will
        // step the song selection to each unlocked trophy's song.
        if (!Music.player.isLoop && TrophyManager.trophiesReadyToUnlock.Count <= 0)
            Music.player.RandomSong();
	}

	private void Start () 
	{
        isGotoCredits = false;
		StartCoroutine(TitleUI());
	}

    /// <summary>
    /// Plays each queued unlock in order and removes it after its animation, with a 1 s lead-in and
    /// 0.4 s between entries. The list is the same object as trophiesReadyToUnlock, so the removals
    /// empty the shared queue.
    /// </summary>
    private IEnumerator CheckIfTrophyUnlocked()
    {
        List<int> gifts = TrophyManager.trophiesReadyToUnlock;

        if (gifts.Count > 0)
            yield return StartCoroutine(WaitForExactTime(1f));

        while (gifts.Count > 0)
        {
            TitleScore.instance.tapToStart.color = Color.white;
            
            yield return StartCoroutine(UnlockAnimation(gifts[0]));
            gifts.Remove(gifts[0]);

            if (gifts.Count > 0)
                yield return StartCoroutine(WaitForExactTime(0.4f));
        }

        TrophyManager.trophiesReadyToUnlock.Clear();
    }

    private IEnumerator UnlockAnimation(int id)
    {
        // Song que numbers are one above trophy indices, since Tap reads trophies[que - 1], so
        // trophy 2 maps to song 3. The loop moves one song per 0.2 s; going from que 2 to a target
        // of 5 takes three NextSong steps.
        id++;
        while(Music.player.que != id)
        {
            if (Music.player.que > id)
                Music.player.PreviousSong();
            else
                Music.player.NextSong();

            TitleScore.instance.tapToStart.color = Color.white;
            SongSwitcher.instance.SwitchSong();
            yield return StartCoroutine(WaitForExactTime(0.2f));
        }

        yield return StartCoroutine(WaitForExactTime(0.6f));
        yield return SongSwitcher.instance.StartCoroutine(SongSwitcher.instance.PlayUnlockVFX());
    }

    /// <summary>
    /// Waits in scaled game time. Progress gains deltaTime*timeScale/time each frame, so 0.4 s is
    /// about 24 frames at 60 fps, and nothing advances while timeScale is 0.
    /// </summary>
    private IEnumerator WaitForExactTime(float time)
    {
        float progress = 0f;
        float v = 1f / time;
        while (progress < 1f)
        {
            progress += Time.deltaTime * Time.timeScale * v;
            yield return null;
        }
    }

    private IEnumerator TitleUI()
    {
        PlayerBehavior.instance.GeneratePerformerID();

        // title bg ease
        StartCoroutine(EasingCoroutine(transform, transform.position + 10f * Vector3.down, transform.position, 1.5f, Ease.OutElastic,1.7f));
        
        isInputable = false;
        PlayerController.Playable = true;

        bool isTopScore = false;

        // A new record waits for the full record animation. Otherwise the ad countdown runs, and
        // the score animation is started without waiting for it.
        if (TitleScore.isTopScored)
        {
            highScoreAlphaFadeOutPar.Play();
            isTopScore = true;

            yield return TitleScore.instance.ScoreAnimation();
        }
        else
        {
            AdsCD--;
            if (AdsCD <= 0)
            {
                ShowAd();
                AdsCD = AdsCDMax;
            
            }

                TitleScore.instance.ScoreAnimation();
        }

        // check if any trophy unlocked, play unlock animation
        yield return StartCoroutine(CheckIfTrophyUnlocked());

        yield return StartCoroutine(WaitForExactTime(0.66f));

        // The rating prompt needs a record on this visit, a zero cooldown, a best single-game
        // score of at least 75 and no stored "Rated" key. Any other visit lowers the cooldown by
        // one, clamped at 0.
        if (isTopScore && rateCoolDown == 0 
            && TrophyManager.dataCollector[(int)TrophyManager.DataType.ScoreInOneGame] >=75
            && !PlayerPrefs.HasKey("Rated"))
        {
            var rate = AndroidRateUsPopUp.Create("Like this game?", "Rate to support us!", "market://details?id=com.SolsaTor.BeatStomperAndroid");

            rate.ActionComplete += onRatePopUpClose;
        }
        else
        {
            rateCoolDown--;
            rateCoolDown = Mathf.Max(rateCoolDown, 0);
        }
            

        // An IsGetBadge value of 1 is moved to 2 here, so the badge screen appears only once.
        if (NoAds && PlayerPrefs.GetInt("IsGetBadge",0) == 1)
        {
            PlayerPrefs.SetInt("IsGetBadge", 2);
            UIManager.SwitchUI(UIType.BadgeGet);
        }
        yield return null;

        // open for input
        isInputable = true;
        TitleScore.instance.tapToStartSwitch = true;

        while (!isStart) yield return null;

        // leaving ease
        StartCoroutine(EasingCoroutine(transform, transform.position, transform.position - 10f * Vector3.down, 0.35f, Ease.InBack,3f));

        StartCoroutine(EasingCoroutine(fragile.transform, transform.position, fragile.transform.position + 3f * Vector3.up, 0.35f, Ease.InBack, 1.7f));

        Sfx.player.PlaySFX(gameStartSfx,0.7f);
        // Going to credits sets AdsCD one above its maximum, which gives one extra ad-free visit
        // on return.
        if (isGotoCredits)
        {
            ScenePreloader.LoadScene("Credits");
            CreditsPageController.bgColor = Camera.main.backgroundColor;
            Sfx.player.PlaySFX(creditsSfx);
            AdsCD = AdsCDMax + 1;
        }
        else
        {
            // The song's que value also serves as the number of the scene to load.
            ScenePreloader.LoadScene(Music.player.que);
            Sfx.player.PlaySFX(PlayerBehavior.performer.gameStartVoice[Random.Range(0, PlayerBehavior.performer.gameStartVoice.Length)], 2f);
        }

        fadeToFull.Play();

        // Setting allowSceneActivation only after the 0.36 s wait lets the fade particles play
        // before the loaded scene takes over.
        yield return StartCoroutine(WaitForExactTime(0.36f));
        ScenePreloader.async.allowSceneActivation = true;
	}

	/// <summary>
	/// Moves t from one point to another over duration scaled seconds, shaping the fraction with
	/// DOTween's ease and overshoot. The last frame's progress usually passes 1, so the final
	/// assignment snaps t exactly to the end point.
	/// </summary>
	private IEnumerator EasingCoroutine(Transform t,Vector3 from, Vector3 to,float duration,Ease easeType,float overshoot)
	{
		float progress = 0f;
		float v = 1f / duration;
		while (progress < 1f)
		{
			progress += Time.deltaTime * v * Time.timeScale;

            float value = DOVirtual.EasedValue(0f, 1f, progress, easeType,overshoot);
			Vector3 vect = from + (to - from) * value;

            t.position = vect;
			yield return null;
		}

        t.position = to;
	}

    private void Update()
    {
        // Advances the shared color cycle at half of ColorChanger's speed and tints the title text
        // and its particles, the particles at 0.15 alpha.
        ColorChanger.script.colorAngleTo += ColorChanger.script.v * Time.deltaTime*Time.timeScale * 0.5f;
        text.color = ColorChanger.script.colorA;

        Color prColor = ColorChanger.script.colorA;
        textPar.startColor = new Color(prColor.r, prColor.g, prColor.b, 0.15f);

        if (Input.GetKeyDown(KeyCode.Space)) Tap();
        // The Z key unlocks every trophy through TrophyManager.UnlockAll, which then reloads the
        // title scene.
        if (Input.GetKeyDown(KeyCode.Z)) TrophyManager.UnlockAll();

        // On the home layer, Escape opens an Android dialog asking to quit; on any other layer it
        // returns to home.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIManager.currentLayer == UILayer.Home)
            {
                AndroidDialog dialogExit = AndroidDialog.Create("Leave Game?", string.Empty, "Yes", "No");

                dialogExit.ActionComplete += OnDialogClose;
            }
            else
            {
                UIManager.SwitchUI(UILayer.Home);
            }
        }
    }
    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                
                Application.Quit();

                break;
            case AndroidDialogResult.NO:
                
                break;
        }
    }
	public void Tap()
	{

		// Starting needs four things: the current song's trophy unlocked, the home layer, its
		// normal state, and TitleUI's input gate open.
		if (TrophyManager.trophies[Music.player.que - 1] == 1 &&
			UIManager.currentLayer == UILayer.Home && UIManager.currentState == UIState.Normal && isInputable)

			isStart = true;
	
	}
    
    void onRatePopUpClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.RATED:
                PlayerPrefs.SetInt("Rated", 1);
                Analytics.CustomEvent("RateApp", new Dictionary<string, object>
                {
                    { "rate", "yes" }
                });
                break;
            // "Remind" sets a cooldown that skips the next ten visits that do not show the prompt.
            // "Rated" or "declined" stores the "Rated" key, so the prompt is never shown again.
            case AndroidDialogResult.REMIND:
                Analytics.CustomEvent("RateApp", new Dictionary<string, object>
                {
                    { "rate", "wait" }
                });

                rateCoolDown = 10;
                break;
            case AndroidDialogResult.DECLINED:
                PlayerPrefs.SetInt("Rated", 1);
                Analytics.CustomEvent("RateApp", new Dictionary<string, object>
                {
                    { "rate", "no" }
                });
                break;
        }
    }

    /// <summary>
    /// Shows an ad only if one is ready and NoAds is false.
    /// </summary>
    public void ShowAd()
    {
        if (Advertisement.IsReady() && !NoAds)
        {
            Advertisement.Show();
        }
    }

    public static int rateCoolDown = 0;
}
