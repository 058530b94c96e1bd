using UnityEngine;
using TorreNor;

/// <summary>
/// Straight cucumber bomb: bursts on the first enemy it hits. From upgrade level 3 the burst also stuns (slows).
/// </summary>
public class CucumberAmmo : BaseAmmo {
	protected override void Init () {
		_damage = Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) < 1 ? 2.1f : 2.6f;
		if (Upgrade.IsAddDamage()) _damage += 0.21f;
		_damageRadius = 0.75f;
	}

	protected override void UpdatePosition (float time) {
		_transform.position = PathClass.CalculatePositionLine(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision (Vector3 oldPosition, Vector3 newPosition) {
		IsCollisionPointEnemy(new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y)));
	}

	protected override void Impact (BaseEnemy enemy) {
		base.Impact(enemy);
		MakeSplashDamage(false);
		if (Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) >= 2) MakeSplashSlowdown();
		Effect(transform.position);
		Destroy(gameObject);
	}
}
