/*
 * Each event method gathers alternating key and value arguments and passes them to Log, which
 * turns them into a string dictionary for FlurryBinding.LogEvent. Zero-based numbers are sent plus
 * one.
 */
using System.Collections.Generic;

/// <summary>
/// Game events for the analytics (FlurryBinding). Level numbers are sent one-based.
/// </summary>
public static class ApplicationStatistics {
	public static void StartLevel() {
		// Level number 0 is sent as "1".
		Log("StartLevel", "level", GameLogic.levelLocationNumber + 1);
	}

	public static void ZeroStart(string from) {
		Log("ZeroStart", "from", from, "level", GameLogic.levelLocationNumber + 1);
	}

	public static void BoughtContinue(string by, int level) {
		Log("BoughtContinue", "by", by, "level", level + 1);
	}

	public static void RestoreLifes(string by) {
		Log("RestoreLifes", "by", by);
	}

	public static void UseSpec(int spec, int level) {
		Log("UseSpec", "spec", spec, "level", level + 1);
	}

	public static void OpenLocation(string by, int location) {
		Log("OpenLocation", "by", by, "location", location + 1);
	}

	/// <summary>
	/// Pairs are taken two at a time, so an odd trailing argument is dropped; a repeated key keeps
	/// its last value, and a null argument throws on ToString.
	/// </summary>
	static void Log(string name, params object[] keysAndValues) {
		var parameters = new Dictionary<string, string>();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) {
			parameters[keysAndValues[i].ToString()] = keysAndValues[i + 1].ToString();
		}
		FlurryBinding.LogEvent(name, parameters);
	}
}
