/*
 * On release, starts a Google Play connection if it is not already connected, then requests the
 * leaderboard. Each frame it eases its sprite toward a half-transparent colorA.
 */
using UnityEngine;
using DG.Tweening;

public class HighScoreButton : UIButton 
{
	
	SpriteRenderer spriteRenderer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public override void Released ()
	{
		base.Released ();

        // The connect call is not waited on; the leaderboard request follows in the same call
        // whatever the connection state.
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect ();
        }

        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById ("LEADERBOARD_ID_PLACEHOLDER");
    }

	public void Update()
	{
		ButtonColor ();
	}

	void ButtonColor()
	{
		Color to = ColorChanger.script.colorA;
		to = new Color (to.r, to.g, to.b, 0.5f);
		spriteRenderer.color = Color.Lerp (spriteRenderer.color, to, 1 - Mathf.Pow (0.9f, Time.deltaTime * 60));

	}

}
