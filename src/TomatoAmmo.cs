using UnityEngine;
using TorreNor;

/// <summary>
/// Lobbed tomato: bursts on the first enemy it meets or on a shelf it falls onto, hurting all around.
/// From upgrade level 3 the burst also stuns (slows) the enemies it reaches.
/// </summary>
public class TomatoAmmo : BaseAmmo {
	protected override void Init () {
		_damage = Upgrade.GetValue(UPGRADE_ENTITY.TOMATO) < 1 ? 2.1f : 2.6f;
		if (Upgrade.IsAddDamage()) _damage += 0.21f;
		_damageRadius = 1f;
	}

	protected override void UpdatePosition (float time) {
		_transform.position = PathClass.CalculatePositionParabola(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision (Vector3 oldPosition, Vector3 newPosition) {
		Segment segment = new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y));
		if (!IsCollisionPointEnemy(segment).isExist && newPosition.y < oldPosition.y) IsCollisionPointShelf(segment);
	}

	protected override void Impact (BaseEnemy enemy) {
		base.Impact(enemy);
		MakeSplashDamage(false);
		if (Upgrade.GetValue(UPGRADE_ENTITY.TOMATO) >= 2) MakeSplashSlowdown();
		Effect(transform.position);
		Destroy(gameObject);
	}
}
