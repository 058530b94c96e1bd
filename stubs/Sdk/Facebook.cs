// Stand-in for Prime31's Facebook plugin for Android (Prime31: FacebookAndroid, FacebookManager, Facebook,
// HTTPVerb, P31Error, FacebookSessionDefaultAudience, FacebookMeResult, FacebookFriendsResult).
// Nobody is signed in: logins, reauthorizations and dialogs fail through the failure events, every request
// answers with an error; all on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace Prime31
{
	public enum HTTPVerb { GET, POST }
	public enum FacebookSessionDefaultAudience { EVERYONE }

	public class P31Error
	{
		public string message;
		public P31Error(string message) { this.message = message; }
	}

	public class FacebookMeResult
	{
		public string id;
		public string name;
	}

	public class FacebookFriend
	{
		public string id;
		public string name;
	}

	public class FacebookFriendsResult
	{
		public List<FacebookFriend> data;
	}

	public static class FacebookAndroid
	{
		internal const string NotSignedIn = "Not signed in to Facebook";

		/// <summary>
		/// Sets nothing up and ignores printDebug; the plugin's init starts the Facebook SDK on the
		/// device.
		/// </summary>
		public static void init(bool printDebug) { }
		public static void login() { Engine.Post(() => FacebookManager.RaiseLoginFailed(new P31Error(NotSignedIn))); }
		public static void logout() { }
		/// <summary>
		/// Always a new empty list, where the plugin lists the permissions granted to the open
		/// session.
		/// </summary>
		public static List<string> getSessionPermissions() { return new List<string>(); }
		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience) { Engine.Post(() => FacebookManager.RaiseReauthorizationFailed(new P31Error(NotSignedIn))); }
		public static void showDialog(string dialogType, Dictionary<string, string> options) { Engine.Post(() => FacebookManager.RaiseDialogFailed(new P31Error(NotSignedIn))); }
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;

		internal static void RaiseLoginFailed(P31Error e) { if (loginFailedEvent != null) loginFailedEvent(e); }
		internal static void RaiseReauthorizationFailed(P31Error e) { if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(e); }
		internal static void RaiseDialogFailed(P31Error e) { if (dialogFailedEvent != null) dialogFailedEvent(e); }
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		public bool useSessionBabysitter;

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			Engine.Post(() => completionHandler(FacebookAndroid.NotSignedIn, null));
		}

		public void graphRequest(string path, Action<string, object> completionHandler) { graphRequest(path, HTTPVerb.GET, null, completionHandler); }
		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler) { graphRequest(path, verb, null, completionHandler); }
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Engine.Post(() => completionHandler(FacebookAndroid.NotSignedIn, null));
		}
	}
}
