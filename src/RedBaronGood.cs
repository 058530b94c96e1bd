/*
 * Good baron with 8 health and a speed of 1.2 ±20%, that is 0.96 to 1.44.
 */
using UnityEngine;

public class RedBaronGood : GoodPilotBase {
	public override void Init() {
		base.Init();
		_healthMax = _health = 8f;
		_speed = 1.2f * (1.0f + (Random.value * 2.0f - 1.0f) * 0.2f);
	}


}
