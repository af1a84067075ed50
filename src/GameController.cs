/*
 * Runs one play session. Awake registers the static script and preloads Title. Start resets the
 * score and places the player and three platforms under the Scroll root. Update scrolls that root
 * down, ends the run when the player falls low, and handles Escape. OnGameOver sends analytics,
 * stores progress and the best score, packs pooled objects into AssetHolder and activates Title.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GameController : MonoBehaviour
{
    public static GameController script = null;
    public GameObject LookAt;
    public List<GameObject> sfxVisualizer;
    public static bool isInterrupted;

    public float strengh;
    public float Smooth;
    public bool OnBeat = true;
    public bool GameOver;

    public Camera mainCam;
    public Crusher crusher;
    public ParticleSystem speedLine;
    
    /// <summary>
    /// Static, so it is reachable without an instance; Start sets it from the object tagged Scroll,
    /// which must exist.
    /// </summary>
    public static Transform ScrollRoot
    {
        get;
        set;
    }

    private void Awake()
    {
        script = this;
        // Preloading here lets OnGameOver switch scenes at once by allowing activation.
        ScenePreloader.LoadScene("Title");
        mainCam = Camera.main;
    }

    // Use this for initialization
    void Start()
    {
        UIManager.SwitchUI(UIType.Play);

        GameObject g = GameObject.FindGameObjectWithTag("Scroll");
        LevelDesign.score = 0;
        LevelDesign.hotspotCount = 0;

        ScrollRoot = g.transform;

        isInterrupted = false;

        AssetHolder.isControlScreenSize = true;

        TrophyManager.AddDataValue(TrophyManager.DataType.TotalPlayTimes, 1);
        TrophyManager.CheckTrophyAll();

        foreach (var a in AssetHolder.instance.audioVisualizer)
        {
            Vector3 origScale = a.transform.localScale;
            // Visualizer bars start flattened to a height of 0.01.
            a.transform.localScale = new Vector3(origScale.x, 0.01f, origScale.z);
        }

        //childToGameController
        ThemeManager.script.childToGameController.parent = script.transform;

        PlayerBehavior p = AssetHolder.instance.player;
        p.Init();
        p.transform.parent = ScrollRoot;
        ThemeManager.script.stompPar.transform.parent = ScrollRoot;
        ThemeManager.script.Initialize();

        PlayerBehavior.instance.gameObject.SetActive(true);
        foreach (var a in AssetHolder.instance.audioVisualizer)
        {
            a.gameObject.SetActive(true);
        }

        // Starting at -1 and incrementing before each plat gives IDs 0, 1 and 2.
        LevelDesign.SumPlatID = -1;
        for (int i = 1; i <= 3; ++i)
        {
            LevelDesign.SumPlatID += 1;

            Plat plat = AssetHolder.instance.plats[i - 1];
            plat.gameObject.SetActive(true);
            plat.gameController = this;
            plat.transform.parent = ScrollRoot;
            plat.hotSpotScript.available = false;
            plat.hotSpotScript.gameObject.SetActive(false);

            // setting plat sumOfAllPlat
            plat.platID = LevelDesign.SumPlatID;

            //setting plat sin wave
            if (i > 1)
            {
                // Upper plats sway with magnitude 1; the first stays still and is already marked
                // stomped.
                plat.sin.progress = 0;
                plat.sin.period = 1.2317073f;
                plat.sin.magnitude = 1f;
            }
            else
            {
                plat.sin.progress = 0;
                plat.sin.period = 1f;
                plat.sin.magnitude = 0f;
                plat.isStomped = true;
            }

            // Setting Scale
            float x = 2.5f;
            float y = 0.5f;
            float z = 0.5f;

            plat.transform.localScale = new Vector3(x, y, z);
            // Stacks the plats at y = 8, 12 and 16, at z = -1.
            plat.transform.position = new Vector3(0, 4f * (i + 1), -1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!LevelDesign.script.comboEffectPlaying && !(LevelDesign.score == 0))
        {
            // Scrolling starts after the first point and pauses during combo effects, at 0.6 units
            // per second times DifficultyTimeScale.
            ScrollRoot.transform.position += Vector3.down * LevelDesign.DifficultyTimeScale * Time.deltaTime * 0.6f;
        }

        // Falling to y 0.25 or below ends the run unless a combo effect is playing.
        if (PlayerBehavior.instance.transform.position.y <= 0.25f && LevelDesign.script.comboEffectPlaying == false)
        {
            GameOver = true;
            OnGameOver();
        }

        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // Escape pauses a playable game; pressed while not playable, it resumes and ends the
            // run as interrupted.
            if (PlayerController.Playable == true)
            {
                GamePlayPauseFilter.PauseGame();
            }
            else
            {
                GamePlayPauseFilter.ResumeGame();

                //ON GAME OVER INTERRUPTED
                isInterrupted = true;
                OnGameOver();
            }
        }
    }

    public void OnGameOver()
    {
        // Analytics are sent before the best score is updated, so TopScore reports the previous
        // best.
        SendAnalystic();

        Sfx.player.PlaySFX(PlayerBehavior.performer.gameOverVoice[Random.Range(0, PlayerBehavior.performer.gameOverVoice.Length)]);
        // Stores the playback time under the current track index.
        Music.player.progress[Music.player.que] = Music.player.audioSoruce.time;
        ThemeManager.script.transform.parent = null;
        TextController.script.crown.transform.parent = null;
        AssetHolder.instance.Pack(PlayerBehavior.instance.transform);
        TrophyManager.SetDataValue(TrophyManager.DataType.ExactHundred, LevelDesign.score);

        // A new best goes to the PlayerPrefs key Score, is submitted to the leaderboard when
        // Google Play is connected, and sets TitleScore.isTopScored.
        if (LevelDesign.score > PlayerPrefs.GetInt("Score"))
        {
            PlayerPrefs.SetInt("Score", LevelDesign.score);
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_PLACEHOLDER", LevelDesign.score);
            }
            TitleScore.isTopScored = true;
        }

        AssetHolder.instance.player.Packed();

        foreach (var plat in AssetHolder.instance.plats)
        {

            plat.gameObject.SetActive(false);
            AssetHolder.instance.Pack(plat.transform);

        }
        foreach (var a in AssetHolder.instance.audioVisualizer)
        {
            a.gameObject.SetActive(false);
        }

        Time.timeScale = 1;
        // Time returns to normal before leaving, with a 0.03 s physics step.
        Time.fixedDeltaTime = 0.03f * Time.timeScale;
        ScenePreloader.async.allowSceneActivation = true;
    }

    void OnApplicationFocus(bool _isFocus)
    {
        // Losing focus stops play, and regaining it pauses instead of resuming.
        if (_isFocus == false)
        {
            PlayerController.Playable = _isFocus;
            PlayerBehavior.instance.isFocus = _isFocus;
        }
        else
        {
            GamePlayPauseFilter.PauseGame();
        }
    }
    void SendAnalystic()
    {
        Dictionary<string, object> data = new Dictionary<string, object>()
        {
            { "Score", LevelDesign.score },
            { "TotalPlayTime", TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalPlayTimes]},
            { "TotalHotSpot", LevelDesign.hotspotCount},
            { "TopScore", PlayerPrefs.GetInt("Score")},
            { "IsInterrupt", isInterrupted.ToString()}
        };

        Analytics.CustomEvent("GameOver", data);
    }
}
