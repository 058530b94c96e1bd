/*
 * Runs a jumping enemy with a lit wick that explodes at the wick's position when its attack phase
 * ends. Its move speed comes from GameLogic.kamikazeParameter when that is positive and is 0.7
 * otherwise. The wick is switched off before jumps toward column 2 and when the enemy burns to
 * death.
 */
using UnityEngine;

using TorreNor;

public class Kamikaze : JumpEnemy {

	public KamikazeWick wick;
	public AudioClip specSound;

	public override void Init() {
		base.Init();
		_healthMax = _health = 4.5f;
		float speed = (GameLogic.kamikazeParameter.moveSpeed > 0f) ? GameLogic.kamikazeParameter.moveSpeed : 0.7f;
		// The 0.5 factor halves the clip time; speed 0.7, random 0.5 and multiplier 1 give 0.5 /
		// 0.7, about 0.71 seconds.
		animLength[2] = 0.5f * (1 + (Random.value * 2 - 1) * 0.15f) / speed / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		anim[_animName[2]].speed = anim[_animName[2]].length / animLength[2];
	}

	public override Box _GetCollider() {
		if (_phase == JUMP_ENEMY_PHASE.JUMP)
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y + 0.5f * CONST.CELL_RADIUS), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 2.1f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.5f * CONST.CELL_RADIUS, transform.position.y + 1.5f * CONST.CELL_RADIUS));
	}

	protected override void NextPhase(bool blend) {
		//hit the target
		if(_phase == JUMP_ENEMY_PHASE.ATTACK_START) {
			// The explosion is centred on the wick rather than the body and has radius 2 cell
			// radii.
			Boom.Show(wick.transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
			Object.Destroy(gameObject);
		}
		base.NextPhase(blend);

		// Checked after base.NextPhase so it sees the new phase; a jump starting toward column 2
		// disables the wick for animLength[4].
		if (_phase == JUMP_ENEMY_PHASE.JUMP_START && _nextNode.x == 2) {
			wick.Disable(animLength[4]);
		}
	}

	/// <summary>
	/// The wick is live only in phases MOVE_IN_CELL..JUMP_END and while not burning.
	/// </summary>
	public bool WickEnabled() {
		return (_phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_END) && _burnTime <= 0f;
	}

	/// <summary>
	/// Plays specSound through PlaySound.
	/// </summary>
	public void FireWick() {
		PlaySound(specSound);
	}

	protected override void StartDeath(bool burn) {
		base.StartDeath(burn);
		// After a burning death, wick.Disable is called with 1.
		if (burn)
			wick.Disable(1f);
	}
}
