/*
 * Defines a plant that turns its head sideways (yaw) toward the aim point and fires ammo in a
 * straight line at a fixed speed. When upgraded above level 1, every third shot is a super shot.
 * `MakeShot` counts shots in `_ammoNumber`. `NextPhase` resets the count at `RELOAD_END` and
 * shifts UVs on a private copy of the head mesh, so the head shows whether the coming shot is
 * super. `AfterUpgrade` undoes that shift if the level falls back, and `ShowAim` draws the aim as
 * a dotted line with immediate-mode GL.
 */
using UnityEngine;

public class Corn : BasePlant {
    /// <summary>
    /// Counts shots in the current cycle: `MakeShot` raises it, and `NextPhase` sets it back to 0
    /// at `RELOAD_END` once it has reached 3.
    /// </summary>
    protected int _ammoNumber = 0;

    override public void Init()
    {
        param = new PlantParameter(0, 10, 1, 0.0f, 0.3f);

        base.Init();
        // The aim loop lasts twice the length it has once the base setup is done.
        param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] *= 2;
    }

    override protected void RotateHead()
    {
        Vector3 newRotation = head_.localRotation.eulerAngles;
        Vector3 direction = _aimPosition - (Vector2)mouth.transform.position;
        // The aim yaw is taken within 180 degrees of the current one (eulerAngles gives 0-360), so
        // the blends below turn the short way round.
        float angle = newRotation.y + Mathf.Repeat(Mathf.Atan2(direction.y, direction.x) * -Mathf.Rad2Deg + 75 - newRotation.y + 180, 360) - 180;
        // While aiming starts, the yaw moves from the current value toward the target by `_time`
        // over the phase length. For example, halfway (blend 0.5) from 10 toward 50 gives 30. The
        // length > 0 test avoids dividing by zero.
        if (_phase == PLANT_PHASE.AIM_START && param.phaseLength[(int)PLANT_PHASE.AIM_START] > 0)
        {
            float blend = _time / param.phaseLength[(int)PLANT_PHASE.AIM_START];
            newRotation.y = blend * angle + (1 - blend) * newRotation.y;
        }
        else if (_phase >= PLANT_PHASE.AIM_LOOP && _phase <= PLANT_PHASE.ATTACK_LOOP)
        {
            // For every phase from `AIM_LOOP` through `ATTACK_LOOP` in enum order, the head snaps
            // straight to the target yaw.
            newRotation.y = angle;
        }
        else if (_phase == PLANT_PHASE.ATTACK_END && param.phaseLength[(int)PLANT_PHASE.ATTACK_END] > 0)
        {
            // At the start of `ATTACK_END` (blend 0) the head stays on the target; as blend nears
            // 1, the current rotation is kept unchanged.
            float blend = _time / param.phaseLength[(int)PLANT_PHASE.ATTACK_END];
            newRotation.y = (1 - blend) * angle + blend * newRotation.y;
        }
        head_.localRotation = Quaternion.Euler(newRotation);
    }

    override public BaseAmmo MakeShot()
    {
        CornAmmo result = (CornAmmo)base.MakeShot();
        // The counter is raised before the test, so the third shot of a cycle (count 3) is the one
        // checked. Below upgrade level 2 it is marked not super.
        if (++_ammoNumber >= 3)
        {
            result.isSuper = _upgradeValue > 1;
        }
        // The speed is fixed at 10 along the aim direction. For example, an offset of (3,4)
        // normalises to (0.6,0.8) and gives a velocity of (6,8).
        result.Throw(10.0f * ((Vector3)(_aimPosition - (Vector2)mouth.transform.position)).normalized);
        // Corn reports its shot with false, where `Tomato` passes true.
        GameLogic.ShotTomato(false);
        return result;
    }

    override public void ShowAim()
    {
        if (_phase != PLANT_PHASE.AIM_LOOP)
            return;
        Prefabs.mat.SetPass(0);
        Vector3 velocity = ((Vector3)(_aimPosition - (Vector2)mouth.transform.position)).normalized;
        float time = 0;
        float size = 0.08f * CONST.CHARACTER_SIZE_MULTIPLIER;
        GL.Begin(GL.QUADS);
        GL.Color(Color.white);
        // Places a dot every 0.45 time units along the straight path. The loop ends only when a
        // point passes x 5 or leaves y -4..4.
        while (true)
        {
            time += 0.45f;
            Vector3 position = PathClass.CalculatePositionLine(mouth.transform.position, velocity, time);
            if (position.x > 5.0f || position.y < -4 || position.y > 4)
                break;
            // Each dot is a square of half-width `size` around the point, mapped to the whole
            // texture.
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

    protected override void NextPhase(bool blend)
    {
        base.NextPhase(blend);
        if (_phase == PLANT_PHASE.RELOAD_END)
        {
            // Wraps the count only after the third shot, so the first and second shots carry over
            // into the next reload.
            if (_ammoNumber >= 3)
                _ammoNumber = 0;
            if (_mesh == null)
            {
                // The shared mesh is copied once, so the UV edits change only this plant's head.
                _mesh = (Mesh)Instantiate(head.sharedMesh);
            }
            if (_upgradeValue > 1)
            {
                // Any super look is removed first by shifting UVs 55 to 60 back.
                if (_isSuper)
                {
                    Vector2[] uv = _mesh.uv;
                    for (int i = 55; i < 61; i++)
                    {
                        uv[i] -= new Vector2(0.044f, -0.83f);
                    }
                    _mesh.uv = uv; _isSuper = false; head.sharedMesh = _mesh;
                }
                // The super look is switched on when the next shot will be the third. After the
                // second shot (count 2) it turns on; after the third shot the count is back to 0,
                // so it stays off.
                if (_ammoNumber + 1 >= 3 && !_isSuper)
                {
                    Vector2[] uv = _mesh.uv;
                    for (int i = 55; i < 61; i++)
                    {
                        uv[i] += new Vector2(0.044f, -0.83f);
                    }
                    _mesh.uv = uv; _isSuper = true; head.sharedMesh = _mesh;
                }
            }
        }
    }

	override public void StartReload() {
		// Sets the phase directly, whatever phase the plant was in, before handing over to
		// `NextPhase`.
		_phase = PLANT_PHASE.RELOAD_START;
		NextPhase(false);
	}

    /// <summary>
    /// True while the UV shift is applied, so it is undone exactly once. It only becomes true after
    /// `_mesh` has been created.
    /// </summary>
    private bool _isSuper = false;
    public SkinnedMeshRenderer head;
    private Mesh _mesh;

    public override void AfterUpgrade()
    {
        base.AfterUpgrade();
        // Removes the super look when the upgrade level is 1 or less.
        if (_upgradeValue <= 1 && _isSuper)
        {
            Vector2[] uv = _mesh.uv;
            for (int i = 55; i < 61; i++)
            {
                uv[i] -= new Vector2(0.044f, -0.83f);
            }
            _mesh.uv = uv; _isSuper = false; head.sharedMesh = _mesh;
        }
    }
}
