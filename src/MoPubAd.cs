using System;

/// <summary>
/// The interstitial ad's time gate: no ad before _dt.
/// </summary>
public class MoPubAd {
	public static DateTime _dt = DateTime.MinValue;
}
