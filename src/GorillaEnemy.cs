/*
 * Gorilla enemy that arrives on a liana, either swinging in (small) or sliding down (big). It
 * jumps to a row, attacks a fertilizer, then arcs to another row and leaves. Phase values double
 * as animation indices. PhaseUpdate calls NextPhase when the current animation ends; otherwise it
 * places the body along the phase's path, using k = _time / length. _target selects the row: 0 or
 * 1 mark attack rows, and 2 means escape, with the object destroyed when that arc ends. The big
 * variant is detected by having a special-start clip, and it loops a special animation before
 * attacking.
 */
using UnityEngine;

public class GorillaEnemy : BaseEnemy
{
	public Liana liana;
	protected GORILLA_PHASE _phase = GORILLA_PHASE.NO;
	
	Vector3 _startPosition = Vector3.zero;
	
	bool _isBig = false;
	int _target;
	
	int _moveLoopCount;
	int _moveLoopTotalCount;
	
	int _specialLoopCount; // 5

	protected static readonly string[] _animName = new string[]{"mov", "jump_start", "jump_end", "change", "spc_start", "spc_loop", "at_start", "at_end", "death", "death2", "death_loop"};
	
	protected override string[] animName
	{
		get
		{
			return _animName;
		}
	}

	public AudioClip jumpEndSound;
	public AudioClip specSound;

	public bool isBig
	{
		get
		{
			return _isBig;
		}
	}
	
	public override void Init()
	{
		base.Init();

		animLength = new float[animName.Length];
		for(int i=0; i<animName.Length; i++)
		{
			if(anim[animName[i]])
				animLength[i] = anim[animName[i]].length;
			else
				animLength[i] = 0;
		}

		// Only the big variant has a special-start clip, so its presence decides the variant.
		_isBig = animLength[(int)GORILLA_PHASE.SPECIAL_START] > 0;
		_health = _healthMax = _isBig ? 10f : 9f;

		// Shortens the move loop by the difficulty multiplier and speeds the clip to fit; for
		// example, a 2 s clip with multiplier 1.25 becomes 1.6 s at speed 1.25.
		animLength[(int)GORILLA_PHASE.MOVE] /= CONST.OTHER_SPEED_MUL[APvDZ_Progress.complexity+2];
		anim[_animName[(int)GORILLA_PHASE.MOVE]].speed = anim[_animName[(int)GORILLA_PHASE.MOVE]].length/animLength[(int)GORILLA_PHASE.MOVE];
	}
	
	public override void Appearance()
	{
		transform.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;
		// A placeholder position; the first MOVE update in PhaseUpdate overwrites it.
		transform.position = Vector3.right*20f;
		EnemyDepthSort.AddFly(transform);
		StartMove();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		EnemyDepthSort.RemoveFly(transform);
	}
	
	protected virtual void StartMove()
	{
		_phase = GORILLA_PHASE.MOVE;
		
		_time = 0f;
		// Small gorillas move for 4 loops and big ones for 3, divided by speedScale and rounded;
		// with speedScale 2, a small gorilla gets 2 loops, and the count is never below 1.
		_moveLoopTotalCount = _moveLoopCount = Mathf.Max(Mathf.RoundToInt((_isBig ? 3 : 4)/speedScale), 1);
		PlayAnim((int)_phase, _time);
	}
	

