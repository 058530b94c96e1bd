/*
 * Drives an enemy that enters the grid, either from a start node or by descending from above, then
 * walks cell to cell along shelf nodes, jumps between shelves, attacks a Fertilizer target, and
 * finally escapes or dies. PhaseUpdate runs every frame and places the enemy from _phase and the
 * played fraction of the current clip. When a clip's length has elapsed, it calls NextPhase, which
 * chooses the next phase and clip through the Start* helpers. The static list all keeps every live
 * enemy ordered by priority and then by row, and Sort turns that order into z depth. Slow, freeze
 * and burn effects apply only in some phases and change the walking clips' speeds.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpEnemy : BaseEnemy
{
    public int			priority;
	/// <summary>
	/// Back enemies use mirrored horizontal offsets, start from startNodes index 3 and up, and
	/// follow shelfNodes[3]. When their attack ends, they die and damage the boss.
	/// </summary>
	protected bool		_back;
	protected Node 		_currentNode;
	protected Node 		_nextNode;
	/// <summary>
	/// Index of the Fertilizer target aimed at; for front enemies it also selects which shelfNodes
	/// list to follow.
	/// </summary>
	protected int		_target;
	/// <summary>
	/// Seconds left of the burn death, counting down from 1; while it is positive, PhaseUpdate runs
	/// only the burn effect.
	/// </summary>
	protected float		_burnTime;
	Material			_burnMat;
	ParticleEmitter		_burnFX;

	/// <summary>
	/// Every live enemy, kept ordered by priority and then row by Add; each enemy's index sets its
	/// z in Sort.
	/// </summary>
	public static List<JumpEnemy> all = new List<JumpEnemy>();
	protected JUMP_ENEMY_PHASE	_phase				= JUMP_ENEMY_PHASE.NO;
	Vector3						_startDeathPosition	= Vector3.zero;
	Vector3						_startDeathVelocity	= Vector3.zero;
	/// <summary>
	/// Clip names indexed by JUMP_ENEMY_ANIM values. A clip missing from the Animation gets length
	/// 0 in Init, and later steps test for that to skip it.
	/// </summary>
	static protected readonly string[] _animName = {	"land_loop",	// 00	// prepare to appear
														"land_end",		// 01	// start appearance
														"mov",			// 02	// move
														"jump_start",	// 03	// start jump
														"jump",			// 04	// jump
														"jump_end",		// 05	// finish jump
														"mov2",			// 06	// move when frozen
														"jump_start2",	// 07
														"jump2",		// 08
														"jump_end2",	// 09
														"spc_start",	// 10	// start special
														"spc_end",		// 11	// finish special
														"at",			// 12	// start attack
														"at_loop",		// 13	// after attack
														"at2",			// 14
														"at_loop2",		// 15
														"death",		// 16	// start death
														"death_loop",	// 17	// after death
														"death2",		// 18
														"death_loop2",	// 19
													};

	/// <summary>
	/// 255 means no front start position has been chosen yet; otherwise it holds the last position
	/// used (0 to 2), so the next one can differ.
	/// </summary>
	static int _prevStartPosition = 255;
	/// <summary>
	/// Back enemies alternate between start positions 0 and 1, beginning with 1.
	/// </summary>
	static int _prevBackStartPosition = 0;

	public static void Add(JumpEnemy enemy)
    {
        Add(enemy, true);
    }
    /// <summary>
    /// Row used for list ordering, so _currentNode must be set before the enemy is added to all.
    /// </summary>
    public override int GetY()
    {
        return _currentNode.y;
    }

    /// <summary>
    /// Front scans from the end and inserts after the last enemy that has row and priority both at
    /// or below the new one's, or a lower priority. Back scans from the start and inserts before
    /// the first enemy at or past it. Example: list A(p0,y2), B(p0,y5), C(p1,y1); a new p0,y3 enemy
    /// goes between A and B either way. On exact ties, front goes after the equal enemies and back
    /// goes before them.
    /// </summary>
    public static void Add(JumpEnemy enemy, bool front)
	{
        if (front)
        {
            int i;
			for (i = all.Count - 1; i >= 0; i--)
			{
                JumpEnemy e = all[i];
                if ((e.GetY() <= enemy.GetY() && e.priority <= enemy.priority) || e.priority < enemy.priority)
                    break;
			}
			all.Insert(i+1, enemy);
		}
		else
		{
			int i;
			for ( i = 0; i < all.Count; i++)
			{
				JumpEnemy e = all[i];
                if ((e.GetY() >= enemy.GetY() && e.priority >= enemy.priority) || e.priority > enemy.priority)
                    break;
			}
			all.Insert(i, enemy);
		}
		// Every z is reassigned, because insertion shifts the indices of later enemies.
		Sort();
	}

	public static void Remove(JumpEnemy enemy)
	{
		all.Remove(enemy);
	}

	/// <summary>
	/// Stops the burn particles and frees the Material that StartDeath created for the burn.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		Remove(this);
		if(_burnFX != null)
		{
			_burnFX.emit = false;
		}
		if(_burnMat != null) Destroy(_burnMat);
	}
	
	static void Sort()
	{
		for(int i = 0; i < all.Count; i++)
		{
			JumpEnemy enemy = all[i];
			Vector3 p = enemy.transform.position;
			// Each later entry sits 0.1 lower in z, e.g. index 3 at z -0.3, so list order becomes
			// depth order.
			p.z = -0.1f * i;
			enemy.transform.position = p;
		}
	}
	
	/// <summary>
	/// Removing first keeps Add from comparing the enemy with itself or leaving a duplicate entry.
	/// </summary>
	void Resort(bool front)
	{
		Remove(this);
		Add(this, front);
	}

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Init()
	{
		base.Init();
		// One length per clip name; missing clips stay 0 so checks such as animLength[...] <= 0
		// can skip them.
		animLength = new float[animName.Length];
		for(int i = 0; i < 20; i++)
		{
			if(anim[animName[i]])
			{
				animLength[i] = anim[animName[i]].length;

				switch((JUMP_ENEMY_ANIM)i)
				{
				case JUMP_ENEMY_ANIM.JUMP:
				case JUMP_ENEMY_ANIM.JUMP_2:
					// Jump clips are forced to last 0.6 s with a matching speed, e.g. a 1.2 s clip
					// plays at speed 2.
					animLength[i] = 0.6f;
					anim[animName[i]].speed = anim[animName[i]].length / animLength[i];
					break;
				}
			}
			else
			{
				animLength[i] = 0;
			}
		}

		// Random.value * 2, truncated, gives the starting target index.
		_target = (int)(Random.value * 2);
	}

	/// <summary>
	/// Walking clips play faster by speedScale while their stored lengths shrink by the same
	/// factor, so phase timing matches playback: a 1 s clip with speedScale 2 lasts 0.5 s at speed
	/// 2. This reads animLength, so Init must have run first.
	/// </summary>
	public void Start() 
	{
		JUMP_ENEMY_ANIM[] anims = { JUMP_ENEMY_ANIM.MOVE, JUMP_ENEMY_ANIM.MOVE_2 };
		foreach(JUMP_ENEMY_ANIM a in anims)
		{
			if(anim[animName[(int)a]])
			{
				animLength[(int)a] /= speedScale;
				anim[_animName[(int)a]].speed *= speedScale;
			}
		}
	}
	
	/// <summary>
	/// Front enemies pick a start position (0 to 2) that differs from the previous one. A draw of 0
	/// or 1 is shifted to 1 or 2 after 0, to 0 or 2 after 1, and kept as is after 2. Example:
	/// previous 1 and a draw of 1 gives 1 * 2 = 2.
	/// </summary>
	public override void Appearance()
	{
		int position;
		if(!_back) 
		{
			if(_prevStartPosition == 255)
			{
				_prevStartPosition = (int)(Random.value * 3);
			}
			position = (int)(Random.value * 2);
			if(_prevStartPosition == 0) position++;
			else if(_prevStartPosition == 1) position *= 2;
			
			_prevStartPosition = position;
		}
		else 
		{
			// Flips between 0 and 1, and the chained assignment updates the shared static too.
			position = _prevBackStartPosition = 1 - _prevBackStartPosition;
		}
		Appearance(false, position);
	}
	
	public void Appearance(bool descent, int position)
	{
		// Back enemies use start nodes offset by 3; a descent does not use a start node.
		if(!descent) 	StartMoveInCell(Node.startNodes[position + (!_back ? 0 : 3)]);
		else			StartDescent(position);
		_time = 0;
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		// Parks the enemy far to the right until the first PhaseUpdate places it.
		transform.position = Vector3.right * 20.0f;
		// Added only after the node is set, because ordering reads GetY.
		Add(this);
	}

	protected override void PhaseUpdate()
	{
		// While burning, the phase machine is paused, and the enemy is destroyed once the 1 s burn
		// runs out.
		if(_burnTime > 0)
		{
			_burnTime -= Time.deltaTime;
			// With texture scale 1/3, the offset runs from 0.666 to 0 over the burn, sliding the
			// visible window down the burn texture.
			_burnMat.mainTextureOffset = new Vector2(0, 0.666f * _burnTime);
			
			var box	= GetCollider();
			// The flame tracks the burn edge. At _burnTime 1 it sits at the midpoint of the
			// collider's bottom edge, at 0 at the top, and halfway at 0.5; it stays 0.05 in front
			// of the enemy in z.
			_burnFX.transform.position 
				= 0.5f * (Vector3)((1.0f - _burnTime) * (box.topLeft + box.topRight)
						+ _burnTime * (box.bottomLeft + box.bottomRight))
						+ (transform.position.z - 0.05f) * Vector3.forward;
			
			if(_burnTime <= 0) Destroy(gameObject);
			return;
		}
		
		// ESCAPE has no timed end and finishes only when the enemy falls below row 9. Leftover
		// time carries into the next phase, so chained clips keep pace with frame time.
		if(_phase != JUMP_ENEMY_PHASE.ESCAPE && _time >= animLength[_currentAnim])
		{ 
			_time -= animLength[_currentAnim];
			NextPhase();
		}
		else
		{
			// v is the played fraction of the current clip, from 0 to 1, used to interpolate
			// positions.
			float v = _time / animLength[_currentAnim];
			
			switch(_phase)
			{
			// Positions are the cell's bottom point plus a quarter cell width, signed +1 for front
			// enemies and -1 for back ones.
			case JUMP_ENEMY_PHASE.LAND_START:
				// Grows from zero scale while sliding toward the next row.
				transform.localScale = Vector3.one * v * CONST.CHARACTER_SIZE_MULTIPLIER;
				transform.position = (1 - v) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3((!_back ? 1 : -1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z))
									+ v * (PathClass.NodeToCellBottom(_nextNode) + new Vector3((!_back ? 1 : -1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z));
				break;
			case JUMP_ENEMY_PHASE.LAND_LOOP:
				transform.position = (1 - v) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3((!_back ? 1 : -1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z))
									+ v * (PathClass.NodeToCellBottom(_nextNode) + new Vector3((!_back ? 1 : -1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z));
				// Removed if it falls below row 10 without finding a grid node.
				if(transform.position.y <= PathClass.YToCellCenterY(10))
				{
					Destroy(gameObject);
				}
				break;
			case JUMP_ENEMY_PHASE.MOVE_IN_CELL:
				// Walks across the cell from +0.25 to -0.25 cell width (mirrored for back
				// enemies). MOVE_TO_CELL then starts at -0.25 of this cell, so the path stays
				// continuous.
				transform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(CONST.CELL_SIZE.x * (0.25f - 0.50f * v) * (!_back ? 1 : -1), 0, transform.position.z);
				break;
			case JUMP_ENEMY_PHASE.MOVE_TO_CELL:
				transform.position = (1 - v) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z))
									+ v * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z));
				break;
			case JUMP_ENEMY_PHASE.JUMP_START:
				transform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z);
				break;
			// A straight line from the near side of this cell to the far side of the next, plus
			// 0.25 * GRAVITY.y * v * (v - 1). That term is 0 at both ends; with a negative
			// GRAVITY.y it lifts the path, peaking at v = 0.5 at -GRAVITY.y / 16 above the line.
			case JUMP_ENEMY_PHASE.JUMP:
				// http://en.wikipedia.org/wiki/Parabola
				transform.position = (1 - v) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z))
									+ v * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z))
									+ Vector3.up * 0.25f * CONST.GRAVITY.y * v * (v-1);
				break;
			case JUMP_ENEMY_PHASE.JUMP_END:
				transform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z);
				break;
			case JUMP_ENEMY_PHASE.SPECIAL_START:
				break;
			case JUMP_ENEMY_PHASE.SPECIAL_END:
				break;
			case JUMP_ENEMY_PHASE.CHANGE_START:
				// Target changes jump between end nodes on the +0.25 side, for front and back
				// enemies alike.
				transform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z); 
				break;
			case JUMP_ENEMY_PHASE.CHANGE:
				transform.position = (1 - v) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z))
									+ v * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z))
									+ Vector3.up * 0.25f * CONST.GRAVITY.y * v * (v-1);
				break;
			case JUMP_ENEMY_PHASE.CHANGE_END:
				transform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z); 
				break;
			case JUMP_ENEMY_PHASE.ESCAPE_START:
				transform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z); 
				break;
			case JUMP_ENEMY_PHASE.ESCAPE:
				// x grows by 2 cell widths per second, and y follows 8t(0.25 - t) cell heights. It
				// rises to a peak of 0.125 at t = 0.125, returns to the cell bottom at t = 0.25,
				// then keeps falling until destroyed below row 9.
				transform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3((0.25f + 2*_time) * CONST.CELL_SIZE.x, 8*_time * (0.25f-_time)*CONST.CELL_SIZE.y, transform.position.z); 
				if(transform.position.y <= PathClass.YToCellCenterY(9))
				{
					Destroy(gameObject);
				}
				break;
			case JUMP_ENEMY_PHASE.ATTACK_START:
				transform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (!_back ? 1 : -1), 0, transform.position.z);
				break;
			case JUMP_ENEMY_PHASE.ATTACK_LOOP:
				transform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z);
				break;
			case JUMP_ENEMY_PHASE.DEATH_START:
				// Free fall from the death start point: p0 + 0.5 * g * t^2.
				transform.position = _startDeathPosition + 0.5f * CONST.GRAVITY * _time * _time;
				break;
			case JUMP_ENEMY_PHASE.DEATH_LOOP:
				// Continues at the velocity reached at the end of the death clip, set in
				// NextPhase, so the fall speed does not jump.
				transform.position = _startDeathPosition + _startDeathVelocity * _time;
				if(transform.position.y <= PathClass.YToCellCenterY(9))
				{
					Destroy(gameObject);
				}
				break;
			}
		}
	}
	
	void NextPhase()
	{
		NextPhase(false);
	}
	
	virtual protected void NextPhase(bool blend)
	{
		// Runs when a clip finishes and chooses the next phase; _time then holds the overflow,
		// which is passed to PlayAnim.
		switch(_phase)
		{
		// Restores full scale and moves the descent target one row further down.
		case JUMP_ENEMY_PHASE.LAND_START:
			transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
			_phase = JUMP_ENEMY_PHASE.LAND_LOOP;
			PlayAnim((int)JUMP_ENEMY_ANIM.START, _time);
			_currentNode = _nextNode;
			// A temporary Node one row lower, not taken from Node.all.
			_nextNode = new Node(_currentNode.x, _currentNode.y + 1, _currentNode.shelf);
			break;
		case JUMP_ENEMY_PHASE.LAND_LOOP:
			_phase = JUMP_ENEMY_PHASE.LAND_LOOP;
			PlayAnim((int)JUMP_ENEMY_ANIM.START, _time);
			_currentNode = _nextNode;
			// Landing ends when a node in Node.all has the reached column and row; the enemy then
			// snaps to that node.
			foreach(Node node in Node.all)
			{
				if(node.x == _currentNode.x && node.y == _currentNode.y)
				{
					_currentNode = node;
					_phase = JUMP_ENEMY_PHASE.LAND_END;
					PlayAnim((int)JUMP_ENEMY_ANIM.START_END, _time);
					return;
				}
			}
			// No grid node at this spot, so the descent continues one more row.
			_nextNode = new Node(_currentNode.x, _currentNode.y + 1, _currentNode.shelf);
			break;
		case JUMP_ENEMY_PHASE.LAND_END:
			StartMoveInCell(_currentNode);
			break;
		case JUMP_ENEMY_PHASE.MOVE_IN_CELL:
			{
				List<Node> list = null;
				// Front enemies follow the list for their target and back enemies follow list 3.
				// An empty list for target 0 or 1 falls back to the other target's list.
				list = _currentNode.shelfNodes[!_back ? _target : 3];
				if(list.Count <= 0 && _target < 2)
				{
					list = _currentNode.shelfNodes[1-_target];
				}
				if(list.Count > 0)
				{
					// Random pick; Min keeps the index in range if Random.value returns 1.
					StartMoveToCell(list[Mathf.Min((int)(Random.value * list.Count), list.Count - 1)]);
				}
				else
				{
					// With no onward node, the enemy steps one column left on the same shelf.
					StartMoveToCell(new Node(_currentNode.x-1, _currentNode.y, _currentNode.shelf));
				}
			}
			break;
		case JUMP_ENEMY_PHASE.MOVE_TO_CELL:
			// If StartSpecial returns true, control passes to a subclass special; retiring enemies
			// skip it.
			if(_retireStarted || !StartSpecial())
			{
				// The enemy is removed once it is two columns past the left edge.
				if(_nextNode.x < -1) 
				{
					Destroy(gameObject);
				}
				else 
				{
					// Column -1 is the goal for Carrot and CarrotBox, which score or reach there;
					// the walk then continues.
					if(_nextNode.x < 0 && (GetType() == typeof(Carrot) || GetType() == typeof(CarrotBox)) ) 
					{
						if(GetType() == typeof(Carrot))
						{
							GameLogic.AddPoints(400, "REACH CARROT");
							Enemies.ReachCarrot();
						}
						else
						{
							((CarrotBox)this).Reach();
						}
						PlaySound(ENEMY_SOUND.ATTACK);
					}
					// Computed before StartMoveInCell overwrites _phase and _currentNode. Only a
					// jump that lands on another row triggers a resort, and moving to a lower y
					// sorts the enemy toward the front.
					bool resort = _phase == JUMP_ENEMY_PHASE.JUMP_END && _currentNode.y != _nextNode.y;
					bool front = _currentNode.y > _nextNode.y;
					StartMoveInCell(_nextNode);
					if(resort) Resort(front);
				}
			}
			break;
		case JUMP_ENEMY_PHASE.SPECIAL_START:
			StartSpecialEnd();
			break;
		case JUMP_ENEMY_PHASE.SPECIAL_END:
			// After a special, arrival is handled the same as after a walk.
			goto case JUMP_ENEMY_PHASE.MOVE_TO_CELL;
		case JUMP_ENEMY_PHASE.JUMP_START:
			_phase = JUMP_ENEMY_PHASE.JUMP;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP, _time);
			break;
		case JUMP_ENEMY_PHASE.JUMP:
			_phase = JUMP_ENEMY_PHASE.JUMP_END;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP_END, _time);
			break;
		case JUMP_ENEMY_PHASE.JUMP_END:
			// Back enemies attack wherever they land. Front enemies attack only on one of the
			// three end nodes: their own target if it can be hit, otherwise the other target after
			// a jump, otherwise they escape.
			if(CanAttack())
			{
				if(_back) 
				{ 
					StartAttack(); 
					SetDefaultEffect();
					return;
				} 
				else 
				{
					for(int i = 0; i < 3; i ++) 
					{
						if(_nextNode == Node.endNodes[i]) 
						{
							_currentNode = _nextNode;
							if(Fertilizer.CanAttack(i))
							{
								_target = i;
								StartAttack();
							}
							else if(Fertilizer.CanAttack(1-i))
							{
								ChangeTarget(1-i);
							}
							else
							{
								StartEscape();
							}
							SetDefaultEffect();
							return;
						}
					}
				}
			}
			// No attack, so this is handled like the end of a walk.
			goto case JUMP_ENEMY_PHASE.MOVE_TO_CELL;
		case JUMP_ENEMY_PHASE.CHANGE_START:
			_phase = JUMP_ENEMY_PHASE.CHANGE;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP, _time);
			break;
		case JUMP_ENEMY_PHASE.CHANGE:
			_phase = JUMP_ENEMY_PHASE.CHANGE_END;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP_END, _time);
			break;
		// The target is reached after the change jump; the enemy attacks it, or escapes if it can
		// no longer be hit.
		case JUMP_ENEMY_PHASE.CHANGE_END:
			_currentNode = _nextNode;
			if(Fertilizer.CanAttack(_target))
			{
				StartAttack();
			}
			else
			{
				StartEscape();
			}
			break;
		case JUMP_ENEMY_PHASE.ATTACK_START:
			if(!_back)
			{
				// Without a loop clip, the attack is a single hit followed by escape. Otherwise it
				// loops while the target can be hit, and switches target or escapes when it
				// cannot.
				if(animLength[(int)JUMP_ENEMY_ANIM.ATTACK_LOOP] <= 0)
				{
					Fertilizer.MakeDamage(_target);
					StartEscape();
				}
				else if(_retireStarted)
				{
					StartEscape();
				}
				else if(Fertilizer.CanAttack(_target))
				{
					_phase = JUMP_ENEMY_PHASE.ATTACK_LOOP;
					PlayAnim((int)JUMP_ENEMY_ANIM.ATTACK_LOOP, _time);
				}
				else
				{
					if(Fertilizer.CanAttack(1-_target))
					{
						ChangeTarget(1-_target);
					}
					else
					{
						StartEscape();
					}
				}
			}
			else
			{
				// A back enemy's attack ends in its own death and damages the boss.
				StartDeath(false);
				Enemies.ApplyDamageBoss(5.1f);
			}
			break;
		case JUMP_ENEMY_PHASE.ATTACK_LOOP:
			Fertilizer.MakeDamage(_target);
			PlaySound(ENEMY_SOUND.ATTACK);
			// Each loop cycle deals one hit, then reruns the ATTACK_START checks to loop again,
			// switch target or escape.
			goto case JUMP_ENEMY_PHASE.ATTACK_START;
		case JUMP_ENEMY_PHASE.ESCAPE_START:
			_phase = JUMP_ENEMY_PHASE.ESCAPE;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP, _time);
			break;
		case JUMP_ENEMY_PHASE.DEATH_START:
			// Without a loop clip, the body is removed right after the death clip.
			if(animLength[(int)JUMP_ENEMY_ANIM.DEATH_LOOP] <= 0)
			{
				Destroy(gameObject);
			}
			else
			{
				_phase = JUMP_ENEMY_PHASE.DEATH_LOOP;
				PlayAnim((int)JUMP_ENEMY_ANIM.DEATH_LOOP, _time);
				_startDeathPosition = transform.position;
				// Velocity after falling for the whole death clip, e.g. GRAVITY * 0.5 for a 0.5 s
				// clip.
				_startDeathVelocity = CONST.GRAVITY * animLength[(int)JUMP_ENEMY_ANIM.DEATH];
			}
			break;
		case JUMP_ENEMY_PHASE.DEATH_LOOP:
			PlayAnim((int)JUMP_ENEMY_ANIM.DEATH_LOOP, _time);
			// Each loop cycle restarts the linear motion from the current position, keeping the
			// same velocity.
			_startDeathPosition = transform.position;
			break;
		}
	}
	
	virtual protected bool CanAttack()
	{
		// Subclasses may narrow this, but retiring enemies never attack.
		return !_retireStarted;
	}

	protected void StartDescent(int position)
	{
		// Descent columns are start position + 4, at rows 0 and 1; these nodes have no shelf.
		_currentNode = new Node(position + 4, 0, null);
		_nextNode = new Node(position + 4, 1, null);
		
		transform.localScale = Vector3.zero;
		
		_phase = JUMP_ENEMY_PHASE.LAND_START;
		PlayAnim((int)JUMP_ENEMY_ANIM.START, _time);
	}
	
	protected void StartMoveInCell(Node node)
	{
		_currentNode = node;
		
		// A retiring enemy escapes from whatever cell it enters.
		if(_retireStarted)
		{
			StartEscape();
		}
		else
		{
			// On reaching column 11 while GameLogic.ViewEnemy allows it, Pyrotechnist and Kamikaze
			// enemies are made to fire.
			if(node.x == 11 && GameLogic.ViewEnemy(GetType()))
			{ 
				if(GetType() == typeof(Pyrotechnist)) ((Pyrotechnist)this).MustFire();
				if(GetType() == typeof(Kamikaze)) ((Kamikaze)this).wick.MustFire();
			}
			_phase = JUMP_ENEMY_PHASE.MOVE_IN_CELL;				
			PlayAnim((int)JUMP_ENEMY_ANIM.MOVE, _time);
			
			// Applies a freeze that was requested while not walking (see Freeze) once walking
			// starts, then clears it.
			if(_mustSetFreezeEffectTime >= 0)
			{
				Freeze(_mustSetFreezeEffectTime);
				_mustSetFreezeEffectTime = 0;
			}
		}
	}

	virtual protected void StartMoveToCell(Node node)
	{
		_nextNode = node;
		// Staying on the same shelf means a walk; a different shelf needs a jump.
		if(_currentNode.shelf == _nextNode.shelf)
		{
			_phase = JUMP_ENEMY_PHASE.MOVE_TO_CELL;
			PlayAnim((int)JUMP_ENEMY_ANIM.MOVE, _time);
		}
		else
		{
			_phase = JUMP_ENEMY_PHASE.JUMP_START;
			PlayAnim((int)JUMP_ENEMY_ANIM.JUMP_START, _time);
		}
	}
	
	virtual protected bool StartSpecial()
	{
		// The base enemy has no special, so MOVE_TO_CELL always proceeds.
		return false;
	}
	
	virtual protected void StartSpecialEnd()
	{
		_phase = JUMP_ENEMY_PHASE.SPECIAL_END;
		PlayAnim((int)JUMP_ENEMY_ANIM.SPECIAL_END, _time);
	}

	/// <summary>
	/// Jumps from the reached end node to the end node of the new target.
	/// </summary>
	virtual protected void ChangeTarget(int target)
	{
		_target = target;
		_currentNode = _nextNode;
		_nextNode = Node.endNodes[_target];
		
		_phase = JUMP_ENEMY_PHASE.CHANGE_START;
		PlayAnim((int)JUMP_ENEMY_ANIM.JUMP_START, _time);
	}
	
	protected override void StartAttack()
	{
		base.StartAttack();
		_phase = JUMP_ENEMY_PHASE.ATTACK_START;
		PlayAnim((int)JUMP_ENEMY_ANIM.ATTACK_START, _time);
	}
	
	virtual protected void StartEscape()
	{
		_phase = JUMP_ENEMY_PHASE.ESCAPE_START;
		// Front enemies mirror their x scale to face the escape direction.
		if(!_back) transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		PlayAnim((int)JUMP_ENEMY_ANIM.JUMP_START, _time);
	}
		
	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		
		// LAND_START can still be zero-scaled from the descent, so full size is restored before
		// dying.
		if(_phase == JUMP_ENEMY_PHASE.LAND_START) 
		{
			transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		}
		
		// For a burn, the walking clip stops at its first frame and the mesh gets a new burn
		// material; from then on, PhaseUpdate plays the burn.
		if(burn)
		{
			_burnTime = 1.0f;
			
			PlayAnim((int)JUMP_ENEMY_ANIM.MOVE, 0);
			anim[animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed = 0;
			if(anim[animName[(int)JUMP_ENEMY_ANIM.MOVE_2]])
			{
				anim[animName[(int)JUMP_ENEMY_ANIM.MOVE_2]].speed = 0;
			}
			
			// A new Material owned by this enemy and destroyed in OnDestroy; the original texture
			// is passed in as _BurnTex.
			_burnMat = new Material(Prefabs.burnShader);
			_burnMat.mainTexture = Prefabs.burnTexture;
			_burnMat.SetTexture("_BurnTex", smr.sharedMaterial.mainTexture);
			_burnMat.mainTextureScale = new Vector2(1, 0.333f);
			_burnMat.mainTextureOffset = new Vector2(0, 0.666f);
			smr.sharedMaterial = _burnMat;
			foreach(SkinnedMeshRenderer s in smrAdd) s.sharedMaterial = _burnMat;
			
			// Parented to the enemy's parent rather than the enemy; PhaseUpdate moves it each
			// frame.
			_burnFX = (ParticleEmitter)Instantiate(Prefabs.burnFX);
			_burnFX.transform.parent = transform.parent;
		}
		else
		{
			// Row 20 makes Resort(true) place the dying enemy after every enemy of equal or lower
			// priority whose row is at most 20.
			_currentNode = new Node(0, 20, null);
			Resort(true);
			
			// The death fall starts at rest from the current position.
			_startDeathPosition = transform.position;
			_startDeathVelocity = Vector3.zero;
			
			_time = 0;
			_phase = JUMP_ENEMY_PHASE.DEATH_START;
			PlayAnim((int)JUMP_ENEMY_ANIM.DEATH, _time);
		}
	}
	
	override public bool CanCollide()
	{
		// The threshold depends on the JUMP_ENEMY_PHASE enum order. Nodes past the left
		// edge (x < 0) never collide.
		return base.CanCollide() && _phase < JUMP_ENEMY_PHASE.ESCAPE_START && (_nextNode == null || _nextNode.x >= 0);
	}
	
	/// <summary>
	/// Relies on the enum order, with the landing phases coming first up to LAND_END.
	/// </summary>
	public bool IsDescent()
	{
		return _phase <= JUMP_ENEMY_PHASE.LAND_END;
	}
	
	override public bool Slowdown(float time)
	{
		// No slowdown from CHANGE_START onward in enum order; the base is not even asked in those
		// phases.
		return _phase < JUMP_ENEMY_PHASE.CHANGE_START && base.Slowdown(time);
	}
	
	override public void Poison(float time)
	{
		if(_phase < JUMP_ENEMY_PHASE.ESCAPE_START) base.Poison(time);
	}
	
	override public bool Freeze(float time)
	{
		// Only walking phases take a freeze immediately. Earlier phases store the longest
		// requested time for StartMoveInCell and report success, and from CHANGE_START onward
		// freezing is refused.
		if(_phase < JUMP_ENEMY_PHASE.CHANGE_START)
		{
			if(_phase == JUMP_ENEMY_PHASE.MOVE_IN_CELL || _phase == JUMP_ENEMY_PHASE.MOVE_TO_CELL) 
			{
				return base.Freeze(time);
			}
			else
			{
				_mustSetFreezeEffectTime = Mathf.Max(time, _mustSetFreezeEffectTime);
				return true;
			}
		}
		else
		{
			return false;
		}
	}

	float[] _animSpeed;
	/// <summary>
	/// Caches the walking clips' normal speeds once, before slowdown or freeze changes them. The
	/// second entry exists only when a MOVE_2 clip exists, matching the checks in the effect
	/// methods.
	/// </summary>
	private void SaveDefaultValues()
	{
		if(_animSpeed == null)
		{
			if(animLength[(int)JUMP_ENEMY_ANIM.MOVE_2] > 0)
			{
				_animSpeed = new float[2 /*walk & walk2*/] {
					anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed,
					anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE_2]].speed
				};
			}
			else
			{
				_animSpeed = new float[1] {					
					anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed
				};
			}
		}
	}

	float _mustSetFreezeEffectTime = 0;
	protected override void SetSlowdownEffect()
	{
		SaveDefaultValues();
		base.SetSlowdownEffect();
		// Half of the cached normal speed, so repeated slowdowns do not compound.
		anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed = _animSpeed[0] * 0.5f;
		if(animLength[(int)JUMP_ENEMY_ANIM.MOVE_2] > 0)
		{
			anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE_2]].speed = _animSpeed[1] * 0.5f;
		}
	}
	
	protected override void SetFreezeEffect()
	{
		SaveDefaultValues();
		base.SetFreezeEffect();
		anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed = 0;
		if(animLength[(int)JUMP_ENEMY_ANIM.MOVE_2] > 0)
		{
			anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE_2]].speed = 0;
		}
	}
	
	override protected void SetDefaultEffect()
	{
		base.SetDefaultEffect();
		// Nothing to restore if no effect ever cached the speeds.
		if(_animSpeed != null)
		{
			anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed = _animSpeed[0];
			if(animLength[(int)JUMP_ENEMY_ANIM.MOVE_2] > 0)
			{
				anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE_2]].speed = _animSpeed[1];
			}
		}
	}

	override protected float GetCoef()
	{
		float coef = base.GetCoef();
		// While walking, slowdown wins over freeze: coef is 0.5 if slowed, 0 if frozen, and
		// otherwise the base value.
		if(_phase == JUMP_ENEMY_PHASE.MOVE_TO_CELL 
		|| _phase == JUMP_ENEMY_PHASE.MOVE_IN_CELL) 
		{
			if(_slowdownTime > 0) coef = 0.5f;
			else if(_freezeTime > 0) coef = 0;
		}
		return coef;
	}
	
	public bool IsOnShelf(Shelf shelf)
	{
		// The enemy counts as on a shelf while walking, or between JUMP_END and SPECIAL_END;
		// during JUMP_END the landing node's shelf is used.
		if((_phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_START) 
		|| (_phase > JUMP_ENEMY_PHASE.JUMP_END && _phase <= JUMP_ENEMY_PHASE.SPECIAL_END)) return _currentNode.shelf == shelf;
		else if(_phase == JUMP_ENEMY_PHASE.JUMP_END) return _nextNode.shelf == shelf;
		return false;
	}
	
	public override bool PumpkinCollide(Node node)
	{
		if((_phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_START) 
		|| (_phase > JUMP_ENEMY_PHASE.JUMP_END && _phase <= JUMP_ENEMY_PHASE.SPECIAL_END)
		|| _phase == JUMP_ENEMY_PHASE.ATTACK_START 
		|| _phase == JUMP_ENEMY_PHASE.ATTACK_LOOP)
		{
			// True within one column and one row of the node: for node (5,2), that means columns 4
			// to 6 and rows 1 to 3.
			return ((_currentNode.x - node.x >= -1) && (_currentNode.x < node.x+2) && ( _currentNode.y >= node.y-1 && _currentNode.y <= node.y+1));
		}
		else if(_phase == JUMP_ENEMY_PHASE.JUMP_END)
		{
			return (_nextNode.x - node.x >= -1) && (_nextNode.x < node.x+2) && ( _nextNode.y >= node.y-1 && _nextNode.y <= node.y+1);
		}
		return false;
	}

	public override bool CanEat()
	{
		// Only phases before ATTACK_START in the enum can be eaten.
		return base.CanEat() && _phase < JUMP_ENEMY_PHASE.ATTACK_START;
	}
	
	public override void StartEat()
	{
		base.StartEat();
		// Pauses the current clip.
		anim[animName[_currentAnim]].speed = 0;
	}
}
