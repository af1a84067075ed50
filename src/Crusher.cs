/*
 * Pulses a wide bar under the camera with a looping sound. Update consumes a one-frame eating
 * flag: when set, it enlarges, brightens and raises the bar and pulls pitch toward 1.5; otherwise
 * the bar shrinks, dims, sits lower and pitch eases to 0.2.
 */
using UnityEngine;

public class Crusher : MonoBehaviour
{
    public static Crusher crusher;
    public bool eating;
    public float pitch = 0.1f;

    Vector3 size;

    AudioSource audioSourceComponent;
    Renderer ren;
    void Start()
    {
        crusher = this;
        size = transform.localScale;
        audioSourceComponent = GetComponent<AudioSource>();
        audioSourceComponent.outputAudioMixerGroup = Sfx.player.sfxMixGroup;
        audioSourceComponent.pitch = pitch;
        audioSourceComponent.loop = true;
        // The loop starts only if SFX are unmuted at startup.
        if (Sfx.player.isMute == false) audioSourceComponent.Play();
        ren = GetComponent<Renderer>();
    }
    void Update()
    {
        Vector3 tarScale;
        Color tarColor;

        if (eating == true)
        {
            eating = false;
            tarScale = size * Random.Range(0.8f, 1.5f);
            tarColor = Color.white * Random.Range(0.8f, 1f);
            pitch = Mathf.Lerp(pitch, 1.5f, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
            // Places the bar 3.48 below the camera's y (3.8 when idle), at x = z = 0.
            transform.position = Vector3.up * -(3.48f - Camera.main.transform.position.y);
        }
        else
        {
            tarScale = size * Random.Range(0.4f, 0.6f);
            tarColor = Color.white * Random.Range(0.4f, 0.5f);
            transform.position = Vector3.up * -(3.8f - Camera.main.transform.position.y);
            pitch = Mathf.Lerp(pitch, 0.2f, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
        }

        audioSourceComponent.pitch = pitch;
        // Volume follows pitch: 0.2 gives 0.24, and 1.5 gives 0.76.
        audioSourceComponent.volume = (pitch + 0.4f) / 2.5f;
        transform.localScale = new Vector3(10f, tarScale.y, tarScale.z);


        Color origColor = ren.material.GetColor("_TintColor");

        Color targetColor = Color.Lerp(origColor, tarColor, 0.1f);

        ren.material.SetColor("_TintColor", targetColor);
    }
}
