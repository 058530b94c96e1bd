/*
 * Fires a volley of five peas toward the aim point, reusing the same five PeasAmmo objects each
 * time, and keeps a static counter that gates an achievement. Head turning and the dotted aim
 * guide follow the same phase ramp and 0.45-unit straight-line dots as a single straight shot.
 */
using UnityEngine;

public class Peas : BasePlant {
	private PeasAmmo[] ammos;
	public static int hitCount = 0;
	
	public override void Init() {
		param = new PlantParameter(0, 4, 3, 3.5f, 0.13f);
		base.Init();
	}
	
	protected override void RotateHead() {
		Vector3 r = head_.localRotation.eulerAngles;
		Vector3 dr = _aimPosition - (Vector2)mouth.transform.position;
		// Radians to degrees, scaled to 85% and negated; the added amount ramps in over AIM_START
		// and out over ATTACK_END.
		float y = -Mathf.Atan2(dr.y, dr.x)*360/2/Mathf.PI*0.85f;
		if(_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0) {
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
	
	public override BaseAmmo MakeShot () {
		audio.Play(); 
		if(ammos == null) {
			// The pool is made on the first volley; empty slots are filled from base.MakeShot, and
			// later volleys move each pea back to the mouth, reactivate it and reassign wave and
			// plant.
			ammos = new PeasAmmo[5];
		}
		for (int i = 0; i < 5; i++) {
			if(ammos[i] == null) {
				ammos[i] = (PeasAmmo)base.MakeShot();
			} else {
				ammos[i].transform.position = mouth.position;
				ammos[i].gameObject.SetActive(true);
				ammos[i].wave = _wave;
				ammos[i].plant = this;
			}
			
			Vector3 velocity = 15 * (Vector3)(_aimPosition - (Vector2)mouth.transform.position).normalized;
			ammos[i].PeasAmmoInit();
			// Pea i is turned about z by (i - 2) × ammoDispersion, giving -2d, -d, 0, d, 2d, and
			// its speed of 15 is scaled by a random 0.9 to 1.1.
			ammos[i].Throw(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis((i - 2f) * param.ammoDispersion, Vector3.forward), Vector3.one).MultiplyVector(velocity * (Random.value*0.2f+0.9f)));
	    }
		// hitCount is static, so it is shared by every Peas; below five, PEAS_AMMO progress is
		// reset, then the count restarts for this volley.
		if(hitCount < 5) {
			APvDZ_Progress.ResetParam(ACHIEVEMENT.PEAS_AMMO);
		}
		hitCount = 0;
		// Returns null because the peas are already thrown here.
		return null;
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
}
