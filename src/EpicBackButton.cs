/*
 * Init starts an intro in which miu drops from above and turns into its pose over 0.6 s. A stomp
 * follows: particles, boom and voice clips, a 3 s outward growth of the distortion transform, and
 * a shake that fades over the first half second. Releasing the button switches to the Home layer
 * one frame later.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class EpicBackButton : UIButton {

	public Transform miu;
	public Transform distortion;
	public ParticleSystem stompPar;

	public AudioClip awesome;
	public AudioClip boom;

	public override void OnInit ()
	{
		StartCoroutine (MiuAni ());
	}

	public override void Released ()
	{

		StartCoroutine (Switcher ());

	}

	IEnumerator Switcher()
	{
		
		// Defers the UI switch by one frame instead of doing it inside Released.
		yield return null;
		UIManager.SwitchUI (UILayer.Home);

	}

	public override float StartAnimation (float progress)
	{						
		return base.StartAnimation (progress);
	}

	IEnumerator MiuAni()
	{
		
		float progress = 0f;
		float duration = 0.6f;

		Vector3 startPos = new Vector3 (0, 5.5f, 20f);
		Vector3 endPos = new Vector3 (0, -0.5f, 20f);

		Quaternion startRotation = Quaternion.Euler(new Vector3 (45f, 0, -45f));
		Quaternion endRotation = Quaternion.Euler(new Vector3 (-25f, 47.5f, -25f));

		// Starts the distortion at nearly zero size so it only appears as the stomp grows it
		// toward 15.
		distortion.localScale = Vector3.one * 0.001f;

		while(progress < 1f)
		{

			progress += Time.deltaTime / duration;

			float param = DOVirtual.EasedValue (0f, 1f, progress, Ease.InQuart);
			miu.localPosition = Vector3.Lerp (startPos, endPos, param);
			miu.localRotation = Quaternion.Slerp (startRotation, endRotation, param);

			yield return null;

		}

		// The loop exits on the first frame past progress 1, so the exact end pose is set here.
		miu.localPosition = endPos;
		miu.localRotation = endRotation;

		stompPar.Play ();
		progress = 0f;
		duration = 3f;

		float shakeTime = 0.5f;

		Sfx.player.PlaySFX (boom);
		Sfx.player.PlayVoice (awesome);

		while(progress < 1f)
		{

			progress += Time.deltaTime / duration;

			float param = DOVirtual.EasedValue (0f, 1f, progress, Ease.OutCubic);
			distortion.localScale = Mathf.Lerp(0.001f, 15f, param) * Vector3.one;

			miu.localPosition = endPos;
			// Elapsed time is progress * duration; shake amplitude falls linearly from 0.2 to 0
			// over 0.5 s, so at 0.25 s it is 0.1.
			if (progress * duration < shakeTime)
			{
				miu.localPosition = endPos + Random.insideUnitSphere * Mathf.Lerp(0.2f, 0f, Mathf.Abs((progress * duration) / shakeTime));
			}

			yield return null;

		}

		miu.localPosition = endPos;

	}

}
