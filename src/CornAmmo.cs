/*
 * Moves the corn shot on a straight line from its start position and velocity, testing the segment
 * between the old and new positions against enemies each step. A normal shot relies on the base
 * point check and is destroyed in Impact. A super shot tests every enemy and remembers each one
 * struck in _hit, so it can pass on through the line.
 */
using UnityEngine;
using System.Collections.Generic;
using TorreNor;

/// <summary>
/// Straight shot of the corn. A super shot goes through every enemy on its line, hitting each once.
/// </summary>
public class CornAmmo : BaseAmmo {
	public bool isSuper;

	List<BaseEnemy> _hit = new List<BaseEnemy>();

	protected override void Init () {
		// Damage is 2.1 below upgrade level 1 and 2.6 from it; the extra bonus makes 2.6 into
		// 2.81.
		_damage = Upgrade.GetValue(UPGRADE_ENTITY.CORN) < 1 ? 2.1f : 2.6f;
		if (Upgrade.IsAddDamage()) _damage += 0.21f;
	}

	protected override void UpdatePosition (float time) {
		_transform.position = PathClass.CalculatePositionLine(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision (Vector3 oldPosition, Vector3 newPosition) {
		Segment segment = new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y));
		if (!isSuper) {
			IsCollisionPointEnemy(segment);
			return;
		}
		// A copy is iterated so that changes to BaseEnemy.all during Impact do not break the loop.
		foreach (BaseEnemy enemy in new List<BaseEnemy>(BaseEnemy.all)) {
			if (!_hit.Contains(enemy) && enemy.IsCollision(segment).isExist) {
				_hit.Add(enemy);
				Impact(enemy);
			}
		}
	}

	protected override void Impact (BaseEnemy enemy) {
		base.Impact(enemy);
		MakeDamage(enemy);
		Effect(transform.position);
		// A super shot is left alive so it can keep hitting further enemies.
		if (!isSuper) Destroy(gameObject);
	}
}