	protected override void PhaseUpdate()
	{
		// DEATH_LOOP never advances, so the fall in the else branch runs until the body leaves the
		// screen.
		if(_time >= animLength[_currentAnim] && _phase != GORILLA_PHASE.DEATH_LOOP)
		{
			if(_phase == GORILLA_PHASE.DEATH_START || _phase == GORILLA_PHASE.DEATH_START_2)
			{
				_phase = GORILLA_PHASE.DEATH_LOOP;
				PlayAnim((int)_phase, 0);
				return;
			}
			else 
			{
				_time -= animLength[_currentAnim];
				NextPhase();
			}
		}
		else
		{
			float k = _time/animLength[_currentAnim];
			switch(_phase)
			{
			case GORILLA_PHASE.MOVE:
				if(_isBig)
				{
					// The value k falls from 1 to 0 across all loops; with 4 loops, the first loop
					// covers 1 to 0.75. The big gorilla descends 6 cell heights to cell (3,4).
					k = (_moveLoopCount - k)/_moveLoopTotalCount;
					Vector3 p = PathClass.XYToCellBottom(3f, 4f) + 6f*k*Vector3.up*CONST.CELL_SIZE.y;
					p.z = transform.position.z;
					transform.position = p;
				}
				else
				{
					k = (_moveLoopCount - k)/_moveLoopTotalCount;
					// The angle runs from π/3 down to 0. At a = 0, the offset up + (0,-1) is zero,
					// so the swing ends exactly on cell (5,4), with rotation going from 60° to 0°.
					float a = k*Mathf.PI/3f;
					Vector3 p = PathClass.XYToCellBottom(5f, 4f) + 10f*(Vector3.up + new Vector3(Mathf.Sin(a), -Mathf.Cos(a), 0))*CONST.CELL_RADIUS;
					p.z = transform.position.z;
					transform.position = p;
					
					Vector3 e = transform.eulerAngles;
					e.z = a * Mathf.Rad2Deg;
					transform.eulerAngles = e;
				}
				break;
			case GORILLA_PHASE.JUMP_START:
				// Straight-line jump to cell (2.25,4), keeping the original z.
				transform.position = (1f-k)*_startPosition + k*(PathClass.XYToCellBottom(2.25f, 4f) + Vector3.forward*_startPosition.z);
				break;
			case GORILLA_PHASE.JUMP_END:
				break;
			case GORILLA_PHASE.CHANGE:
				// Arc to row (_target-1)*3+6, which is 6 for target 1 and 9 for target 2; the lift
				// k(1-k)*3 peaks at 0.75 cell heights when k = 0.5.
				transform.position = (1f-k)*_startPosition + k*(PathClass.XYToCellBottom(2.25f, (_target - 1)*3 + 6) + Vector3.forward*_startPosition.z) + k*(1f-k)*CONST.CELL_SIZE.y*3f*Vector3.up;
				break;
			case GORILLA_PHASE.SPECIAL_START:
				break;
			case GORILLA_PHASE.SPECIAL_LOOP:
				break;
			case GORILLA_PHASE.ATTACK_START:
				break;
			case GORILLA_PHASE.ATTACK_END:
				break;
			case GORILLA_PHASE.DEATH_START:
			case GORILLA_PHASE.DEATH_START_2:
			case GORILLA_PHASE.DEATH_LOOP:
				// Position grows with _time squared from where death began; the object is
				// destroyed once it is at or below row 9's centre.
				transform.position = _startPosition + CONST.GRAVITY*0.5f*CONST.CELL_SIZE.y*_time*_time;
			
				if(transform.position.y <= PathClass.YToCellCenterY(9f))
				{
					Destroy(gameObject);
				}
				break;
			}
		}
	}
	
	void NextPhase()
	{
		switch(_phase)
		{
		case GORILLA_PHASE.MOVE:
			if(--_moveLoopCount <= 0)
			{
				_startPosition = transform.position;
				_phase = GORILLA_PHASE.JUMP_START;
				// The liana is handed to the parent and enabled, and it is dropped here so it is
				// released only once.
				if(liana != null)
				{
					liana.transform.parent = transform.parent;
					liana.enabled = true;
					liana = null;
				}
			}
			break;
		case GORILLA_PHASE.JUMP_START:
			// Lands on row 4+2*_target; _target starts at 0, giving row 4, and 1 gives row 6,
			// matching the CHANGE arc's end.
			_startPosition = transform.position = PathClass.XYToCellBottom(2.25f, 4f + _target*2f) + Vector3.forward*_startPosition.z;
			_phase = GORILLA_PHASE.JUMP_END;
			CameraDebug.Shake();
			PlaySound(jumpEndSound);
			break;
		case GORILLA_PHASE.JUMP_END:
			if(!_retireStarted)
			{
				// Attacks row 0 when possible; if both rows are open, the choice is a coin flip.
				// Otherwise it arcs to row 1.
				if(Fertilizer.CanAttack(0) && (!Fertilizer.CanAttack(1) || Random.value < 0.5f))
				{
					StartAttack();
				}
				else
				{
					_target = 1;
					_phase = GORILLA_PHASE.CHANGE;
					_startPosition = transform.position;
				}
			}
			else
			{
				StartEscape();
			}
			break;
		case GORILLA_PHASE.CHANGE:
			if(_target == 2)
			{
				// Target 2 is the escape arc, so finishing it removes the gorilla.
				Destroy(gameObject);
			}
			else if(!_retireStarted && Fertilizer.CanAttack(1))
			{
				StartAttack();
			}
			else
			{
				StartEscape();
			}
			break;
		case GORILLA_PHASE.SPECIAL_START:
			// The big gorilla loops its special animation 5 times before attacking.
			_specialLoopCount = 5;
			_phase = GORILLA_PHASE.SPECIAL_LOOP;
			break;
		case GORILLA_PHASE.SPECIAL_LOOP:
			if(--_specialLoopCount <= 0)
				_phase = GORILLA_PHASE.ATTACK_START;
			break;
		case GORILLA_PHASE.ATTACK_START:
			// Damage lands on the targeted row once the attack wind-up ends.
			Fertilizer.MakeDamage(_target);
			base.StartAttack();
			_phase = GORILLA_PHASE.ATTACK_END;
			break;
		case GORILLA_PHASE.ATTACK_END:
			// After any attack, the gorilla escapes by arcing to target 2.
			_target = 2;
			_phase = GORILLA_PHASE.CHANGE;
			break;
		case GORILLA_PHASE.DEATH_START:
			_phase = GORILLA_PHASE.DEATH_LOOP;
			break;
		case GORILLA_PHASE.DEATH_START_2:
			_phase = GORILLA_PHASE.DEATH_LOOP;
			break;
		case GORILLA_PHASE.DEATH_LOOP:
			break;
		}
		PlayAnim((int)_phase, _time);
	}
	
