/// <summary>
/// Settings of this build, the Android one. Keys and links are placeholders; an empty one turns
/// its feature off.
/// </summary>
public class APvDZ_Platform {
	public static PLATFORM current = PLATFORM.android;
	public static string prefix = "com.example.game";
	public static string publicKey = string.Empty;
	public static bool isShopCoins = true;
	public static bool isGameCenter = false;
	public static string google_accountid = "UA-00000000-0";
	public static string flurry_key = "FLURRY_KEY";
	public static string fbAppId = "000000000000000";
	public static string twKey = "TWITTER_KEY";
	public static string twSecret = "TWITTER_SECRET";
	public static string validateURL = "https://validate.example/validate.php";
	public static string chartboostAppId = string.Empty;
	public static string review_link = "market://details?id=com.example.game";
	/// <summary>
	/// Twitter link, Facebook link, base of the achievement images; null hides the post buttons.
	/// </summary>
	public static string[] social_link = { "https://twitter.example/game", "https://facebook.example/game", "https://images.example/achievements/" };
}

namespace APvDZ {
	/// <summary>
	/// The same settings as the global APvDZ_Platform (static members are reached through the derived name).
	/// </summary>
	public class APvDZ_Platform : global::APvDZ_Platform {
	}
}
