/*
 * Drives the shared color scheme. Each frame it eases colorAngleNow toward colorAngleTo and turns
 * that angle into two colors 120 degrees apart, colorA and colorB, through GetColor. It writes
 * them into the assigned material groups and the main camera background. AddColorAngle moves only
 * the target, SetColorC derives a third color from the current angle, and SetInstant jumps to the
 * target without easing. The static script field and DontDestroyOnLoad keep one instance reachable
 * across scene loads.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    public static ColorChanger script;
    
    //Group containing colors
    public Material[] colorMaterialsA;
    public Material[] colorMaterialsB;
    public Material[] colorMaterialC;
    public Material[] randomColor;
    public Material[] colorAInvert;

    public Camera mainCam;

    /// <summary>
    /// These are the low and high channel levels for GetColor, and every generated channel lies
    /// between them.
    /// </summary>
    public float colorMinLength = 0.2f;
    public float colorMaxLength = 0.8f;
    public float colorAngleNow;
    public float colorAngleTo;
    public Color colorA;
    public Color colorB;
    public Color colorC;

    public Color backgroundColorFrom = Color.black;
    public Color backgroundColorTo = Color.white;

    /// <summary>
    /// Step added to colorAngleTo by AddColorAngle.
    /// </summary>
    public float v;

    void Awake()
    {
        script = this;
        DontDestroyOnLoad(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        float beatStrengh = 0f;
        if(GameController.script != null)
        {
            // Maps strengh from 0..1 to -1..1, so 0.75 gives 0.5; without a GameController it
            // stays 0 and the beat has no effect.
            beatStrengh = (GameController.script.strengh - 0.5f) * 2f;
        }
        // The implicit bool check is also false for a destroyed camera, so a camera lost in a
        // scene change is replaced by the new Camera.main.
        if (!mainCam)
        {
            mainCam = Camera.main;
        }
        if (ThemeManager.script != null && mainCam != null)
        {
            // With a positive ratio, a strong beat subtracts more of the A/B average and darkens
            // the background, and a negative beat brightens it; the ThemeManager ratio is used
            // when present, otherwise a fixed 0.1.
            mainCam.backgroundColor = backgroundColorFrom + ThemeManager.script.backgroundColorRatio * (backgroundColorTo - ((colorA + colorB) / 2f) * 1 * beatStrengh);
        }
        else if (mainCam != null)
        {
            mainCam.backgroundColor = backgroundColorFrom + 0.1f * (backgroundColorTo - ((colorA + colorB) / 2f) * 1 * beatStrengh);
        }

        // modular of color angle
        colorAngleNow %= 360;
        colorAngleTo %= 360;

        // LerpAngle takes the shorter way round, so wrapping never causes a long spin; 1 -
        // 0.95^(dt*60) closes 5% of the gap per frame at 60 fps and 9.75% per frame at 30 fps, the
        // same rate per second.
        colorAngleNow = Mathf.LerpAngle(colorAngleNow, colorAngleTo, 1 - Mathf.Pow(0.95f, Time.deltaTime * 60f));
        colorA = GetColor(colorMaxLength, colorAngleNow);
        // colorB trails by 120 degrees: at angle 0 colorA is (0.8, 0.2, 0.2) and colorB is (0.2,
        // 0.2, 0.8).
        colorB = GetColor(colorMaxLength, colorAngleNow - 120);

        //A - platGlow, platText, particle.red/blue(core)
        foreach (Material colorMaterialA in colorMaterialsA)
        {
            // Only the first of _Color, _Tint and _TintColor that the shader has is written, and
            // that material's own alpha is kept.
            if (colorMaterialA.HasProperty("_Color"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_Color").a);
                colorMaterialA.SetColor("_Color", tempA);
            }
            else if (colorMaterialA.HasProperty("_Tint"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_Tint").a);
                colorMaterialA.SetColor("_Tint", tempA);
            }
            else if (colorMaterialA.HasProperty("_TintColor"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_TintColor").a);
                colorMaterialA.SetColor("_TintColor", tempA);
            }
        }
        //B - platBig, icon, play plat, download, particle.blue
        foreach (Material colorMaterialB in colorMaterialsB)
        {
            Color tempB = new Color(colorB.r, colorB.g, colorB.b, colorMaterialB.color.a);
            colorMaterialB.SetColor("_Color", tempB);
        }
        foreach (Material m in colorMaterialC)
        {
            Color cA = m.color;
            Color cB = new Color(colorC.r, colorC.g, colorC.b, m.color.a);
            // Group C eases toward colorC at 10% of the gap per 60 fps frame, so a SetColorC
            // change fades in.
            cA = Color.Lerp(cA, cB, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
            m.SetColor("_Color", cA);
        }
        foreach (Material rColor in randomColor)
        {
            // Jitter of up to 0.2 per channel is re-rolled every frame, which makes these
            // materials flicker around colorA.
            Color c = colorA + new Color(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(0.4f, 0.6f));
            rColor.SetColor("_Color", c);
        }
        if (ThemeManager.script != null)
        {
            // This block reads mainCam and PlayerBehavior.instance, so both need to exist whenever
            // a ThemeManager does.
            Color targetScreenBlackness = mainCam.backgroundColor;
            float blackCenterOverlay;

            if (PlayerBehavior.instance.slowMotion == true)
            {
                blackCenterOverlay = 0f;

            }
            else
            {
                Vector3 temp = new Vector3(Mathf.Clamp(colorA.r, 0, 1), Mathf.Clamp(colorA.g, 0, 1), Mathf.Clamp(colorA.b, 0, 1));
                // Gives the brightness of colorA from 0 to 1 as its clamped RGB length over
                // sqrt(3): (0.8, 0.2, 0.2) gives about 0.85 / 1.73 = 0.49.
                float ccVal = Vector3.Magnitude(temp) / Vector3.Magnitude(Vector3.one);

                // With bloom intensity 1 and threshold 0.5 the factor is 0.4 / 0.665 = 0.60, so
                // the overlay is about 0.49 * 0.60 = 0.30.
                blackCenterOverlay = ccVal * Mathf.Abs(ThemeManager.script.bloom.bloomIntensity * 0.4f / (1 - ThemeManager.script.bloom.bloomThreshold * 0.67f) * 1);
            }

            // Keeps the background RGB with alpha 0.15 + 0.85 * overlay, about 0.40 in the example
            // above and 0.15 in slow motion.
            targetScreenBlackness = new Color(targetScreenBlackness.r, targetScreenBlackness.g, targetScreenBlackness.b, 0.15f + 0.85f * blackCenterOverlay);

            foreach (Material mat in colorAInvert)
            {
                mat.SetColor("_TintColor", targetScreenBlackness);
            }
        }
    }
    /// <summary>
    /// Group C is set straight to colorC, randomColor to white and colorAInvert to black; the
    /// background waits for the next Update.
    /// </summary>
    public void SetInstant()
    {
        // modular of color angle
        colorAngleNow %= 360;
        colorAngleTo %= 360;

        colorAngleNow = colorAngleTo;
        colorA = GetColor(colorMaxLength, colorAngleNow);
        colorB = GetColor(colorMaxLength, colorAngleNow - 120);

        //A - platGlow, platText, particle.red/blue(core)
        foreach (Material colorMaterialA in colorMaterialsA)
        {
            if (colorMaterialA.HasProperty("_Color"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_Color").a);
                colorMaterialA.SetColor("_Color", tempA);
            }
            else if (colorMaterialA.HasProperty("_Tint"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_Tint").a);
                colorMaterialA.SetColor("_Tint", tempA);
            }
            else if (colorMaterialA.HasProperty("_TintColor"))
            {
                Color tempA = new Color(colorA.r, colorA.g, colorA.b, colorMaterialA.GetColor("_TintColor").a);
                colorMaterialA.SetColor("_TintColor", tempA);
            }
        }
        //B - platBig, icon, play plat, download, particle.blue
        foreach (Material colorMaterialB in colorMaterialsB)
        {
            Color tempB = new Color(colorB.r, colorB.g, colorB.b, colorMaterialB.color.a);
            colorMaterialB.SetColor("_Color", tempB);
        }
        foreach (Material m in colorMaterialC)
        {
            Color cB = new Color(colorC.r, colorC.g, colorC.b, m.color.a);
            m.SetColor("_Color", cB);
        }
        foreach (Material rColor in randomColor)
        {
            rColor.SetColor("_Color", Color.white);
        }
        foreach (Material mat in colorAInvert)
        {
            mat.SetColor("_TintColor", Color.black);
        }
    }
    /// <summary>
    /// Treats angle as a hue wheel with red at 0, green at 120 and blue at 240. With length equal
    /// to colorMaxLength, as every call here passes, a channel is at max within 60 degrees of its
    /// hue, at min from 120 degrees on, and linear between. For angle 90 that gives r = 0.2 + 2 *
    /// 0.25 * 0.6 = 0.5, g = 0.8, b = 0.2.
    /// </summary>
    Color GetColor(float length, float angle)
    {
        float r = 0;
        float g = 120;
        float b = 240;

        // The absolute DeltaAngle is 0..180, so test runs 0..1.5.
        float test = Mathf.Abs(Mathf.DeltaAngle(angle, r)) / 120;

        if (test < 0.5f)
        {
            r = colorMaxLength;
        }
        else if (test >= 0.5f && test < 1f)
        {
            r = colorMinLength + 2 * (1-test) * (length - colorMinLength);
        }
        else
        {
            r = colorMinLength;
        }

        test = Mathf.Abs(Mathf.DeltaAngle(angle, g)) / 120;
        if (test < 0.5f)
        {
            g = colorMaxLength;
        }
        else if (test >= 0.5f & test < 1f)
        {
            g = colorMinLength + 2 * (1-test) * (length - colorMinLength);
        }
        else
        {
            g = colorMinLength;
        }

        test = Mathf.Abs(Mathf.DeltaAngle(angle, b)) / 120;
        if (test < 0.5f)
        {
            b = colorMaxLength;
        }
        else if (test >= 0.5f & test < 1f)
        {
            b = colorMinLength + 2 * (1-test) * (length - colorMinLength);
        }
        else
        {
            b = colorMinLength;
        }

        return new Color(r, g, b, 1);
    }

    /// <summary>
    /// Offsets by whole thirds of the wheel: no = 1 at angle 0 gives (0.2, 0.8, 0.2).
    /// </summary>
    public void SetColorC(int no)
    {
        colorC = GetColor(colorMaxLength, colorAngleNow + no * 120);
    }

    public void AddColorAngle()
    {
        // Update eases colorAngleNow after this target and wraps both into -360..360.
        colorAngleTo += v;
    }
}
