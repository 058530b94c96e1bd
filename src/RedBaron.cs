/*
 * Pilot enemy with 8 health and a jittered, difficulty-scaled flying speed.
 */
using UnityEngine;

public class RedBaron : PilotBase {
	
	public override void Init(){
		base.Init();
		_healthMax=_health=8f;
		_speed =0.7f * (1f+(Random.value*2f-1f)*0.2f) * CONST.FLY_SPEED_MUL[APvDZ_Progress.complexity+2];
	}
}
