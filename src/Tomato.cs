/*
 * Defines a lobbing plant that works out a launch velocity whose arc passes through the aim point,
 * fires along it and draws the arc as dots spaced by path length. The head yaw follows the aim,
 * and the end-of-attack blend handles the 0/360 wrap. The mouth renderer is hidden in the
 * `ATTACK_END` and `RELOAD_START` phases.
 */
using UnityEngine;

public class Tomato : BasePlant {
	override public void	Init() {
		param = new PlantParameter(0, 10, 2, 0.0f, 0.4f);
		
		base.Init();
		// The aim-loop animation is stretched to three times the base length. The phase is then
		// doubled to six times, so the clip covers only its first half.
		param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] *= 3;
		anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].speed = anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].length / param.phaseLength[(int)PLANT_PHASE.AIM_LOOP];
		param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] *= 2;
	}

	override protected void	RotateHead() {
		Vector3 newRotation = head_.localRotation.eulerAngles;
		Vector3 direction = _aimPosition - (Vector2)mouth.transform.position;
		float angle = Mathf.Atan2(direction.y, direction.x) * -Mathf.Rad2Deg * 0.85f + 15;
		if (_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0) {
			float blend = _time / param.phaseLength[(int)PLANT_PHASE.AIM_START];
			newRotation.y = blend * angle + (1 - blend) * newRotation.y;
		} else if (_phase >= PLANT_PHASE.AIM_LOOP && _phase <= PLANT_PHASE.ATTACK_LOOP) {
			newRotation.y = angle;
		} else if (_phase == PLANT_PHASE.ATTACK_END && param.phaseLength[(int)PLANT_PHASE.ATTACK_END] > 0) {
			// The return blend runs twice as fast and is clamped at 1, so it completes in the
			// first half of `ATTACK_END`.
			float blend = 2 * _time / param.phaseLength[(int)PLANT_PHASE.ATTACK_END];
			if (blend > 1)
				blend = 1;
			// When the read-back yaw is above 180, it is moved into the -180..0 range before
			// blending; otherwise the target is raised by 360 instead.
			if (newRotation.y > 180)
				newRotation.y = (1 - blend) * angle + blend * (newRotation.y - 360);
			else
				newRotation.y = (1 - blend) * (angle + 360) + blend * newRotation.y;
		}
		head_.localRotation = Quaternion.Euler(newRotation);
	}

	override protected void NextPhase(bool blend) {
		base.NextPhase(blend);
		// The mouth is hidden only in `ATTACK_END` and `RELOAD_START`, checked against the phase
		// as it stands after the base call.
		mouth.renderer.enabled = _phase != PLANT_PHASE.ATTACK_END && _phase != PLANT_PHASE.RELOAD_START;
	}
	
	Vector3	GetVelocity() {
		Vector3 direction = _aimPosition - (Vector2)mouth.transform.position;
		// With g = -GRAVITY.y, vx² = (√3/2)·g·dx, so x = dx is reached at t = dx/vx. There vy·t -
		// g·t²/2 works out to dx/√3 + dy - dx/√3 = dy, so the arc passes through the aim point.
		// With dy = 0 the launch is 30 degrees. The value 1.7320508 is √3. A `direction.x` of zero
		// or less gives NaN or a division by zero.
		Vector3 velocity = new Vector3(Mathf.Sqrt(0.8660254f * -CONST.GRAVITY.y * direction.x),
		                               Mathf.Sqrt(-CONST.GRAVITY.y * 0.28867513f) *
		                               (Mathf.Sqrt(direction.x) + 1.7320508f * direction.y / Mathf.Sqrt(direction.x)) //	tg60
		                               );
		return velocity;
	}
	
	override public BaseAmmo MakeShot() {
		BaseAmmo result = base.MakeShot();
		result.Throw(GetVelocity());
		GameLogic.ShotTomato(true);
		return result;
	}

	override public void ShowAim() {
		if (_phase != PLANT_PHASE.AIM_LOOP)
			return;
		Prefabs.mat.SetPass(0);
        Vector3 velocity = GetVelocity();
		float time = 0;
		float size = 0.08f * CONST.CHARACTER_SIZE_MULTIPLIER;
		int dt = 10;
		GL.Begin(GL.QUADS);
		GL.Color(Color.white);
		while (true) {
			// Each step advances about 0.045 of path length, whatever the current speed along the
			// arc.
			time += 0.045f / Mathf.Sqrt(velocity.x * velocity.x + (velocity.y + CONST.GRAVITY.y * time) * (velocity.y + CONST.GRAVITY.y * time)); //	dt/ds = 1 / V, t = s / V
            Vector3 position = PathClass.CalculatePositionParabola(mouth.transform.position, velocity, time);
			// Only the right edge and the row-8 bottom are checked, because the arc always comes
			// back down.
			if (position.x > PathClass.XToCellCenterX(12) || position.y < PathClass.YToCellCenterY(8))
				break;
			++ dt;
			// `dt` starts at 10, so the first step draws a dot. After that, every tenth step draws
			// one, about 0.45 apart along the arc.
			if (dt < 10) {
				continue;
			}
			dt = 0;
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
