// Stand-in for the Unity Ads API (UnityEngine.Advertisements.Advertisement). No ad is ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get { return false; } }
		public static bool IsReady() { return false; }
	}
}
