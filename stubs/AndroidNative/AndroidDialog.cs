// Stand-in for the Android Native plugin's pop-ups, AndroidDialog and AndroidRateUsPopUp (the
// plugin can't be had here): Create prints "dialog: <title> | <message>" and opens a dialog with
// the host, whose one-word answer (yes, no, rated, remind, declined) reaches ActionComplete.
using System;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }

public abstract class AndroidPopUpBase {
	public event Action<AndroidDialogResult> ActionComplete;

	protected void Open(string title, string message) {
		Host.Print("dialog: " + title + " | " + message);
		Host.OpenDialog(answer => {
			AndroidDialogResult result = Parse(answer);
			OnAnswer(result);
			ActionComplete?.Invoke(result);
		});
	}

	protected virtual void OnAnswer(AndroidDialogResult result) { }

	static AndroidDialogResult Parse(string answer) {
		switch (answer) {
			case "yes": return AndroidDialogResult.YES;
			case "no": return AndroidDialogResult.NO;
			case "rated": return AndroidDialogResult.RATED;
			case "remind": return AndroidDialogResult.REMIND;
			case "declined": return AndroidDialogResult.DECLINED;
			default: return AndroidDialogResult.CLOSED;
		}
	}
}

public class AndroidDialog : AndroidPopUpBase {
	public static AndroidDialog Create(string title, string message, string yes, string no) {
		var dialog = new AndroidDialog();
		dialog.Open(title, message);
		return dialog;
	}
}

// Rating opens the store page given, as the plugin's pop-up does.
public class AndroidRateUsPopUp : AndroidPopUpBase {
	string url;

	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		var popup = new AndroidRateUsPopUp { url = url };
		popup.Open(title, message);
		return popup;
	}

	protected override void OnAnswer(AndroidDialogResult result) {
		if (result == AndroidDialogResult.RATED) Application.OpenURL(url);
	}
}
