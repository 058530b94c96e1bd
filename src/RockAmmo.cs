using UnityEngine;
using TorreNor;

/// <summary>
/// A rock of the earthquake (PlantControl.rockAmmo): falls and smashes the first enemy or shelf it lands on.
/// </summary>
public class RockAmmo : BaseAmmo {
	protected override void Init () {
		_damage = 3.1f;
		_damageRadius = 0.75f;
	}

	protected override void UpdatePosition (float time) {
		_transform.position = PathClass.CalculatePositionParabola(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision (Vector3 oldPosition, Vector3 newPosition) {
		Segment segment = new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y));
		if (!IsCollisionPointEnemy(segment).isExist) IsCollisionPointShelf(segment);
	}

	protected override void Impact (BaseEnemy enemy) {
		base.Impact(enemy);
		MakeSplashDamage(false);
		Destroy(gameObject);
	}
}