	void StartEscape ()
	{
		_target = 2;
		_phase = GORILLA_PHASE.CHANGE;
		_startPosition = transform.position;
	}

	public override void StartRetire ()
	{
		base.StartRetire();
		if(_isBig) GameLogic.AddPoints(358, "KILL BIG GORILLA");
		else GameLogic.AddPoints(275, "KILL GORILLA");
	}
	
	protected override void StartAttack()
	{
		if(_retireStarted)
		{
			StartEscape();
			return;
		}
		// Snaps to the attack cell for the current target before the attack phase starts.
		_startPosition = transform.position = PathClass.XYToCellBottom(2.25f, 4f + _target*2f) + Vector3.forward*_startPosition.z;
		if(_isBig)
		{
			_phase = GORILLA_PHASE.SPECIAL_START;
			PlaySound(specSound);
		}
		else
			_phase = GORILLA_PHASE.ATTACK_START;

	}
	
	protected override void StartDeath(bool burn)
	{
		base.StartDeath (burn);
		if(_isBig) GameLogic.AddPoints(358, "KILL BIG GORILLA");
		else GameLogic.AddPoints(275, "KILL GORILLA");

		// Dying while still on the liana uses the second death animation.
		if(_phase == GORILLA_PHASE.MOVE)
			_phase = GORILLA_PHASE.DEATH_START_2;
		else
			_phase = GORILLA_PHASE.DEATH_START;
		_startPosition = transform.position;
		_time = 0f;
		PlayAnim((int)_phase, _time);

		if(liana != null)
		{
			liana.transform.parent = transform.parent;
			liana.enabled = true;
			liana = null;
			if(BaseAmmo.ammo == 55)
			{
				APvDZ_Progress.IncParam(ACHIEVEMENT.CUT_LIANE);
			}
		}
	}
	
	public override TorreNor.Box _GetCollider()
	{
		if(_phase == GORILLA_PHASE.MOVE)
		{
			return new TorreNor.Box(
				new Vector2(transform.position.x - CONST.CELL_RADIUS*0.5f, transform.position.y), 
				new Vector2(transform.position.x + CONST.CELL_RADIUS*0.5f, transform.position.y + CONST.CELL_RADIUS*1.8f)
				);
		}
		else
		{
			return new TorreNor.Box(
				new Vector2(transform.position.x - CONST.CELL_RADIUS*0.4f, transform.position.y), 
				new Vector2(transform.position.x + CONST.CELL_RADIUS*0.4f, transform.position.y + CONST.CELL_RADIUS*1.2f)
				);
		}
	}
	
	public override bool CanCollide()
	{
		// Relies on enum order: collision applies only before ATTACK_END and while not escaping.
		return base.CanCollide () && _phase < GORILLA_PHASE.ATTACK_END && _target < 2;
	}
	
	public override bool CanEat()
	{
		// Relies on enum order: eating is possible only before the attack starts.
		return base.CanEat () && _phase < GORILLA_PHASE.ATTACK_START;
	}
	
	public override void StartEat()
	{
		base.StartEat();
		// Freezes the current clip while being eaten.
		anim[_animName[_currentAnim]].speed = 0;
		if(liana != null)
		{
			liana.transform.parent = transform.parent;
			liana.enabled = true;
			liana = null;
		}
	}
	
	public override bool PumpkinCollide(Node node)
	{
		// During the jump, special and attack phases, only node (2, 4+2*_target) collides.
		if((_phase >= GORILLA_PHASE.SPECIAL_START && _phase <= GORILLA_PHASE.ATTACK_END) || (_phase >= GORILLA_PHASE.JUMP_START && _phase <= GORILLA_PHASE.JUMP_END))
		{
			return node.x == 2 && node.y == (4f + _target*2f);
		}
		return false;
	}
}
