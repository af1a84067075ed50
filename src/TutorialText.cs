/*
 * Tap hint that follows the player at height 2.5. Init caches PlayerBehavior.instance and starts
 * Tut, which alternates Idle and Air until LevelDesign.score reaches 10. The hint appears after
 * one grounded second without a jump. After such a prompt, it appears again in the air while the
 * player is above y 5 over plats[1]. While the hint is enabled, Update pulses its size and
 * flickers its colour around colorA.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour 
{
	PlayerBehavior player;
	/// <summary>
	/// Set by Idle once the hint has shown, so Tut runs Air only after a grounded prompt; Air
	/// clears it.
	/// </summary>
	bool tutOn = false;
	SpriteRenderer tap;

	float progress = 0f;

    void Awake()
    {
        tap = GetComponent<SpriteRenderer> ();
	}

    public void Init()
    {
        player = PlayerBehavior.instance;
        StartCoroutine(Tut());
    }

	// Update is called once per frame
	void Update () 
	{

		transform.position = new Vector3 (player.transform.position.x, 2.5f, player.transform.position.z);

        if (tap.enabled == true)
        {

            // progress cycles from 0 to 1 five times a second; the first half uses alpha 0.3 and
            // the second full alpha, which makes the hint blink.
            progress += Time.deltaTime * 5;
            progress %= 1f;

            // Sin of at most 0.5 rad adds up to about 0.096, so the scale ranges from 0.4 to about
            // 0.496.
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f) + Vector3.one * 0.2f * Mathf.Sin(progress * 0.5f);

            Color to = ColorChanger.script.colorA + new Color(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0);

            if (progress > 0.5f)
            {
                tap.color = to;
            }
            else
            {
                tap.color = new Color(to.r, to.g, to.b, 0.3f);
            }
        }

    }

    System.Collections.IEnumerator Tut()
    {
        while(LevelDesign.score < 10)
        {
            // Idle returns only once the player is in the air.
            yield return StartCoroutine(Idle());
            if(tutOn)
            {
                yield return StartCoroutine(Air());
            }
            yield return null;
        }
    }

    System.Collections.IEnumerator Idle()
    {
        // Counts down each grounded frame, so the hint shows only after a full second without a
        // jump.
        float idle = 1f;
        while (player.isInAir == false)
        {
            idle -= Time.deltaTime;

            if (idle < 0)
            {
                tap.enabled = true;
                tutOn = true;
            }
            else
            {
                tap.enabled = false;
            }

            yield return null;
        }
        // Hidden as soon as the player leaves the ground.
        tap.enabled = false;
    }

    System.Collections.IEnumerator Air()
    {
        while(player.isInAir == true)
        {
            Plat plat = AssetHolder.instance.plats[1];
            bool isColl = false;
            // Overlap test: the player's x lies within half of plat 1's world width of that
            // platform's centre.
            if(Mathf.Abs(plat.transform.position.x - player.transform.position.x) < plat.transform.lossyScale.x * 0.5f)
            {
                isColl = true;
            }

            if(player.transform.position.y > 5f && isColl)
            {
                tap.enabled = true;
            }
            else
            {
                tap.enabled = false;
            }

            yield return null;
        }
        tutOn = false;
        tap.enabled = false;
    }

}
