using UnityEngine;

/// <summary>
/// Asks whether to leave the game; Back closes it.
/// </summary>
public class ExitMenu : BaseMenu {
	public void Exit() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
			jc.CallStatic("exitGame", new object[0]);
		}
	}
}
