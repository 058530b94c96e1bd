// Stand-in for Prime31's Twitter plugin for Android (TwitterAndroid, TwitterManager).
// Nobody is signed in: the login dialog fails through loginFailedEvent and requests through requestDidFailEvent,
// on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

public static class TwitterAndroid
{
	const string NotSignedIn = "Not signed in to Twitter";

	/// <summary>
	/// Keys and callback URL are ignored; the plugin needs them to sign its requests to Twitter.
	/// </summary>
	public static void init(string consumerKey, string consumerSecret, string callbackUrl) { }
	public static bool isLoggedIn() { return false; }
	public static void showLoginDialog(bool useExternalBrowser) { Engine.Post(() => TwitterManager.RaiseLoginFailed(NotSignedIn)); }
	public static void postStatusUpdate(string status, byte[] image) { Engine.Post(() => TwitterManager.RaiseRequestDidFail(NotSignedIn)); }
	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters) { Engine.Post(() => TwitterManager.RaiseRequestDidFail(NotSignedIn)); }
}

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void RaiseLoginFailed(string e) { if (loginFailedEvent != null) loginFailedEvent(e); }
	internal static void RaiseRequestDidFail(string e) { if (requestDidFailEvent != null) requestDidFailEvent(e); }
}
