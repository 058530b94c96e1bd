/*
 * A jump enemy with 7 health that cannot be eaten or hit by pumpkins and reports it can attack
 * only when its next node is Node.endNodes[3]. When it dies it does not use the base death
 * handling: it shows an explosion and removes itself at once. ChangeState swaps its look by
 * shifting the UVs of a copy of its mesh.
 */
using UnityEngine;
using TorreNor;

public class CarrotBombNew : JumpEnemy
{
	public override void Init()
	{
		base.Init();

		_healthMax = _health = 7;
		// Work animation length is 1 ±15% divided by 1.5. For example, Random.value 1 gives 1.15 /
		// 1.5 ≈ 0.767 s, so the range is about 0.567 to 0.767 s.
		animLength[(int)JUMP_ENEMY_ANIM.WORK] = (1 + (Random.value * 2 - 1) * 0.15f) / 1.5f;
		// Playback speed is the clip length divided by the target length, so the clip finishes in
		// exactly animLength.
		anim[_animName[(int)JUMP_ENEMY_ANIM.WORK]].speed = anim[_animName[(int)JUMP_ENEMY_ANIM.WORK]].length / animLength[(int)JUMP_ENEMY_ANIM.WORK];
		
		_back = true;
	}

	public override Box _GetCollider()
	{
		return new Box(new Vector2( transform.position.x - CONST.CELL_RADIUS * 0.4f, transform.position.y)
		               , new Vector2( transform.position.x + CONST.CELL_RADIUS * 0.2f, transform.position.y + CONST.CELL_RADIUS * 1.2f));
	}

	protected override bool CanAttack() {
		return _nextNode == Node.endNodes[3];
	}

	protected override void StartDeath(bool burn)
	{
        Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, true);
        Destroy(gameObject);
	}

    protected override void ChangeState()
    {
        if(smr == null){
            return;
        }
        else
        {
            // Instantiate gives this renderer its own copy of the shared mesh, so the UV shift
            // does not reach other objects that use the original. A second call copies the already
            // shifted mesh and shifts it again.
            Mesh mesh = (Mesh)Instantiate(smr.sharedMesh);
            
            Vector2[] vs = mesh.uv;
            for (int i = 0; i < vs.Length; i++)
            {
                vs[i] += new Vector2(0.497f, -0.069f);
            }
            mesh.uv = vs;
            smr.sharedMesh = mesh;
        }        
    }

	public override bool CanEat() {
		return false;
	}

    public override  bool PumpkinCollide(Node node) {
		return false;
	}
}
