/*
 * Runs a tougher plate-carrying digger whose carried plate absorbs ordinary hits. It throws the
 * plate through the same Prepare, StartSpecialEnd and Throw sequence as Gravedigger. While it
 * still carries the plate, ApplyDamage sends damage to the plate instead of to itself. Below half
 * plate health the carried mesh switches to a damaged texture frame. When the plate breaks, the
 * digger reports a PlateEnemy death and switches to its unarmed animations at the same relative
 * progress.
 */
using UnityEngine;

using TorreNor;

public class SeniorGravedigger : JumpEnemy {

	public PlateEnemy plate;

	private bool _isItem = true;

	public override void Init() {
		base.Init();
		_healthMax = _health = 7.5f;

		// Divisor 0.5 gives about 2 seconds before the difficulty multiplier, in the same way for
		// slot 6.
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.5f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		anim[_animName[2]].speed = anim[_animName[2]].length / animLength[2];

		animLength[6] = (1 + (Random.value * 2 - 1) * 0.15f) / 0.5f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2] ;
		anim[_animName[6]].speed = anim[_animName[6]].length / animLength[6];
	}

	public override Box _GetCollider() {
		if (_isItem)
			return new Box(new Vector2(transform.position.x - 0.6f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.6f * CONST.CELL_RADIUS));
		else if(!_isItem && _phase == JUMP_ENEMY_PHASE.JUMP)
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y + 0.3f * CONST.CELL_RADIUS), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.6f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.3f * CONST.CELL_RADIUS));
	}

	protected override float PlayAnim(int anim, float time, bool blend) {
		if (_isItem) { 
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


 	public override void ApplyDamage(float value, bool burn) {
		// The digger takes damage itself once unarmed, while it prepares the throw or attacks,
		// from hits above 1000 and after the game ends.
		if (!_isItem || _phase == JUMP_ENEMY_PHASE.SPECIAL_START || _phase == JUMP_ENEMY_PHASE.ATTACK_START || value > 1000f || GameLogic.isEnd) {
			base.ApplyDamage(value, burn);
		} else {
			// The ratio is taken before the hit so the texture swap happens only on the hit that
			// crosses one half; with healthMax 8, a hit from 5 to 3 crosses it.
			float kf = plate.health / plate.healthMax;
			plate.ApplyDamage(value, burn);
			if(kf >= 0.5f && plate.health / plate.healthMax < 0.5f) {
				// Instantiating copies the shared mesh, so the UV shift does not change the mesh
				// used by other instances.
				Mesh m = (Mesh)Object.Instantiate(smrAdd[1].sharedMesh);
				Vector2[] uvs = m.uv;
				for (int i = 0; i < uvs.Length; i++) {
					uvs[i] += Vector2.right * 0.25f;
				}
				m.uv = uvs;
				smrAdd[1].sharedMesh = m;
			}

			if(plate.health <= 0f) {
				GameLogic.DeathEnemy(typeof(PlateEnemy), pointsMul);
				_isItem = false;
				// Progress is saved as a fraction; 0.4 of the way through slot 7 resumes 0.4 of
				// the way through slot 3.
				float tmr = _time / animLength[_currentAnim];

				// Reverses the remapping in PlayAnim.
				if (_currentAnim >= 6 && _currentAnim <= 9) _currentAnim -= 4;
				else if (_currentAnim >= 14 && _currentAnim <= 15) _currentAnim -= 2;
				else if (_currentAnim >= 18 && _currentAnim <= 19) _currentAnim -= 2;

				_time = tmr * animLength[_currentAnim];

				// Passes false for blend.
				PlayAnim(_currentAnim, _time, false);
				GameObject obj = (GameObject)Object.Instantiate(Prefabs.fertelizerEffect[5]);
				obj.transform.parent = transform.parent;
				obj.transform.position = transform.position + new Vector3(-0.3f * CONST.CELL_RADIUS, CONST.CELL_RADIUS, -1f);
			}
		}
	}


	public override void OnDestroy() {
		base.OnDestroy();

		if (_freezeTime > 0f && _isEating)
			APvDZ_Progress.IncParam(ACHIEVEMENT.ICE_GRAVE);
		
	}

}
