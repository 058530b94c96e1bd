// Stand-in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager).
// Nobody is signed in: authenticate never succeeds; achievements and scores go nowhere.
using System;

public static class PlayGameServices
{
	public static bool isSignedIn() { return false; }
	public static void authenticate() { }
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { }
	public static void submitScore(string leaderboardId, long score) { }
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
}
