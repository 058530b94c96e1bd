/// <summary>
/// needAnim: the map's opening animation has yet to play (once per run).
/// </summary>
public static class CameraHorFOV {
	public static bool needAnim = true;
}
