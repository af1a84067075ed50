/*
 * Opens an Android rate popup and, when it closes, sends a RateApp analytics event whose rate
 * value is yes, wait or no.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateButton : UIButton {

	SpriteRenderer spriteRenderer;

	public override void Released ()
	{
		base.Released ();

		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Like this game?", "Rate to support us!", "market://details?id=com.SolsaTor.BeatStomperAndroid");
		// Subscribes to this popup's completion so onRatePopUpClose receives the player's choice.
		popup.ActionComplete += onRatePopUpClose;
	}

	void onRatePopUpClose (AndroidDialogResult result){
		Dictionary<string, object> data;
		// Any result outside these three cases is ignored.
		switch (result) {
		case AndroidDialogResult.RATED:
			// Rating and declining both store Rated = 1; a remind answer leaves the key untouched.
			PlayerPrefs.SetInt ("Rated", 1);

			data = new Dictionary<string, object> ();
			data.Add ("rate", "yes");
			UnityEngine.Analytics.Analytics.CustomEvent ("RateApp", data);

			break;
		case AndroidDialogResult.REMIND:

			data = new Dictionary<string, object> ();
			data.Add ("rate", "wait");
			UnityEngine.Analytics.Analytics.CustomEvent ("RateApp", data);
			
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt ("Rated", 1);

			data = new Dictionary<string, object> ();
			data.Add ("rate", "no");
			UnityEngine.Analytics.Analytics.CustomEvent ("RateApp", data);
			
			break;
		}
	}

}
