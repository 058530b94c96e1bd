/*
 * Lobs one shot on a parabola through the aim point and, while aiming, draws a dotted arc.
 * GetVelocity feeds both MakeShot, which throws with it, and ShowAim, which steps a parabola from
 * that same velocity. The head angle is set outright from the aim angle plus 15°, blended in over
 * AIM_START and out over ATTACK_END.
 */
using UnityEngine;

public class Pepper : BasePlant {

    public override void Init() {
        param = new PlantParameter(0, 11, 2, 0,  0.3f);
        base.Init();
		// AIM_LOOP is tripled, the clip speed set so it plays once over that, then doubled again:
		// a 1 s phase becomes 6 s while one run of the clip spans 3 s.
		param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] *= 3;
		anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].speed = anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].length / param.phaseLength[(int)PLANT_PHASE.AIM_LOOP];
		param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] *= 2;
    }    
    
    protected override void RotateHead() {
        Vector3 r = head_.localRotation.eulerAngles;
        Vector3 dr = _aimPosition - (Vector2)mouth.transform.position;
        float y = -Mathf.Atan2(dr.y, dr.x)*360/2/Mathf.PI*0.85f + 15;
        if(_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0) {
            float k = _time / param.phaseLength[(int)PLANT_PHASE.AIM_START];
            // eulerAngles.y comes back in 0 to 360, so the target is shifted by 360 before
            // blending from the current angle.
            r.y = k * (y + 360) + (1-k) * r.y;
        } else if(_phase >= PLANT_PHASE.AIM_LOOP && _phase < PLANT_PHASE.ATTACK_END) {
            r.y = y;
        } else if (_phase == PLANT_PHASE.ATTACK_END && param.phaseLength[(int)PLANT_PHASE.ATTACK_END] > 0) {
            // k reaches 1 halfway through ATTACK_END and is clamped; at k = 1 either branch yields
            // the current angle or that minus 360, the same rotation, so the head stops tracking
            // the aim.
            float k = 2 * _time / param.phaseLength[(int)PLANT_PHASE.ATTACK_END];
            k = (k>1)?1:k;
            if (r.y > 180)
            {
                r.y = (1 - k) * y + k * (r.y - 360);
            }
            else
            {
                r.y = (1 - k) * (y + 360) + k * r.y;
            }
        }
        
        head_.localRotation = Quaternion.Euler(r);
    }
    
    private Vector3 GetVelocity() {
		Vector3 dr = _aimPosition - (Vector2)mouth.transform.position;
		// With g = -GRAVITY.y, vx = sqrt(√0.75·g·dx) and vy is picked so the height at t = dx/vx
		// equals dy. For dy = 0 the launch is at 30° and the range is exactly dx. dx must be
		// positive or Sqrt gives NaN.
		return new Vector3(Mathf.Sqrt(Mathf.Sqrt(0.75f) * -CONST.GRAVITY.y * dr.x),
			Mathf.Sqrt(-CONST.GRAVITY.y * 2*0.25f / Mathf.Sqrt(3)) * (Mathf.Sqrt(dr.x) + Mathf.Sqrt(3) * dr.y / Mathf.Sqrt(dr.x)),
			0);
    }
    
    public override BaseAmmo MakeShot () {
        BaseAmmo result = base.MakeShot();
        result.Throw(GetVelocity());
        return result;
    }
	
	public override void ShowAim () {
		if(_phase != PLANT_PHASE.AIM_LOOP) return;
		Prefabs.mat.SetPass(0);
		
		Vector3 velocity = GetVelocity();
		float r = 0;
		GL.Begin(GL.QUADS);
		GL.Color(Color.white);
		float width = 0.08f * CONST.CHARACTER_SIZE_MULTIPLIER;
		int cnt = 10;
		while (true) {
			// r is flight time; dividing 0.045 by the current speed makes each step about 0.045
			// units of arc.
			r += 0.045f / Mathf.Sqrt(velocity.x * velocity.x + (velocity.y + CONST.GRAVITY.y * r) * (velocity.y + CONST.GRAVITY.y * r));
			Vector3 pos = PathClass.CalculatePositionParabola(mouth.transform.position, velocity, r);
			if(pos.x > PathClass.XToCellCenterX(12) || 
				pos.y < PathClass.YToCellCenterY(8)) break;
			cnt++;
			// Only every tenth sample is drawn, the first included, so dots fall about 0.45 units
			// apart; there is no upper bound since the arc comes back down.
			if(cnt < 10) continue; cnt=0;
			GL.TexCoord(new Vector3(0, 0, 0));
			GL.Vertex3(pos.x - width, pos.y - width, 0);
			GL.TexCoord(new Vector3(0, 1, 0));
			GL.Vertex3(pos.x - width, pos.y + width, 0);
			GL.TexCoord(new Vector3(1, 1, 0));
			GL.Vertex3(pos.x + width, pos.y + width, 0);
			GL.TexCoord(new Vector3(1, 0, 0));
			GL.Vertex3(pos.x + width, pos.y - width, 0);
		}
		GL.End();
	}
}
