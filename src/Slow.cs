/*
 * Animates a 2×2 sprite sheet by stepping the texture offset through four quarter-frames, one
 * every 0.125 seconds.
 */
using UnityEngine;

public class Slow : MonoBehaviour {

	public static Slow Show (Vector3 pos)
	{
		return (Slow)Instantiate (Prefabs.slow);
	}

	public void Start ()
	{
		renderer.material.mainTextureScale = .5F*Vector2.one;
		renderer.material.mainTextureOffset = new Vector2 (.5F, 0);
	}

	public void Update ()
	{
		float time = Mathf.Repeat (Time.fixedTime, .5F);
		int phase = (int)(time/.5F*4);
		// Phases 0 to 3 map to offsets (.5,0), (0,0), (.5,.5) and (0,.5).
		renderer.material.mainTextureOffset = new Vector2 (1-phase%2, (phase/2))*.5F;
	}
}
