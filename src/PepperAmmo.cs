using UnityEngine;
using TorreNor;

/// <summary>
/// Lobbed pepper: a burning burst on the first enemy it meets or on a shelf it falls onto. From upgrade
/// level 3 (napalm) the fire keeps hurting the enemies it reached.
/// </summary>
public class PepperAmmo : BaseAmmo {
	protected override void Init () {
		_damage = Upgrade.GetValue(UPGRADE_ENTITY.PEPPER) < 1 ? 3.1f : 3.6f;
		if (Upgrade.IsAddDamage()) _damage += 0.21f;
		_damageRadius = 1.25f;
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
		MakeSplashDamage((int)LEVEL_COLORS.YELLOW_ORANGE, true);
		if (Upgrade.GetValue(UPGRADE_ENTITY.PEPPER) >= 2) MakeSplashPoison();
		Effect(transform.position);
		Destroy(gameObject);
	}
}
