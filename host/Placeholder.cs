using UnityEngine;

/// <summary>Blank placeholders for the art the scenes hold.</summary>
public static class Placeholder
{
	public static Texture Texture(string name) { return new Texture2D(1, 1) { name = name }; }
}
