/*
 * Holds one song's look and settings, with SongSwitcher keeping one per song as children. Awake
 * finds or adds a Blur on the main camera, fetches its Bloom and caches the trail, particles and
 * sprite under this object. Initialize, called by SwitchSong when this theme becomes active, loads
 * the clip and saved playback time into Music.player, copies the colour settings into
 * ColorChanger, sets the glow and visualizer alphas and resets the post effects. While playing,
 * Update turns the camera blur and bloom off every frame.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ThemeManager : MonoBehaviour {

    public Color alphaColor;
    /// <summary>
    /// Each instance's Awake overwrites this, so it refers to whichever theme woke last.
    /// </summary>
    public static ThemeManager script;

    public Transform childToGameController;
    public AudioClip music;
    
    [Header("Level Setting")]
    public float colorMinLength = .2f;
    public float colorMaxLength = .8f;
    public float audioEffectAlpha = 0.5f;

    public Material visualizerMaterial;
    public Material glowA;
    public float glowDownAlpha;
    public Material glowB;
    public float glowUpAlpha;

    private float scaleRatio = 0.05f;

    //Effects.
    [Header("Background")]
    public Color backgroundColorFrom = Color.black;
    public Color backgroundColorTo = Color.white;
    public float v;
    public Color comboBarColor = Color.white;
    public float backgroundColorRatio = 0.1f;
    public bool isHasStartColor = true;
    public float spectrumRatio = 1f;
    public float smoothRatio = 1f;


    public UnityStandardAssets.ImageEffects.Blur blur;
    public float blurDefault;
    public float blurRate;

    public float bloomRate;
    public float colorAngle;
    public ParticleSystem stompPar;

    public UnityStandardAssets.ImageEffects.Bloom bloom;
    //Effect Toolkit
    private TrailRenderer_Base _trail;

    private PostEffectManager postEfeectController;
    private ParticleSystem[] _particles;
    private SpriteRenderer _sprite;
    public FieldManager fieldController;

    #region Setting Function

    /// <summary>開關特效光跡。</summary>
    /// <param name="isActive">是否開啟。</param>
    public void ActiveTrail(bool isActive) {
        // Only the true case acts, clearing the trail through ClearSystem; false leaves the trail
        // untouched.
        if (_trail != null && isActive) {
            _trail.ClearSystem(isActive);
        }
    }
    /// <summary>開關粒子效果。</summary>
    /// <param name="isActive">是否開啟。</param>
    public void ActiveParticles(bool isActive) {
        foreach (ParticleSystem ps in _particles) {
            // Only stops emission, so particles already alive finish their lifetimes.
            ps.enableEmission = isActive;
        }
    }

    public void ActiveSprite(bool isActive) {
        if (_sprite != null) {
            _sprite.enabled = isActive;
        }
    }

    #endregion

    private void Awake() {
        script = this;

        //激活並找到後處理模糊Shader腳本
        Blur blur = Camera.main.gameObject.GetComponent<Blur>();
        if (blur != null) {
            this.blur = blur;
        }
        else {
            // When the camera has no Blur, one is added with a single iteration and the cone-tap
            // shader found by name.
            this.blur = Camera.main.gameObject.AddComponent<Blur>();
            this.blur.iterations = 1;
            this.blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
        }
        //激活並找到Effect Toolkit效果
        _trail = GetComponentInChildren<TrailRenderer_Base>();
        _particles = GetComponentsInChildren<ParticleSystem>();
        _sprite = GetComponentInChildren<SpriteRenderer>();
        //激活並找到卡通Shader中的光暈效果
        bloom = Camera.main.gameObject.GetComponent<Bloom>();
        bloom.quality = Bloom.BloomQuality.Cheap;
        bloom.screenBlendMode = Bloom.BloomScreenBlendMode.Add;
        //激活並找到
        postEfeectController = GetComponent<PostEffectManager>();
    }

    public void Initialize() {
        Music.player.audioSoruce.clip = music;
        // Resumes the song at the time saved in progress, which is indexed by que.
        Music.player.audioSoruce.time = Music.player.progress[Music.player.que];
        //給ColorChanger賦值
        ColorChanger.script.colorMinLength = colorMinLength;
        ColorChanger.script.colorMaxLength = colorMaxLength;
        ColorChanger.script.v = v;
        ColorChanger.script.backgroundColorFrom = backgroundColorFrom;
        ColorChanger.script.backgroundColorTo = backgroundColorTo;

        Color downGlowColor = glowA.GetColor("_Color");
        // Only the alpha of each material changes; its RGB is kept.
        glowA.color = new Color(downGlowColor.r, downGlowColor.g, downGlowColor.b, glowDownAlpha);
        Color upGlowColor = glowB.color;
        glowB.color = new Color(upGlowColor.r, upGlowColor.g, upGlowColor.b, glowUpAlpha);
        Color visualizerColor = visualizerMaterial.color;
        visualizerMaterial.color = new Color(visualizerColor.r, visualizerColor.g, visualizerColor.b, audioEffectAlpha);

        // Themes without a start colour leave ColorChanger's current angle as it is.
        if (isHasStartColor) {
            ColorChanger.script.colorAngleTo = colorAngle;
            ColorChanger.script.SetColorC(0);
        }
        //BloomController
        postEfeectController.Init();
        // Skipped when no TouchController exists; SongSwitcher's Update also keeps the themes at
        // projectPoint every frame.
        if (TouchController.script != null) {
            transform.position = TouchController.script.projectPoint;
        }
    }

    #region UpadteFunction
    private void Update() {
        if (Application.isPlaying) {
            // Both controls disable their effect, so any enable made elsewhere lasts only until
            // this object's next Update.
            BloomControl();
            BlurControl();
        }
    }

    private void BlurControl() {
        blur.enabled = false;
    }

    private void BloomControl() {
        bloom.enabled = false;
    }

    #endregion
}
