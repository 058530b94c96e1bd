// Host-facing glue of the SDK stand-ins: Install() registers the app's Java activity stand-in, points WWW
// requests for the promo host at the promo-code stand-in, and clears the stand-ins' recorded state and test switches.
using UnityEngine;

public static class SdkStandIns
{
	public static void Install()
	{
		AndroidJavaObject.Register(UnityPlayerActivityStandIn.ClassName, UnityPlayerActivityStandIn.CallStatic);
		WWW.UrlRewrite = PromoServer.Rewrite;
		UnityPlayerActivityStandIn.Calls.Clear();
		FlurryBinding.Recorded.Clear();
		GoogleAnalytics.Recorded.Clear();
		EtceteraAndroid.ResetStandIn();
		GoogleIAB.ResetStandIn();
		com.amazon.device.iap.cpt.AmazonIapV2Impl.ResetStandIn();
	}
}
