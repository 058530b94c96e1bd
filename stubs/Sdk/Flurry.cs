// Stand-in for the Flurry analytics plugin (FlurryBinding). Records each call in Recorded and does nothing else.
using System.Collections.Generic;
using System.Linq;

public static class FlurryBinding
{
	public static readonly List<string> Recorded = new List<string>();

	public static void StartSession(string apiKey) { Recorded.Add("StartSession " + apiKey); }
	public static void EndSession() { Recorded.Add("EndSession"); }
	public static void LogEvent(string eventName, bool isTimed) { Recorded.Add("LogEvent " + eventName + (isTimed ? " timed" : string.Empty)); }
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Recorded.Add("LogEvent " + eventName + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
