using UnityEngine;

/// <summary>
/// The sound switch of the main and pause menus: off silences all the game's sounds and music (the
/// listener's volume), and the player's choice is kept in PlayerPrefs for the next run.
/// </summary>
public static class SoundMusic {
	public static bool isOnSound {
		get {
			bool on = PlayerPrefs.GetInt("sound", 1) != 0;
			// The menus read the switch as they start, which brings the listener to the kept choice.
			AudioListener.volume = on ? 1f : 0f;
			return on;
		}
		set {
			PlayerPrefs.SetInt("sound", value ? 1 : 0);
			AudioListener.volume = value ? 1f : 0f;
		}
	}
}
