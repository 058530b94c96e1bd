/*
 * Once at Awake, gives each legacy Animation state and any Animator on the object a random speed
 * and a random start phase, so copies don't play in step.
 */
using UnityEngine;

public class AnimationRandom : MonoBehaviour {

	[Range (-.5f, .5f)]
	public float phaseOffset = 0;
	public float minSpeed = .5f;
	public float maxSpeed = 2;
	[Range (-.5f, 0)]
	public float minPhaseOffset = -.5f;
	[Range (0, .5f)]
	public float maxPhaseOffset = +.5f;

	public void Awake ()
	{
		if (animation != null)
		{
			foreach (AnimationState anim in animation)
			{
				anim.speed = Random.Range(minSpeed, maxSpeed);
				// Mathf.Repeat wraps the phase into [0,1) before scaling by clip length, e.g.
				// offset 0.3 plus random 0.4 gives 0.7, and -0.3 plus -0.4 gives 0.3.
				anim.time = Mathf.Repeat (phaseOffset+Random.Range(minPhaseOffset, maxPhaseOffset), 1)*anim.length; // [0..1)
			}
		}
		{
			Animator anim = GetComponent<Animator> ();
			if (anim != null)
			{
				anim.speed = Random.Range(minSpeed, maxSpeed);
				// The zero-length update evaluates the Animator before the second update advances
				// it by the phase fraction of the first clip on layer 0.
				anim.Update (0);
				anim.Update (Mathf.Repeat(phaseOffset+Random.Range(minPhaseOffset, maxPhaseOffset), 1) * anim.GetCurrentAnimationClipState(0)[0].clip.length);
			}
		}
	}
}
