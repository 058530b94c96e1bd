/*
 * A bomb-like projectile that starts at zero scale and grows as it flies on a curved path. A shelf
 * hit triggers the blast only when a JumpEnemy stands on that shelf; otherwise the projectile
 * flies on. Impact deals splash damage, removes the projectile and awards points, which depend on
 * isPilot.
 */
using UnityEngine;
using TorreNor;

public class PilotAmmoBase : BaseAmmo {
	public bool isPilot;

	protected override void Init() {
		_radius = 0.25f;
		_damageRadius = 1.5f;
		_transform.localScale = new Vector3(0f, 0f, 1f);
	}

	protected override void UpdatePosition(float time) {
		Vector3 lastPosition = _transform.position;
		// The position is quadratic in time, with gravity scaled by 0.2 and by the cell height.
		// The rotation uses the step from the new point back to the old one.
		_transform.position = _startPosition+
			(_startVelocity+0.2f*CONST.GRAVITY*time*CONST.CELL_SIZE.y)*time;
		SetRotation(lastPosition-_transform.position);
		// Grows with time, capped at 0.4; for example 0.5 s gives 0.25 and any time past 0.8
		// s gives 0.4.
		float s = Mathf.Min(0.4f, 0.5f*time);
		_transform.localScale = new Vector3(s, s, 1f);
	}

	protected override void CheckCollision(Vector3 oldPosition, Vector3 newPosition)
	{
		Circle circle = new Circle(new Vector2(newPosition.x, newPosition.y),
													 0.25f*CONST.CELL_RADIUS);
		IntersectResult intersect = IsCollisionCircleEnemy(circle);
		if (intersect.isExist==false)
		{
			intersect = IntersectResult.noExist;
			// Each shelf is checked in turn, and the first shelf that is hit and has a JumpEnemy
			// on it triggers Impact with no enemy.
			foreach (Shelf shelf in Shelf.all)
			{
				intersect = shelf.IsCollision(circle);
				if (intersect.isExist)
				{
					foreach (JumpEnemy enemy in JumpEnemy.all)
					{
						if (enemy.IsOnShelf(shelf))
						{
							Impact(null);
							return;
						}
					}
				}
			}
		}
	}

	protected override void Impact(BaseEnemy enemy) {
		base.Impact(enemy);
		int count = MakeSplashDamage(true);
		Destroy(gameObject);
		// A pilot shot pays a flat 75 points. Any other shot pays per enemy caught in the splash;
		// for example, 3 enemies give 3 × ANNIHILATION_POINTS, and DeKillEnemy gets the same
		// count.
		if (isPilot) {
			GameLogic.AddPoints(75, "BOMB HIT");
		} else {
			GameLogic.AddPoints(CONST.ANNIHILATION_POINTS*count, "ANNIHILATION HIT");
			GameLogic.DeKillEnemy(count);
		}
	}
}
