// Stand-in for the Google Analytics plugin (GoogleAnalytics). Records each call in Recorded and does nothing else.
using System.Collections.Generic;

public static class GoogleAnalytics
{
	public enum LogLevel { None }

	public static readonly List<string> Recorded = new List<string>();

	public static void Init(string accountId, LogLevel logLevel, int dispatchPeriod) { Recorded.Add("Init " + accountId + " " + logLevel + " " + dispatchPeriod); }
	public static void StartSession() { Recorded.Add("StartSession"); }
	public static void StopSession() { Recorded.Add("StopSession"); }
}
