// Stand-in for Stan's Mobile Native Popups: a popup is logged and stays shown until the player taps one of its buttons
// (`call MNPopup Tap N`, `call MNRateUsPopup Tap RATED|REMIND|DECLINED|CLOSE_BUTTON`); the next popup replaces it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A rate-us button answers the same value as the dialog's action in that place: rate = ACTION_2, remind = ACTION_3,
// decline = ACTION_4; the close button is a plain close.
public enum MNDialogResult { CLOSED, ACTION_1, ACTION_2, ACTION_3, ACTION_4, CLOSE_BUTTON = CLOSED, RATED = ACTION_2, REMIND = ACTION_3, DECLINED = ACTION_4 }

public class MNPopup
{
	// The popup on screen, if any.
	public static MNPopup Shown;

	readonly string title, message;
	readonly List<(string title, Action callback)> actions = new List<(string, Action)>();

	public MNPopup(string title, string message) { this.title = title; this.message = message; }

	// An action runs when its button is tapped.
	public void AddAction(string title, Action callback) => actions.Add((title, callback));

	public void Show()
	{
		Shown = this;
		Debug.Log($"Native popup: '{title}' '{message}' [{string.Join(", ", actions.Select((a, i) => i + ": " + a.title))}]");
	}

	// The player taps the button at that place; the popup closes.
	public static void Tap(int button)
	{
		MNPopup popup = Shown;
		Shown = null;
		popup.actions[button].callback();
	}
}

public class MNRateUsPopup
{
	// The popup on screen, if any.
	public static MNRateUsPopup Shown;

	readonly string title, message, rate, remind, decline;
	string appleId, androidAppUrl;
	readonly List<(MNDialogResult result, Action callback)> listeners = new List<(MNDialogResult, Action)>();

	public MNRateUsPopup(string title, string message, string rateUs, string remind, string declined)
	{
		this.title = title; this.message = message; rate = rateUs; this.remind = remind; decline = declined;
	}

	public void SetAppleId(string id) => appleId = id;
	public void SetAndroidAppUrl(string url) => androidAppUrl = url;
	public void AddRateUsListener(Action callback) => listeners.Add((MNDialogResult.RATED, callback));
	public void AddRemindListener(Action callback) => listeners.Add((MNDialogResult.REMIND, callback));
	public void AddDeclineListener(Action callback) => listeners.Add((MNDialogResult.DECLINED, callback));
	public void AddDismissListener(Action callback) => listeners.Add((MNDialogResult.CLOSE_BUTTON, callback));

	public void Show()
	{
		Shown = this;
		Debug.Log($"Native rate-us popup: '{title}' '{message}' [RATED: {rate}, REMIND: {remind}, DECLINED: {decline}, CLOSE_BUTTON] ({androidAppUrl})");
	}

	// The player taps a button (the close button is CLOSE_BUTTON); rating opens the store page; the popup closes.
	public static void Tap(MNDialogResult button)
	{
		MNRateUsPopup popup = Shown;
		Shown = null;
		if (button == MNDialogResult.RATED)
			Application.OpenURL(popup.androidAppUrl);
		popup.listeners.Where(l => l.result == button).ToList().ForEach(l => l.callback());
	}
}
