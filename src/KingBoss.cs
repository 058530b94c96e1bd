/*
 * A stationary boss run by a phase machine. Whenever the current clip finishes, PhaseUpdate calls
 * NextPhase, which chooses the next KING_PHASE from countdown counters and random rolls and plays
 * the clip whose index equals that phase. ApplyDamage can turn aiming into a miss or idling into a
 * wound, or queue a wound for the next return to idle. It also shifts the mesh texture at 75% and
 * 25% health. When locationNumber is negative the counts are smaller, and the king starts 100
 * units up, disabled, and falls into place once enabled.
 */
using UnityEngine;

public class KingBoss : DefaultBoss {
	public AudioClip[] sounds;

	bool mustFall;

	private KING_PHASE _phase = KING_PHASE.NO;
	/// <summary>
	/// The order must match KING_PHASE, because PlayAnim((int)_phase) picks the clip by phase
	/// value. Index 13 reuses "idle" for the fall.
	/// </summary>
	protected static readonly string[] _animName = new string[]{"idle", "idle2","idle3", "idle4", "spc","attack_start","attack_loop","attack_end1a","attack_end1b","attack_end2","death_start","death_end","retire", "idle"};
	protected override string[] animName {
		get { return _animName; }

	}
	public override void Init () {
		base.Init();
		animLength = new float[14];
		for(int i = 0; i < 14; i++) {
			// A missing clip gets length 0, so PhaseUpdate moves past it on the next update.
			if (anim[animName[i]]) animLength[i] = anim[animName[i]].length;
			else animLength[i] = 0;
		}
		// This is the number of idle loops before the next action. For a negative location it is 1
		// + int(value*3), which is 1 to 3 for value below 1; otherwise it is 2 + int(value*4),
		// which is 2 to 5.
		_idleLoopCount = (GameLogic.locationNumber < 0 ? 1 : 2) + (int)(Random.value * (1 + (GameLogic.locationNumber < 0 ? 3 : 5) - (GameLogic.locationNumber < 0 ? 1 : 2)));
		_specialCount = GameLogic.locationNumber < 0 ? 1 : 3;
		_aimCount = GameLogic.locationNumber < 0 ? 2 : 4;
		_deathLoopCount = GameLogic.locationNumber < 0 ? 2 : 2;
		NextPhase();
	}

	public override void Start() {
		base.Start();
		mustFall = GameLogic.locationNumber < 0 ;
		if (mustFall) {
			// While disabled the king does not update. OnEnable begins the fall when the object is
			// enabled again.
			enabled = false;
			transform.position += Vector3.up * 100;
		}
	}

	public void OnEnable() {
		if (mustFall) {
			mustFall = false;
			PlayAnim(13, _time=0);
			_phase = KING_PHASE.FALL;
		}
	}

	float[] _percent = new float[] { 0.75f, 0.25f };
	
	int _idleLoopCount;
	int _specialCount;
	int _aimCount;
	int _deathLoopCount;


	protected override void PhaseUpdate () {
		if (_phase == KING_PHASE.FALL) {
			// The row argument moves linearly from 4-20 = -16 at the start of the clip to 4 at its
			// end.
			transform.position = new Vector3(PathClass.XToCellCenterX(10.75f),PathClass.YToCellBottomY(4-20*(1-_time/animLength[_currentAnim])),0.6f);
		}
		if (_time >= animLength[_currentAnim]) {
			// Carrying the overshoot over keeps timing continuous into the next clip.
			_time = _time - animLength[_currentAnim];
			NextPhase();
		}
	}

