/*
 * Runs a jumping enemy that carries a plate and may throw it onto a free node in column 4 or 5.
 * While _isItem is true, PlayAnim remaps animation slots to the carrying variants and the collider
 * is taller. When the next node is in columns 6 to 8, StartSpecial reserves a node through
 * plate.Prepare and drops to the unarmed state. StartSpecialEnd then detaches the plate and calls
 * Throw. Dying while still carrying also reports a PlateEnemy death, unless the death is by
 * burning.
 */
using UnityEngine;

using TorreNor;

public class Gravedigger : JumpEnemy {

	public PlateEnemy plate;

	private bool _isItem = true;

	public override void Init() {
		base.Init();
		_healthMax = _health = 7f;

		// Slot 2 lasts (1 ± 15%) / 0.6 divided by the difficulty jump multiplier; a random value
		// of 0.5 with multiplier 1 gives about 1.67 seconds.
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.6f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		// Playback speed stretches the clip so it fills exactly animLength.
		anim[_animName[2]].speed = anim[_animName[2]].length / animLength[2];

		// Slot 6, the carrying form of slot 2, draws its own random length.
		animLength[6] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.6f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		anim[_animName[6]].speed = anim[_animName[6]].length / animLength[6];
	}

	public override Box _GetCollider() {
		if (_isItem)
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.8f * CONST.CELL_RADIUS));
		else if(!_isItem && _phase == JUMP_ENEMY_PHASE.JUMP)
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y + 0.3f * CONST.CELL_RADIUS), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.6f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.3f * CONST.CELL_RADIUS));
	}

	protected override float PlayAnim(int anim, float time, bool blend) {
		if (_isItem) {
			// Slots 2 to 5 map to 6 to 9, 12 to 13 map to 14 to 15, and 16 to 17 map to 18 to 19;
			// PlayAnim(3) while carrying plays slot 7.
			if (anim >= 2 && anim <= 5) anim += 4;
			else if (anim >= 12 && anim <= 13) anim += 2;
			else if (anim >= 16 && anim <= 17) anim += 2;
		}
		return base.PlayAnim(anim, time, blend);
	}

	protected override void StartEscape() {
		_phase = JUMP_ENEMY_PHASE.ESCAPE_START;
		PlayAnim(3, _time);
	}

	protected override bool StartSpecial() {
		if (_isItem) {
			// && binds tighter than ||, so column 8 succeeds 45% of the time, column 7 75% and
			// column 6 always. If Prepare finds no free node, the enemy keeps carrying.
			if (_nextNode.x == 8 && Random.value < 0.45f || _nextNode.x == 7 && Random.value < 0.75f || _nextNode.x == 6)
				if (plate.Prepare()) {
					_isItem = false;
					_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
					PlayAnim(10, _time);
					return true;
				}
		}
		return false;
	}

	protected override void StartSpecialEnd() {
		base.StartSpecialEnd();

		plate.transform.parent = transform.parent;
		plate.renderer.enabled = true;
		plate.Throw(_nextNode.y);
	}

	protected override void StartDeath(bool burn) {
		// Clearing _isItem before a burning death keeps the plate death from being reported.
		if (burn) _isItem = false;
		base.StartDeath(burn);
		if (_isItem) GameLogic.DeathEnemy(typeof(PlateEnemy), pointsMul);
	}

	public override void OnDestroy() {
		base.OnDestroy();

		if (_freezeTime > 0f && _isEating)
			APvDZ_Progress.IncParam(ACHIEVEMENT.ICE_GRAVE);
		
	}

}
