using UnityEngine;

/// <summary>Scene 0, as its scene file holds it: the logos shown by LogoLoader, then scene 1.</summary>
public static class LogoScene
{
	public static void Build()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 3.84f;

		GameObject chamoline = new GameObject("chamoline");
		chamoline.SetActive(false);

		GameObject logo = new GameObject("Logo");
		logo.AddComponent<MeshFilter>();
		MeshRenderer renderer = logo.AddComponent<MeshRenderer>();
		Texture[] logos = { Placeholder.Texture("logo_publisher"), Placeholder.Texture("logo_studio"), Placeholder.Texture("logo_game") };
		renderer.sharedMaterial = new Material((Shader)null) { mainTexture = logos[0] };
		LogoLoader loader = logo.AddComponent<LogoLoader>();
		loader.logos = logos;
		loader.colors = new[] { Color.white, Color.black, Color.black };
		loader.ortoCamera = camera;
		loader.chamoline = chamoline;

		Texture shown = logos[0];
		Host.Watch(() => {
			if (renderer && renderer.material.mainTexture != shown) {
				shown = renderer.material.mainTexture;
				Debug.Log("logo " + shown.name);
			}
		});
		Debug.Log("logo " + shown.name);
	}
}
