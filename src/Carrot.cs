/*
 * A jumping enemy with 7 health that never attacks, cannot be eaten or hit by pumpkins, ignores
 * hits of 5000 or more and only clears _retireStarted on retire; its death is reported to Enemies
 * and may show a coin hint.
 */
using UnityEngine;

public class Carrot : JumpEnemy {
	
	public override void Init(){
		base.Init();
		_healthMax=_health=7f;
		// Move clip length is 1/1.5 s jittered by up to 15%, so the range is about 0.57 to
		// 0.77 s.
		animLength[(int)JUMP_ENEMY_ANIM.MOVE] = (1f+(Random.value*2f-1f)*0.15f)/1.5f;
		anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].speed = anim[_animName[(int)JUMP_ENEMY_ANIM.MOVE]].length/animLength[(int)JUMP_ENEMY_ANIM.MOVE];	
	}
	
	public override TorreNor.Box _GetCollider () {
		// Box spans from 0.2 cell radius left to 0.4 right of the pivot and 1.2 radii up from it.
		return new TorreNor.Box(new Vector2(transform.position.x-0.2f*CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x+0.4f*CONST.CELL_RADIUS, transform.position.y+1.2f*CONST.CELL_RADIUS));
	}
	
	protected override bool CanAttack(){
		return false;
	}

    protected override void StartDeath(bool burn) {
        Enemies.KillCarrot();
        base.StartDeath(burn);
    }
        
	protected override void  NextPhase (bool blend) {
        // The phase before base.NextPhase is saved so the hint fires only on the DEATH_START to
        // DEATH_LOOP step in location 3.
        bool begin = _phase == JUMP_ENEMY_PHASE.DEATH_START;
		base.NextPhase (blend);
        if (begin && _phase == JUMP_ENEMY_PHASE.DEATH_LOOP && GameLogic.levelLocationNumber == 3)
        {
            GameLogic.SetHint((int)COMICS_TEXT.TUTORIAL_COIN_BACK);
        }
	}
	
	protected override void  ChangeState ()
	{
		if (smr==null) return;
		// The mesh is cloned before the UV shift so other renderers sharing the original mesh keep
		// their UVs.
		Mesh mesh = (Mesh)Object.Instantiate(smr.sharedMesh);
        Vector2[] uv = mesh.uv;
		for (int i=uv.Length;i-->0;) {
			uv[i] = uv[i]+new Vector2(0.497f, -0.069f);
		}
        mesh.uv = uv;
		smr.sharedMesh = mesh;
	}

    public override bool CanEat()
    {
        return false;
    }

    public override bool PumpkinCollide(Node node) {
        return false;
    }


    public override void ApplyDamage(float value, bool burn)
    {
        if (value < 5000) base.ApplyDamage(value, burn);
    }

    public override void StartRetire()
    {
        _retireStarted = false;
    }
}
