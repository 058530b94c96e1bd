/*
 * Good pilot with 5 health and a speed of 1.4 ±20%, that is 1.12 to 1.68.
 */
using UnityEngine;

public class PilotGood : GoodPilotBase {
	public override void Init() {
		base.Init();
		_healthMax = _health = 5f;
		_speed = 1.4f * (1.0f + (Random.value * 2.0f - 1.0f) * 0.2f);
	}

}
