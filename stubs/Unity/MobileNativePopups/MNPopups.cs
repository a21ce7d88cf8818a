// Stand-in for Stan's Mobile Native Popups: a popup is logged and, there being no one to tap it, dismissed on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum MNDialogResult { CLOSED, RATED, REMIND, DECLINED, CLOSE_BUTTON, ACTION_1, ACTION_2, ACTION_3, ACTION_4 }

public class MNPopup
{
	readonly string title, message;
	readonly List<(string title, Action callback)> actions = new List<(string, Action)>();

	public MNPopup(string title, string message) { this.title = title; this.message = message; }

	// An action runs when its button is tapped; a dismissed popup taps none.
	public void AddAction(string title, Action callback) => actions.Add((title, callback));
	public void Show() => Debug.Log($"Native popup: '{title}' '{message}' [{string.Join(", ", actions.Select(a => a.title))}] dismissed");
}

public class MNRateUsPopup
{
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
		Debug.Log($"Native rate-us popup: '{title}' '{message}' [{rate}, {remind}, {decline}] ({androidAppUrl}) dismissed");
		PlayerLoop.Post(() => listeners.Where(l => l.result == MNDialogResult.CLOSE_BUTTON).ToList().ForEach(l => l.callback()));
	}
}