	void NextPhase() {
		switch (_phase) {
			case KING_PHASE.NO:
				_phase = KING_PHASE.IDLE;
				break;
			case KING_PHASE.IDLE:
				if (WasWounded()) {
					_phase = KING_PHASE.WOUND;
					PlaySound(sounds[2]);
				} else {
					var value = Random.value;
					// An action happens only when the idle count runs out. Every _specialCount-th
					// action is a special or an aim; the others are a cry or a jump at even odds.
					if (--_idleLoopCount <= 0) {
						_idleLoopCount = (GameLogic.locationNumber < 0 ? 1 : 2) + (int)(Random.value * (1 + (GameLogic.locationNumber < 0 ? 3 : 5) - (GameLogic.locationNumber < 0 ? 1 : 2)));
						if (--_specialCount <= 0) {
							_specialCount = GameLogic.locationNumber < 0 ? 1 : 3;
							// For a negative location, the special needs a roll above 0.9, so
							// aiming wins about 90% of the time; elsewhere the cut-off is 0.6.
							_phase = value > (GameLogic.locationNumber < 0 ? 0.9f : 0.6f) ? KING_PHASE.SPECIAL : KING_PHASE.AIM_START;
							if (_phase == KING_PHASE.SPECIAL) PlaySound(sounds[5]);
						} else {
							_phase = value < 0.5f ? KING_PHASE.CRY : KING_PHASE.JUMP;
							if (_phase == KING_PHASE.CRY)	PlaySound(sounds[0]);
							else PlaySound(sounds[1]);
						}
						
					}
				}
				break;
			case KING_PHASE.CRY:
				ReturnToIdle();
				break;
			case KING_PHASE.JUMP:
				ReturnToIdle();
				break;
			case KING_PHASE.WOUND:
				// Resets the wound baseline, so the next wound needs new damage.
				_prevHealth = _health;
				ReturnToIdle();
				break;
			case KING_PHASE.SPECIAL:
				Quake();
				ReturnToIdle();
				break;
			case KING_PHASE.AIM_START:
				_phase = KING_PHASE.AIM_LOOP;
				_prevHealth = _health;
				break;
			case KING_PHASE.AIM_LOOP:
				// The aim loop plays _aimCount times (2 or 4) before the shot.
				if (--_aimCount <= 0) {
					_aimCount = GameLogic.locationNumber < 0 ? 2 : 4;
					_phase = KING_PHASE.ATTACK_START;
				}
				break;
			case KING_PHASE.ATTACK_START:
				Shot();
				PlaySound(sounds[3]);
				_phase = KING_PHASE.ATTACK_END;
				break;
			case KING_PHASE.ATTACK_END:
				ReturnToIdle();
				break;
			case KING_PHASE.MISS:
				ReturnToIdle();
				break;
			case KING_PHASE.DEATH_START:
				if (--_deathLoopCount <= 0) {
					_phase = KING_PHASE.DEATH_END;
					PlaySound(sounds[7]);
				} else PlaySound(sounds[6]);
				break;
			case KING_PHASE.DEATH_END:
			case KING_PHASE.RETIRE:
				// Returns before PlayAnim, so no clip starts after GameOver.
				GameLogic.GameOver(true);
				return;
			case KING_PHASE.ALL:
				Debug.LogError("CRITICAL ERROR!!!!");
				break;
			case KING_PHASE.FALL:
				CameraDebug.Shake();
				_phase = KING_PHASE.IDLE;
			    transform.position = new Vector3(PathClass.XToCellCenterX(10.75f),PathClass.YToCellBottomY(4),0.6f);
				var f = (GameObject)Instantiate(Prefabs.fertelizerEffect[2]);
				f.transform.parent = transform;
				f.transform.position = transform.position;
				f.transform.localPosition -= 0.33f * Vector3.forward ;
				break;
		}

		PlayAnim((int)_phase, _time);
	}

	void ReturnToIdle() {
		if (WasWounded()) {
			_phase = KING_PHASE.WOUND;
			PlaySound(sounds[2]);
		} else {
			_phase = KING_PHASE.IDLE;
		}
	}

	bool _wasWounded;
	/// <summary>
	/// Reads and clears the queued wound flag, so a wound queued during a busy phase plays once.
	/// </summary>
	bool WasWounded() {
		if (_wasWounded) {
			_wasWounded= false;
			return true;
		}
		return false;
	}

