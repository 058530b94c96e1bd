// Stand-in for the Vungle ads plugin (Vungle). No ad is ever available.
public static class Vungle
{
	public static bool isAdvertAvailable() { return false; }
}
