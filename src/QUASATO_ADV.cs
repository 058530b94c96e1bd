using UnityEngine;

/// <summary>
/// Full-screen ads between levels. No ad network is ready in this build, so ShowAdv shows nothing.
/// </summary>
public class QUASATO_ADV {
	public enum Adv_Type {
		Faillevel,
		Restartlevel
	}

	public static void ShowAdv(Adv_Type type) {
		Debug.Log("QUASATO_ADV.ShowAdv " + type + ": no ad");
	}
}
