using UnityEngine;

/// <summary>
/// Ad helper of the menus. No ad network is ready in this build, so ShowAdv shows nothing.
/// </summary>
public class PAI_ADV {
	public enum Adv_Type {
		LEVEL_SELECT,
		FreeCoins_shop
	}

	/// <summary>
	/// Set before the game leaves for the store or a sign-in, so coming back shows no ad.
	/// </summary>
	public static bool NoCBOnResume = false;
	/// <summary>
	/// The wait dialog that a rewarded ad closes when it ends.
	/// </summary>
	public static WaitMenu _waitmenu;

	public static void ShowAdv(Adv_Type type) {
		Debug.Log("PAI_ADV.ShowAdv " + type + ": no ad");
	}

	/// <summary>
	/// The device's id; the save checksum depends on it, so it is the same on every run.
	/// </summary>
	public static string getDeviceID() {
		return SystemInfo.deviceUniqueIdentifier;
	}
}
