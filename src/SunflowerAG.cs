/*
 * Defines a plant that tilts its head (x rotation) toward the aim point and fires ammo at speed
 * 20. Each shot is turned by a random angle within `param.ammoDispersion` degrees either way.
 * `ShowAim` draws a dotted straight line that is clipped to the board by cell-centre bounds.
 */
using UnityEngine;

public class SunflowerAG : BasePlant {
	override public void	Init() {
		param = new PlantParameter(4, 4, 3, 2.0f, 0.13f);
		
		base.Init();
	}
	
	override protected void	RotateHead() {
		Vector3 newRotation = head_.localRotation.eulerAngles;
		Vector3 direction = _aimPosition - (Vector2)mouth.transform.position;
		// Scales the aim angle by 0.85 and adds 15 degrees. Aiming straight right (0) gives 15,
		// and straight up (90) gives 91.5.
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg * 0.85f + 15;
		// Uses the same start, track and end blend as the other plants, but on the x axis.
		if (_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0) {
			float blend = _time / param.phaseLength[(int)PLANT_PHASE.AIM_START];
			newRotation.x = blend * angle + (1 - blend) * newRotation.x;
		} else if (_phase >= PLANT_PHASE.AIM_LOOP && _phase <= PLANT_PHASE.ATTACK_LOOP) {
			newRotation.x = angle;
		} else if (_phase == PLANT_PHASE.ATTACK_END && param.phaseLength[(int)PLANT_PHASE.ATTACK_END] > 0) {
			float blend = _time / param.phaseLength[(int)PLANT_PHASE.ATTACK_END];
			newRotation.x = (1 - blend) * angle + blend * newRotation.x;
		}
		head_.localRotation = Quaternion.Euler(newRotation);
	}

	override public BaseAmmo MakeShot() {
		BaseAmmo result = base.MakeShot();
		Vector3 velocity = 20.0f * ((Vector3)(_aimPosition - (Vector2)mouth.transform.position)).normalized;
		// Rotates the velocity about z by `(Random.value * 2 - 1)` times the dispersion. A random
		// value of 0.75 turns it by half the dispersion, counter-clockwise.
		result.Throw(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis((Random.value * 2 - 1) * param.ammoDispersion, Vector3.forward), Vector3.one).MultiplyVector(velocity));
		return result;
	}

	override public void ShowAim() {
		if (_phase != PLANT_PHASE.AIM_LOOP)
			return;
		Prefabs.mat.SetPass(0);
		Vector3 velocity = ((Vector3)(_aimPosition - (Vector2)mouth.transform.position)).normalized;
		float time = 0;
		float size = 0.08f * CONST.CHARACTER_SIZE_MULTIPLIER;
		GL.Begin(GL.QUADS);
		GL.Color(Color.white);
		while (true) {
			time += 0.45f;
			Vector3 position = PathClass.CalculatePositionLine(mouth.transform.position, velocity, time);
			// Stops at the centre of column 12 on the right and outside the band between the
			// centres of rows -1 and 8.
			if (position.x > PathClass.XToCellCenterX(12) || position.y < PathClass.YToCellCenterY(8) || position.y > PathClass.YToCellCenterY(-1))
				break;
			GL.TexCoord(new Vector3(0, 0, 0));
			GL.Vertex3(position.x - size, position.y - size, 0);
			GL.TexCoord(new Vector3(0, 1, 0));
			GL.Vertex3(position.x - size, position.y + size, 0);
			GL.TexCoord(new Vector3(1, 1, 0));
			GL.Vertex3(position.x + size, position.y + size, 0);
			GL.TexCoord(new Vector3(1, 0, 0));
			GL.Vertex3(position.x + size, position.y - size, 0);
		}
		GL.End();
	}
}
