using UnityEngine;

/// <summary>
/// The scenes of pages shown by LogoLoader, as their scene files hold them: scene 0 (the logos),
/// "04_intro" (the story after the intro level) and "05_final" (the ending, with the credits
/// scrolled by CreditsMove). A tap skips a page; after the last one scene 1 loads.
/// </summary>
public static class LogoScene
{
	public static void Build()
	{
		Pages(true, Color.white, "logo_studio", "logo_game");
	}

	public static void Intro()
	{
		Pages(false, Color.black, "intro_page_1", "intro_page_2", "intro_page_3");
	}

	public static void Final()
	{
		Pages(false, Color.black, "final_page_1", "final_page_2");
		GameObject credits = new GameObject("credits");
		credits.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { mainTexture = SceneKit.Asset<Texture>("credits") };
		credits.AddComponent<CreditsMove>();
	}

	/// <summary>The first texture is the blank screen the scene opens on; LogoLoader moves to the next at once.</summary>
	static void Pages(bool lastStop, Color color, params string[] names)
	{
		GameObject cameraObject = new GameObject("Main Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 3.84f;

		GameObject chamoline = new GameObject("chamoline");
		chamoline.SetActive(false);

		GameObject page = new GameObject("Page");
		page.AddComponent<MeshFilter>();
		MeshRenderer renderer = page.AddComponent<MeshRenderer>();
		Texture[] pages = new Texture[names.Length + 1];
		Color[] colors = new Color[names.Length + 1];
		pages[0] = SceneKit.Asset<Texture>("blank");
		for (int i = 0; i < names.Length; i++) {
			pages[i + 1] = SceneKit.Asset<Texture>(names[i]);
			colors[i + 1] = color;
		}
		renderer.sharedMaterial = new Material((Shader)null) { mainTexture = pages[0] };
		LogoLoader loader = page.AddComponent<LogoLoader>();
		loader.logos = pages;
		loader.colors = colors;
		loader.ortoCamera = camera;
		loader.chamoline = chamoline;
		loader.lastStop = lastStop;

		Texture shown = pages[0];
		Host.Watch(() => {
			if (renderer && renderer.material.mainTexture != shown) {
				shown = renderer.material.mainTexture;
				Debug.Log("page " + shown.name);
			}
		});
	}
}
