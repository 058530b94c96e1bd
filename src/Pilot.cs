/*
 * Flying pilot enemy with 5 health and a speed of 0.7, varied by ±20% and scaled by difficulty,
 * that never reports circle collisions.
 */
using UnityEngine;

public class Pilot : PilotBase
{
	public override void Init ()
	{
		base.Init ();

		_healthMax = _health = 5f;

		_speed = 0.7f* (1f + (Random.value*2f - 1f)*0.2f) * CONST.FLY_SPEED_MUL[APvDZ_Progress.complexity + 2];
	}

	protected override TorreNor.IntersectResult IsCollisionCircleEnemy (TorreNor.Circle collider)
	{
		return TorreNor.IntersectResult.noExist;
	}

}
