/*
 * Flies a sunflower seed in a straight line. After its first hit, an upgraded seed turns by up to
 * 45 degrees either way and flies on at three quarters damage, passing over the enemy it already
 * hit.
 */
using UnityEngine;
using TorreNor;

/// <summary>
/// Straight seed of the sunflower. From upgrade level 3 it ricochets once off the first enemy it hits.
/// </summary>
public class SunflowerAmmo : BaseAmmo {
	BaseEnemy _enemy;
	bool _second;

	protected override void Init () {
		_damage = Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 ? 0.61f : 0.81f;
		if (Upgrade.IsAddDamage()) _damage += 0.21f;
		// True means no bounce is left: below upgrade value 2 the seed dies on its first hit.
		_second = Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 2;
	}

	protected override void UpdatePosition (float time) {
		_transform.position = PathClass.CalculatePositionLine(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision (Vector3 oldPosition, Vector3 newPosition) {
		IsCollisionPointEnemy(new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y)), false, _enemy);
	}

	protected override void Impact (BaseEnemy enemy) {
		base.Impact(enemy);
		MakeDamage(enemy);
		Effect(transform.position);
		if (_second) {
			Destroy(gameObject);
			return;
		}
		_second = true;
		_enemy = enemy;
		_startPosition = transform.position;
		_startVelocity = Quaternion.AngleAxis(Random.value * 90 - 45, Vector3.forward) * _startVelocity;
		_time = 0;
		// For example, 0.81 + 0.21 = 1.02 damage becomes 0.765 on the ricochet.
		_damage *= 0.75f;
	}
}
