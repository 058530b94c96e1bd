/*
 * Turns the head toward the aim point, draws a dotted straight guide while aiming, and throws one
 * shot straight at that point. Each step takes its direction from _aimPosition minus the mouth
 * position, and the inherited _phase and _time decide how far the head is turned.
 */
using UnityEngine;

public class Cucumber : BasePlant {
    
    public override void Init() {
        param = new PlantParameter(0, 10, 2, 0,  0.40f);
        base.Init();
    }
    
    protected override void RotateHead() {
        Vector3 r = head_.localRotation.eulerAngles;
        Vector3 dr = _aimPosition - (Vector2)mouth.transform.position;
        // Atan2 in radians times 360/2/PI gives degrees, scaled to 85% and negated. For example,
        // an aim one unit right and one unit up gives 45°, so y = -38.25.
        float y = -Mathf.Atan2(dr.y, dr.x)*360/2/Mathf.PI*0.85f;
        if(_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0) {
            // k runs 0 to 1 across AIM_START, so the turn grows in; halfway through, that example
            // adds -19.125.
            float k = _time / param.phaseLength[(int)PLANT_PHASE.AIM_START];
            r.y += k * y;
        } else if(_phase >= PLANT_PHASE.AIM_LOOP && _phase < PLANT_PHASE.ATTACK_END) {
            r.y += y;
        } else if (_phase == PLANT_PHASE.ATTACK_END && param.phaseLength[(int)PLANT_PHASE.ATTACK_END] > 0) {
            float k = _time / param.phaseLength[(int)PLANT_PHASE.ATTACK_END];
            r.y += (1-k) * y;
        }
        
        
        head_.localRotation = Quaternion.Euler(r);
    }
    
    private Vector3 GetVelocity() {
		Vector3 dr = _aimPosition - (Vector2)mouth.transform.position;
        return new Vector3(Mathf.Sqrt(Mathf.Sqrt(0.75f) * -CONST.GRAVITY.y * dr.x),
            Mathf.Sqrt(-CONST.GRAVITY.y * 2*0.25f / Mathf.Sqrt(3)) * (Mathf.Sqrt(dr.x) + Mathf.Sqrt(3) * dr.y / Mathf.Sqrt(dr.x)),
            0);
    }
    
    public override BaseAmmo MakeShot () {
        BaseAmmo result = base.MakeShot();
        // The shot has a fixed speed of 20 along the aim direction, with no arc.
        Vector3 velocity = 20 * (Vector3)(_aimPosition - (Vector2)mouth.transform.position).normalized;
        result.Throw(velocity);
        return result;
    }
	
	public override void ShowAim () {
		if(_phase != PLANT_PHASE.AIM_LOOP) return;
		Prefabs.mat.SetPass(0);
		
		Vector3 direction = (Vector3)(_aimPosition - (Vector2)mouth.transform.position).normalized;
		float r = 0;
		GL.Begin(GL.QUADS);
		GL.Color(Color.white);
		float width = 0.08f * CONST.CHARACTER_SIZE_MULTIPLIER;
		while (true) {
			// Dots are every 0.45 units from the mouth, until one passes column 12's center or
			// leaves the band between rows -1 and 8.
			r += 0.45f;
			Vector3 pos = PathClass.CalculatePositionLine(mouth.transform.position, direction, r);
			if(pos.x > PathClass.XToCellCenterX(12) || 
				pos.y < PathClass.YToCellCenterY(8) || 
				pos.y > PathClass.YToCellCenterY(-1)) break;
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
	
	protected override void NextPhase(bool blend) {
		// Leaving AIM_LOOP never blends; other phase changes keep the caller's flag.
		base.NextPhase(blend && _phase != PLANT_PHASE.AIM_LOOP);
	}
}
