/*
 * Jumping enemy with 13 health that turns special once below half health. It then plays a special
 * animation and sound, swaps animation 2 for animation 6, and when choosing a move, prefers a node
 * on its current shelf. Two progress counters are tracked: being killed while special, and being
 * destroyed while eating.
 */
using UnityEngine;
using System.Collections.Generic;

public class Jackson : JumpEnemy
{
	bool _spc = false;

	public AudioClip specSound;

	public override void Init()
	{
		base.Init();

		_healthMax = _health = 13f;

		// Jump length is 2 s, varied by ±15% and divided by the jump multiplier; with no variation
		// and multiplier 1, it is 2 s, and the special version at index 6 is 0.4 of that, 0.8 s.
		animLength[2] = (1f + (Random.value*2f - 1f)*0.15f) / 0.5f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity + 2];
		anim[_animName[2]].speed = anim[_animName[2]].length/animLength[2];

		animLength[6] = (1f + (Random.value*2f - 1f)*0.15f) / 0.5f * 0.4f / CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity + 2];
		anim[_animName[6]].speed = anim[_animName[6]].length/animLength[6];
	}

	public override TorreNor.Box _GetCollider ()
	{
		return new TorreNor.Box(
			new Vector2(transform.position.x - CONST.CELL_RADIUS * 0.4f, transform.position.y), 
			new Vector2(transform.position.x + CONST.CELL_RADIUS*0.2f, transform.position.y + CONST.CELL_RADIUS*1.4f)
		);
	}

	protected override float PlayAnim(int anim, float time, bool blend = false)
	{
		// Once special, every request for animation 2 plays animation 6 instead.
		if(_spc && anim == 2) anim = 6;
		return base.PlayAnim(anim, time, blend);
	}

	protected override bool StartSpecial ()
	{
		if(!_spc && _health < 0.5f * _healthMax)
		{
			_spc = true;
			_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
			PlayAnim((int)_phase, _time);
			PlaySound(specSound);
			return true;
		}
		return false;
	}

	protected override void StartSpecialEnd ()
	{
		_phase = JUMP_ENEMY_PHASE.SPECIAL_END;
		NextPhase(false);
		ComicsText.Appearance(GetCollider().center + CONST.CELL_RADIUS*Vector2.up, COMICS_TEXT.FLASH);
	}

	protected override void StartMoveToCell (Node node)
	{
		if(!_spc) base.StartMoveToCell(node);
		else
		{
			List<Node> l = null;
			l = _currentNode.shelfNodes[_target];
			// Falls back to the opposite direction's list when the target one is empty; among
			// nodes on the current shelf, the last one listed wins.
			if(l.Count <= 0) l = _currentNode.shelfNodes[1 - _target];
			Node nn = null;
			foreach(var n in l)
			{
				if(n.shelf == _currentNode.shelf)
				{
					nn = n;
				}
			}
			if(nn != null)
			{
				_nextNode = nn;
				if(_currentNode.shelf == _nextNode.shelf)
				{
					_phase = JUMP_ENEMY_PHASE.MOVE_TO_CELL;
					PlayAnim((int)_phase, _time);
				}
				else
				{
					_phase = JUMP_ENEMY_PHASE.JUMP_START;
					PlayAnim((int)_phase, _time);
				}
			}
			else
			{
				// With no same-shelf node, normal movement applies.
				base.StartMoveToCell(node);
			}
		}
	}

	public override void ApplyDamage (float value, bool burn)
	{
		if(_health <= 0f || _isEating || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;
		// Captured before base.ApplyDamage, which can bring health to zero.
		bool wasAngry = _health > 0f && !_isEating && _spc;
		base.ApplyDamage (value, burn);
		if(wasAngry && _health <= 0f)
		{
			APvDZ_Progress.IncParam(ACHIEVEMENT.FAST_JACKSON);
		}
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		// Being destroyed while eating counts toward THRILLER.
		if(_isEating) APvDZ_Progress.IncParam(ACHIEVEMENT.THRILLER);
	}
}
