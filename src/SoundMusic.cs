/// <summary>
/// The sound switch of the main and pause menus.
/// </summary>
public static class SoundMusic {
	public static bool isOnSound = true;
}
