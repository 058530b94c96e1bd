/*
 * Once, scales the legacy emitter's sizes, min energy and random velocity by the character
 * multiplier. Afterwards it emits only while unpaused or while a level is starting.
 */
using UnityEngine;

public class PauseParticle : MonoBehaviour {

	private ParticleEmitter _emitter;

	public void Awake ()
	{
		_emitter = particleEmitter;
		// Without an emitter the component removes itself, so Update never reads a null emitter.
		if (_emitter == null) { Destroy (this); return; }

		_emitter.minSize *= CONST.CHARACTER_SIZE_MULTIPLIER;
		_emitter.maxSize *= CONST.CHARACTER_SIZE_MULTIPLIER;
		_emitter.minEnergy *= CONST.CHARACTER_SIZE_MULTIPLIER;
		_emitter.rndVelocity *= CONST.CHARACTER_SIZE_MULTIPLIER;
	}
	public void Update ()
	{
		_emitter.enabled = !GameLogic.isPause || GameLogic.isStartingLevel;
	}
}
