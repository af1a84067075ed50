/*
 * Spins a sprite and blinks it in colorA, alternating alpha 0.5 and 1 each half cycle, which gives
 * three blinks per second at rate 3.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    float progress;
    SpriteRenderer spriteRenderer;

    public float rate = 3f;

    // from plat.height
    float height = 0.5f;
    Vector3 startPos;

    // Use this for initialization
    void Start()
    {
        startPos = Vector3.up * (height + 1f);
        spriteRenderer = GetComponent<SpriteRenderer>();
        progress = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Dividing by Time.timeScale cancels deltaTime's scaling, so blinking keeps real-time pace
        // in slow motion.
        progress += Time.deltaTime * rate / Time.timeScale;
        Color colorA = ColorChanger.script.colorA;

        transform.rotation = Quaternion.Euler(Vector3.forward * progress * 3);

        if (progress % 1f > 0.5f)
        {
            spriteRenderer.color = new Color(colorA.r, colorA.g, colorA.b, 1);
        }
        else
        {
            spriteRenderer.color = new Color(colorA.r, colorA.g, colorA.b, 0.5f);
        }
    }
}
