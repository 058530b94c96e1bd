/*
 * A jumping boss built on JumpEnemy. It adds a run of idle loops after each landing and a special
 * move, and it ends the game once it is destroyed after dying or escaping. Init stretches the
 * "mov" clip so that one cycle takes 1/GameLogic.dysonSpeed seconds. StartDeath either lets the
 * boss die or turns the move clip back to normal speed for a retreat, and starts the win in both
 * cases.
 */
using UnityEngine;

public class Dyson : JumpEnemy {
	
	public AudioClip[] sounds;

	/// <summary>
	/// Indices here are the animation ids used by PlayAnim and animLength.
	/// </summary>
	protected static readonly string[] _animName = new string[]{"NO", "idle", "mov", "jump_start", "jump", "jump_end", "mov2", "jump_start2", "jump2", "jump_end2", "spc", "NO", "at", "at_loop", "at2", "at_loop2", "death","death_loop", "death2", "death_loop2"};

	protected override string[] animName {
		get { return _animName; }
	}
	
	public override void Init () {
		base.Init();
		_healthMax = _health = GameLogic.GetBossHealth(BOSS_TYPE.DYSON);
		animLength[2] = 1/GameLogic.dysonSpeed;
		// With a dysonSpeed of 0.5, animLength[2] becomes 2 s, and a 1 s clip plays at speed 0.5
		// to fill it.
		anim[animName[2]].speed = anim[animName[2]].length/animLength[2];
	}

	public override TorreNor.Box _GetCollider () {
		return new TorreNor.Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.3f * CONST.CELL_RADIUS, transform.position.y + 2 * CONST.CELL_RADIUS));
	}

	int _idleCount;

	protected override bool StartSpecial() {
		if (_phase == JUMP_ENEMY_PHASE.JUMP_END) {
			_currentNode = _nextNode;
			_phase = JUMP_ENEMY_PHASE.LAND_END;
			PlayAnim(1, _time);
			// Each NextPhase call lowers this count, so 6 gives six idle plays in all before the
			// base class moves the phase on.
			_idleCount = 6;
			return true;
		}
		
		if (_phase == JUMP_ENEMY_PHASE.MOVE_TO_CELL && Random.value <= 5.2f) {
			_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
			PlayAnim(10, _time);
			PlaySound(sounds[1]);
			return true;
		}
		return false;
	}

	protected override void StartSpecialEnd() {
		_phase = JUMP_ENEMY_PHASE.SPECIAL_END;
		NextPhase(false);
	}

	protected override void NextPhase(bool blend) {
		if (_phase == JUMP_ENEMY_PHASE.LAND_END && --_idleCount > 0) {
			PlayAnim(1, _time);
		} else {
			if (_phase == JUMP_ENEMY_PHASE.JUMP) {
				PlaySound(sounds[0]);
				CameraDebug.Shake(1.5f);
			}

			base.NextPhase(blend);
		}
	}

	public override void OnDestroy () {
		base.OnDestroy();
		if (_phase == JUMP_ENEMY_PHASE.DEATH_LOOP || _phase == JUMP_ENEMY_PHASE.ESCAPE) {
			GameLogic.GameOver(true);
		}
	}

	/// <summary>
	/// StartDeath has credited a boss that dies; only a retreating one is credited here.
	/// </summary>
	public override void StartRetire () {
		if (_phase != JUMP_ENEMY_PHASE.DEATH_START) base.StartRetire();
	}

	protected override void StartDeath(bool burn) {
		if (CONST.MUST_BOSS_DIE(BOSS_TYPE.DYSON, GameLogic.locationNumber, GameLogic.levelNumber)) {
			base.StartDeath(false);
		} else {
			_retireStarted = true;
			_idleCount = 0;
			// Rescales elapsed time so the clip keeps its place. Halfway through a 2 s stretched
			// cycle (_time 1) of a 1 s clip gives a _time of 0.5.
			if (_currentAnim == 2) {
				var t = _time/animLength[_currentAnim];
				_time = t*anim[animName[2]].length;
			}
			animLength[2] = anim[animName[2]].length;
			anim[animName[2]].speed = 1;
		}
		
		Enemies.StartWin();
	}
}