	void Quake() {
		GameLogic.Quake();
	}


	public Transform bulletPosition;
	public KingBullet bulletPrefab;
	void Shot() {
		var gr = (KingBullet)Instantiate(bulletPrefab);
		gr.transform.position = bulletPosition.position;
		gr.transform.rotation = bulletPosition.rotation;
		// Parented to the king's parent rather than the king itself.
		gr.transform.parent = transform.parent;
		gr.Shot();
	}

	int _dmg;
	float _prevHealth;
	public override void ApplyDamage(float value, bool burn) {
		base.ApplyDamage(value, false);
		if (_health <= 0 || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;

		// On the first damage the baseline starts at full health.
		if (_prevHealth <= 0) _prevHealth = _healthMax;
		
		if (_phase == KING_PHASE.AIM_LOOP) 
		{
			// With a _healthMax of 1000 and a baseline of 900, falling to 850 (a 5% drop) while
			// aiming cancels the shot with a miss.
			if ((_prevHealth - _health)/_healthMax >= (GameLogic.locationNumber < 0 ? 0.05f : 0.05f)) {
				_phase = KING_PHASE.MISS;
				_time = 0;
				PlayAnim((int)_phase, _time);
				_prevHealth = _health;
				PlaySound(sounds[4]);
			}
		} else if ((_prevHealth - _health)/_healthMax >= (GameLogic.locationNumber < 0 ? 0.05f : 0.15f)) {
			if (_phase == KING_PHASE.IDLE) {
				_phase = KING_PHASE.WOUND;
				_time = 0;
				PlayAnim((int)_phase, _time);
				PlaySound(sounds[2]);
			} else {
				_wasWounded = true;
			}
		}
		
		// Each threshold calls ChangeState once as health falls past it.
		if (_dmg < _percent.Length && _health/_healthMax < _percent[_dmg]) {
			++_dmg;
			ChangeState();
		}
	}

	protected override void ChangeState() {
		if (!smr) return;
		var mesh = (Mesh)Instantiate(smr.sharedMesh);
		var uv = mesh.uv;
		// Vertices used by submesh 1 keep their UVs. All others shift a quarter of the texture to
		// the right on a cloned mesh.
		var indices = mesh.GetIndices(1);
		for(var i = 0; i < uv.Length; i++) {
			if (System.Array.IndexOf(indices,i) < 0) uv[i] = uv[i] + Vector2.right * 0.25f;
		}
		mesh.uv = uv;
		smr.sharedMesh = mesh;
	}

	protected override void Death () {
		CameraDebug.Shake();
		if (CONST.MUST_BOSS_DIE(BOSS_TYPE.KING, GameLogic.locationNumber, GameLogic.levelNumber)) {
			_phase = KING_PHASE.DEATH_START;
		} else {
			_phase = KING_PHASE.RETIRE;
		}
		PlayAnim((int)_phase, _time);
		PlaySound(sounds[6]);
	}


	public override TorreNor.Box _GetCollider () {
		// The collider's height follows the phase, and the wound pose reaches 1.5 cell radii to
		// the left.
		if (_phase == KING_PHASE.JUMP) {
			return new TorreNor.Box(new Vector2(transform.position.x - 0.7f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 2.5f * CONST.CELL_RADIUS));
		} else if (_phase == KING_PHASE.CRY) {
			return new TorreNor.Box(new Vector2(transform.position.x - 0.7f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 2.4f * CONST.CELL_RADIUS));
		} else if (_phase == KING_PHASE.WOUND) {
			return new TorreNor.Box(new Vector2(transform.position.x - 1.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 2.1f * CONST.CELL_RADIUS));
		} else {
			return new TorreNor.Box(new Vector2(transform.position.x - 0.7f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.8f * CONST.CELL_RADIUS));
		}	
	}
}
