using System;
using UnityEngine;

/// <summary>
/// A device alert with buttons. It is logged and stays open until Answer is called with the index of
/// the button pressed (the start does it for the player); a new alert replaces an open one.
/// </summary>
public static class AMAlerts {
	/// <summary>
	/// Title, text and buttons of the open alert; null when none is open.
	/// </summary>
	public static string[] open;
	static Action<int> _callback;

	public static bool Show(string title, string text, string[] buttons, Action<int> cb) {
		open = new string[] { title, text, string.Join("|", buttons) };
		_callback = cb;
		Debug.Log("Alert: " + title + " / " + text + " [" + open[2] + "]");
		return true;
	}

	/// <summary>
	/// Presses button index of the open alert; false when no alert is open.
	/// </summary>
	public static bool Answer(int index) {
		if (open == null) return false;
		Action<int> cb = _callback;
		open = null;
		_callback = null;
		if (cb != null) cb(index);
		return true;
	}
}
