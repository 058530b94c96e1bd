/*
 * Dracula boss driven by a phase machine. When the current animation's length elapses, PhaseUpdate
 * calls NextPhase, which chooses the next phase and plays the animation whose index equals the
 * phase value. Plain idle repeats a random number of times before one of three idle variants plays
 * with a sound. Damage arrives only through ApplyDamageBoss, since ApplyDamage is empty. Death or
 * retire plays once, and the game ends when that animation finishes; the death path first spawns a
 * particle effect for one more animation.
 */
using UnityEngine;

public class Dracula : DefaultBoss
{
	protected static readonly string[] _animName = new string[]{"idle", "idle1", "idle2", "idle3", "idle4", "death", "escape", "retire"};
	
	protected override string[] animName
	{
		get
		{
			return _animName;
		}
	}
	
	int _idleLoopCount;
	
	public AudioClip[] sounds;

	DRACULA_PHASE _phase = DRACULA_PHASE.NO;

	public ParticleEmitter fx;

	int _dmg = 0;
	float[] _percent = {0.75f, 0.5f, 0.25f};

	public override void Init ()
	{
		base.Init ();
		
		// Eight entries, one per name in _animName.
		animLength = new float[8];
		for(int i=0; i<animName.Length; i++)
		{
			// A missing clip gets 0.5 seconds, so PhaseUpdate still waits before advancing.
			if(anim[animName[i]])
				animLength[i] = anim[animName[i]].length;
			else
				animLength[i] = 0.5f;
		}
		
		// Gives 6 to 11 idle loops, or 12 in the rare case Random.value returns exactly 1.
		_idleLoopCount = (6 + (int)(Random.value*6f));
		NextPhase();
	}

	protected override void PhaseUpdate()
	{
		if(_time >= animLength[_currentAnim])
		{
			// The overshoot is kept in _time and passed to PlayAnim, so the next animation starts
			// that far in.
			_time -= animLength[_currentAnim];
			NextPhase();
		}
	}
	
	void NextPhase()
	{
		float r;
		switch(_phase)
		{
		case DRACULA_PHASE.NO:
			_phase = DRACULA_PHASE.IDLE;
			break;
		case DRACULA_PHASE.IDLE:
			r = Random.value;
			if(--_idleLoopCount <= 0)
			{
				_idleLoopCount = (6 + (int)(Random.value*6f));
				// The value r splits into thirds; for example, r = 0.5 selects IDLE_2. Sound index
				// 2 is reserved for the IDLE_3 damage reaction.
				_phase = r < 0.33f ? DRACULA_PHASE.IDLE_1 : r < 0.66f ? DRACULA_PHASE.IDLE_2 : DRACULA_PHASE.IDLE_4;
				PlaySound(sounds[_phase == DRACULA_PHASE.IDLE_1 ? 0 : _phase == DRACULA_PHASE.IDLE_2 ? 1 : 3]);
			}
			break;
		case DRACULA_PHASE.IDLE_1:
			_phase = DRACULA_PHASE.IDLE;
			break;
		case DRACULA_PHASE.IDLE_2:
			_phase = DRACULA_PHASE.IDLE;
			break;
		case DRACULA_PHASE.IDLE_3:
			_phase = DRACULA_PHASE.IDLE;
			break;
		case DRACULA_PHASE.IDLE_4:
			_phase = DRACULA_PHASE.IDLE;
			break;
		case DRACULA_PHASE.DEATH:
			_phase = DRACULA_PHASE.DEATH_END;
			// The field is replaced by the spawned copy, placed at the boss's origin as a child.
			fx = (ParticleEmitter)Instantiate(fx);
			fx.transform.parent = transform;
			fx.transform.localPosition = Vector3.zero;
			break;
		case DRACULA_PHASE.DEATH_END:
		case DRACULA_PHASE.RETIRE:
			GameLogic.GameOver(true);
			// Returns early, so no further animation is played.
			return;
		case DRACULA_PHASE.ALL:
			Debug.LogError("CRITICAL ERROR!!!!");
			break;
		}
		PlayAnim((int)_phase, _time);
	}

	public override void ApplyDamage (float value, bool burn)
	{}

	public override void ApplyDamageBoss (float value)
	{
		base.ApplyDamage (value, false);

		if(_health <= 0f || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;

		if(_dmg < _percent.Length && (_health/_healthMax) < _percent[_dmg])
		{
			_dmg++;
			// The reaction interrupts only plain idle; a threshold passed during a variant is
			// still counted but shows nothing.
			if(_phase == DRACULA_PHASE.IDLE)
			{
				_phase = DRACULA_PHASE.IDLE_3;
				_time = 0f;
				PlayAnim((int)_phase, _time);
				PlaySound(sounds[2]);
			}
		}
	}
	
	protected override void Death()
	{
		Debug.Log("Dracula Death");
		if(CONST.MUST_BOSS_DIE(BOSS_TYPE.DRACULA, GameLogic.locationNumber, GameLogic.levelNumber))
			_phase = DRACULA_PHASE.DEATH;
		else
			_phase = DRACULA_PHASE.RETIRE;
		_time = 0f;
		PlayAnim((int)_phase, _time);
	}

	public override TorreNor.Box _GetCollider()
	{
		// The box is asymmetric: 0.7 radii to the left, 0.4 to the right, and 1.8 radii tall from
		// the feet.
		return new TorreNor.Box(
			new Vector2(transform.position.x - CONST.CELL_RADIUS*0.7f, transform.position.y), 
			new Vector2(transform.position.x + CONST.CELL_RADIUS*0.4f, transform.position.y + CONST.CELL_RADIUS*1.8f)
			);
	}
}
