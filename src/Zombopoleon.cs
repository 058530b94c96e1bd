/*
 * A stationary boss that repeats reload clips and, after a set number of them, picks a special
 * action: one of two non-attack specials, a misfire that drops a bullet, or one of two real shots.
 * PhaseUpdate calls NextPhase whenever the current clip finishes. NextPhase stops the star
 * particles, moves to the next ZOMBOPOLEON_PHASE and plays the clip at that index. _charged is set
 * during reloading and cleared after a shot or misfire. ApplyDamage shifts the mesh UVs at 75% and
 * 25% health, and Death ends in GameOver through a death or retire clip.
 */
using UnityEngine;

public class Zombopoleon : DefaultBoss {
	
	public AudioClip[] sounds;

	bool _charged;
	
	private ZOMBOPOLEON_PHASE _phase = ZOMBOPOLEON_PHASE.NO;
	/// <summary>
	/// The order must match ZOMBOPOLEON_PHASE, since the phase value is the clip index.
	/// </summary>
	protected static readonly string[] _animName = new string[]{"idle_start", "idle_loop", "idle_end", "idle2","idle4","idle3_start","idle3_end","at_start", "at_end", "at2_start", "at2_end", "death", "retire"};
	protected override string[] animName {
		get { return _animName; }
	}
	public override void Init () {
		base.Init();
		animLength = new float[13];
		for(int i = 0; i < 13; i++) {
			if (anim[animName[i]]) animLength[i] = anim[animName[i]].length;
			else animLength[i] = 0;
		}
		// Gives 8 to 12 reload loops before each special, for Random.value below 1.
		_reloadLoopCount = 8 + (int)(Random.value * 5);
		_specialCount = 8;
		NextPhase();
	}

	public Transform ball;
	public ParticleSystem stars;

	float[] _percent = new float[] { 0.75f, 0.25f };

	int _reloadLoopCount;
	int _specialCount;

	protected override void PhaseUpdate () {
		if (_time >= animLength[_currentAnim]) {
			_time = _time - animLength[_currentAnim];
			NextPhase();
		}

		// Sets the ball's scale to zero on every update while _charged holds.
		if (_charged) ball.localScale = Vector3.zero;
	}

	void NextPhase() {
		// The stars last for a single phase; StartSpecial turns them on again for the phases that
		// use them.
		stars.Stop();

		switch (_phase) {
		case ZOMBOPOLEON_PHASE.NO:
			StartReload();
			break;
		case ZOMBOPOLEON_PHASE.RELOAD_START:
			ReloadLoop();
			_charged = true;
			break;
		case ZOMBOPOLEON_PHASE.RELOAD_LOOP:
			ReloadEnd();
			break;
		case ZOMBOPOLEON_PHASE.RELOAD_END:
			StartSpecial();
			break;
		case ZOMBOPOLEON_PHASE.SPECIAL_1:
			StartReload();
			break;
		case ZOMBOPOLEON_PHASE.SPECIAL_2:
			StartReload();
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_MISS_START:
			Miss();
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_MISS_END:
			_charged = false;
			_phase = ZOMBOPOLEON_PHASE.SPECIAL_2;
			PlaySound(sounds[2]);
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_1_START:
			Shot();
			// Adding 1 relies on each _END phase directly following its _START in the enum.
			_phase = _phase + 1;
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_1_END:
			StartReload();
			_charged = false;
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_2_START:
			Shot();
			_phase = _phase + 1;
			break;
		case ZOMBOPOLEON_PHASE.ATTACK_2_END:
			StartReload();
			_charged = false;
			break;
		case ZOMBOPOLEON_PHASE.DEATH:
		case ZOMBOPOLEON_PHASE.RETIRE:
			GameLogic.GameOver(true);
			return;
		case ZOMBOPOLEON_PHASE.ALL:
			Debug.LogError("CRITICAL ERROR!!!!");
			break;
		}

		PlayAnim((int)_phase, _time);
	}

	void StartReload() {
		_phase = ZOMBOPOLEON_PHASE.RELOAD_START;
	}
	
