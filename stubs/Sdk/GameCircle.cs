// Stand-in for the Amazon GameCircle plugin (GameCircleManager, AGSClient, AGSAchievementsClient,
// AGSLeaderboardsClient, GameCirclePopupLocation).
// Nobody is signed in: Init answers ServiceNotReadyEvent on the next frame and the service is never ready.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public enum GameCirclePopupLocation { TOP_CENTER }

public class GameCircleManager : MonoBehaviour { }

public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		Engine.Post(() => { if (ServiceNotReadyEvent != null) ServiceNotReadyEvent("Not signed in to GameCircle"); });
	}
	public static bool IsServiceReady() { return false; }
	public static void SetPopUpEnabled(bool enabled) { }
	public static void SetPopUpLocation(GameCirclePopupLocation location) { }
}

public static class AGSAchievementsClient
{
	public static void UpdateAchievementProgress(string achievementId, float progress, int userData) { }
}

public static class AGSLeaderboardsClient
{
	public static void SubmitScore(string leaderboardId, long score, int userData) { }
}
