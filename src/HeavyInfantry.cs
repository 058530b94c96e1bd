/*
 * Runs a jumping enemy with 3.5 health. Its jump lasts about (1 ± 15%) / 0.5 seconds before the
 * difficulty multiplier, and its collider is 1.5 cell radii tall while jumping and 1.3 otherwise.
 */
using UnityEngine;

using TorreNor;

public class HeavyInfantry : JumpEnemy {

	public override void Init() {
		base.Init();
		_healthMax = _health = 3.5f;
		
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.5f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		// Stretches the clip so it plays over exactly animLength[2].
		anim[_animName[2]].speed = anim[_animName[2]].length / animLength[2];
	}

	public override Box _GetCollider() {
		if (_phase == JUMP_ENEMY_PHASE.JUMP)
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.5f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.3f * CONST.CELL_RADIUS));
	}

}