	void ReloadLoop() {
		_charged = true;
		_phase = ZOMBOPOLEON_PHASE.RELOAD_LOOP;
	}
	
	void ReloadEnd() {
		// Once the loops run out, RELOAD_END leads into StartSpecial. Otherwise the loop clip
		// plays again.
		if (--_reloadLoopCount <=0 ) {
			_reloadLoopCount = 8 + (int)(Random.value * 5);
			_phase = ZOMBOPOLEON_PHASE.RELOAD_END;
		} else {
			_phase = ZOMBOPOLEON_PHASE.RELOAD_LOOP;
		}
	}

	void StartSpecial() {
		var value = Random.value;
		// Every eighth special is a real attack, split evenly between the two shots. The rest
		// divide into thirds.
		if (--_specialCount <= 0) {
			_specialCount = 8;
			_phase = value < 0.5f ? ZOMBOPOLEON_PHASE.ATTACK_1_START : ZOMBOPOLEON_PHASE.ATTACK_2_START;
			if (_phase == ZOMBOPOLEON_PHASE.ATTACK_1_START) stars.Play();
			return;
		}
		if (value < 0.3333) {
			_phase = ZOMBOPOLEON_PHASE.SPECIAL_1;
			PlaySound(sounds[0]);
		} else if (value < 0.6666) {
			_phase = ZOMBOPOLEON_PHASE.SPECIAL_2;
			PlaySound(sounds[2]);
		} else {
			_phase = ZOMBOPOLEON_PHASE.ATTACK_MISS_START;
			stars.Play();
			PlaySound(sounds[1]);
		}
	}

	void Miss() {
		// If the idle3_end clip is missing (length 0), the misfire goes straight back to
		// reloading.
		if (animLength[6] > 0) {
			_phase = ZOMBOPOLEON_PHASE.ATTACK_MISS_END;
		} else {
			StartReload();
		}
		// The dropped bullet starts at the muzzle effect and is parented beside the boss rather
		// than under it.
		var b =  (ZombopoleonBullet)Instantiate(bullet);
		b.transform.position = boomFx.transform.position;
		b.transform.parent = transform.parent;
		b.Fall();

	}

	public AudioSource boomSound;
	public ParticleEmitter boomFx;
	public ZombopoleonBullet bullet;
	void Shot() {
		boomSound.Play();
		boomFx.Emit();
		var b = (ZombopoleonBullet)Instantiate(bullet);
		b.transform.position = boomFx.transform.position;
		b.transform.parent = transform.parent;
		b.Shot();
	}

	protected override void Death () {
		CameraDebug.Shake();
		if (CONST.MUST_BOSS_DIE(BOSS_TYPE.ZOMBOPOLEON, GameLogic.locationNumber, GameLogic.levelNumber)) {
			_phase = ZOMBOPOLEON_PHASE.DEATH;
		} else {
			_phase = ZOMBOPOLEON_PHASE.RETIRE;
		}
		PlayAnim((int)_phase, _time);
	}

	int _dmg;
	public override void ApplyDamage(float value, bool burn) {
		base.ApplyDamage(value, false);
		if (_health <= 0 || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;
		// Each of the 75% and 25% thresholds triggers one shift. After both, every UV has moved
		// half the texture width to the right.
		if (_dmg < _percent.Length && _health/_healthMax < _percent[_dmg]) {
			++_dmg;
			if (!smr) return;
			// The shift is applied to a copy of the shared mesh, which is then assigned back to
			// the renderer.
			var mesh = (Mesh)Instantiate(smr.sharedMesh);
			var uv = mesh.uv;
			for(var i = 0; i < uv.Length; i++) {
				uv[i] = uv[i] + new Vector2(0.25f, 0);
			}
			mesh.uv = uv;
			smr.sharedMesh = mesh;
		}
	}

	public override TorreNor.Box _GetCollider() {
		return new TorreNor.Box(new Vector2(transform.position.x - 1 * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 2 * CONST.CELL_RADIUS));
	}
	
}
