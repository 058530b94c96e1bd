/*
 * Runs a jumping enemy with 2.5 health that blows itself up when its attack phase ends. It also
 * counts achievements for kills landed during its landing or attack phases.
 */
using UnityEngine;

using TorreNor;

public class Infantry : JumpEnemy {

	public override void Init() {
		base.Init();
		_healthMax = _health = 2.5f;
		
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.4f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		anim[_animName[2]].speed = anim[_animName[2]].length / animLength[2];
	}

	public override Box _GetCollider() {
		return new Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1f * CONST.CELL_RADIUS));
	}

	protected override void NextPhase(bool blend) {
		//hit the target
		if(_phase == JUMP_ENEMY_PHASE.ATTACK_START) {
			// Leaving ATTACK_START shows an explosion of radius 2 cell radii at the enemy's
			// position and destroys it.
			Boom.Show(transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
			Object.Destroy(gameObject);
		}
		base.NextPhase(blend);
	}

	public override void ApplyDamage(float value, bool burn) {
		// Ignores hits when the enemy is already dead or eating, and after the game ends unless
		// the damage reaches DEATH_DAMAGE.
		if (_health <= 0f || _isEating || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;

		// Phase flags are captured before base.ApplyDamage, because the hit may change _phase; an
		// achievement counts only when this hit takes health to zero or below.
		bool descent = (_health > 0f && !_isEating && _phase >= JUMP_ENEMY_PHASE.LAND_START && _phase <= JUMP_ENEMY_PHASE.LAND_END);
		bool grenade = (_health > 0f && !_isEating && _phase == JUMP_ENEMY_PHASE.ATTACK_START);

		base.ApplyDamage(value, burn);

		if (descent && _health <= 0f)
			APvDZ_Progress.IncParam(ACHIEVEMENT.DESCENT);

		if (grenade && _health <= 0f)
			APvDZ_Progress.IncParam(ACHIEVEMENT.INFANTRY_GRENADE);

	}
}
