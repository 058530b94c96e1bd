/// <summary>
/// Easing curves over t in 0..1.
/// </summary>
public static class Easing {
	public static float EaseOutCubic(float t) {
		t -= 1f;
		return t * t * t + 1f;
	}
}
