// Stand-in for Prime31's Etcetera plugin for Android (EtceteraAndroid, EtceteraAndroidManager): the device's
// text prompt and local notifications. An open prompt waits in OpenPrompt until the host answers it with
// AnswerPrompt (the start's "prompt TEXT" line); notifications are kept in Notifications until cancelled.
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public class Notification
	{
		public int id;
		public long secondsFromNow;
		public string title, subtitle, tickerText, extraData;
	}

	/// <summary>The open prompt: title, message, hint, text, positive and negative button; null when none is open.</summary>
	public static string[] OpenPrompt;
	public static readonly List<Notification> Notifications = new List<Notification>();
	static int _lastId;

	public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton)
	{
		OpenPrompt = new[] { title, message, promptHint, promptText, positiveButton, negativeButton };
	}

	/// <summary>Host: the player answers the open prompt (empty text = Cancel). False when no prompt is open.</summary>
	public static bool AnswerPrompt(string text)
	{
		if (OpenPrompt == null) return false;
		OpenPrompt = null;
		if (string.IsNullOrEmpty(text)) EtceteraAndroidManager.RaisePromptCancelled();
		else EtceteraAndroidManager.RaisePromptFinishedWithText(text);
		return true;
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		Notifications.Add(new Notification { id = ++_lastId, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData });
		return _lastId;
	}

	public static void cancelNotification(int notificationId) { Notifications.RemoveAll(n => n.id == notificationId); }
	public static void cancelAllNotifications() { Notifications.Clear(); }

	internal static void ResetStandIn() { OpenPrompt = null; Notifications.Clear(); }
}

public static class EtceteraAndroidManager
{
	public static event Action<string> promptFinishedWithTextEvent;
	public static event Action promptCancelledEvent;

	internal static void RaisePromptFinishedWithText(string text) { if (promptFinishedWithTextEvent != null) promptFinishedWithTextEvent(text); }
	internal static void RaisePromptCancelled() { if (promptCancelledEvent != null) promptCancelledEvent(); }
}
