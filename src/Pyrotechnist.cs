/*
 * A jumping enemy carrying a rocket whose wick timer starts at 10 to 18 s; once it runs out the
 * rocket pulses red for 2 s, then the timer is rerolled. While the wick is unlit it may plant the
 * rocket on a free node next to its path; deaths also credit the rocket while it is carried, and a
 * special death ends in an explosion.
 */
using UnityEngine;

public class Pyrotechnist : JumpEnemy {
	
	public PyrotechnistRocket rocket;
	public Transform[] itemBones;
	
	public ParticleEmitter wick;
    public ParticleEmitter fire;
	
	private float _wickTime;
	
	public Renderer rocketRenderer;
	
	public AudioClip[] spec_sounds;
	
	private bool _isItem = true;
	
	public override void Init(){
		base.Init();
		_healthMax=_health=10f;
		// Move clip lasts 1/0.6 ≈ 1.67 s jittered by 15%, shortened by the difficulty's jump
		// multiplier.
		animLength[2] = (1f+(Random.value*2f-1f)*0.15f)/0.6f/CONST.JUMP_SPEED_MUL[APvDZ_Progress.complexity+2];
		anim[_animName[2]].speed = anim[_animName[2]].length/animLength[2];	
		
		_wickTime = Random.value*8f + 10f;
	}
	
	public override TorreNor.Box _GetCollider () {
		if (_isItem)
			return new TorreNor.Box(new Vector2(transform.position.x-0.5f*CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x+0.4f*CONST.CELL_RADIUS, transform.position.y+1.5f*CONST.CELL_RADIUS));
		else 
			return new TorreNor.Box(new Vector2(transform.position.x-0.5f*CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x+0.4f*CONST.CELL_RADIUS, transform.position.y+1.3f*CONST.CELL_RADIUS));
	}
	
	protected override void  StartEscape () {
		_phase = JUMP_ENEMY_PHASE.ESCAPE_START;
		PlayAnim(3, _time);
	}
	
	protected override bool StartSpecial(){
		if (_isItem && _wickTime>0) {
			Node n = null;
			foreach (var node in Node.all) if (node.y==_nextNode.y && node.x-1==_nextNode.x && !node.isBusy) {n = node;break;}
			// Only for next-node x 4 to 8, with chance 1/(x−3): certain at 4, 1/2 at 5, 1/5 at 8.
			if (n!=null && _nextNode.x<=8 && _nextNode.x>=4 && Random.value<(1f/(_nextNode.x-3))) {
				rocket.node = n;
				// The node is reserved now; StartSpecialEnd detaches the rocket, shows it and
				// calls Stay.
				n.isBusy = true;
				_isItem = false;
				_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
				PlayAnim(10, _time);
				PlaySound(spec_sounds[2]);
				return true;
			}
		}
		return false;
	}
	protected override void StartSpecialEnd () {
		base.StartSpecialEnd ();
		if (rocket!=null) {
			rocket.transform.parent = transform.parent;
			rocket.renderer.enabled = true;
			rocket.Stay(_nextNode.y);
		}
	}
	
	protected override void StartDeath (bool burn) {
		base.StartDeath (burn);
		if (_isItem) GameLogic.DeathEnemy(typeof(PyrotechnistRocket), pointsMul);
	}
	
	public void MustFire () {
		if (_wickTime>0) _wickTime = 1.5f;
	}
	
	public override void LateUpdate () {
		// Emission is switched off each frame so only the explicit Emit calls below spawn wick
		// sparks.
		wick.emit = false;
		base.LateUpdate();
		if (_phase != JUMP_ENEMY_PHASE.SPECIAL_START) {
			if (!_isItem) {
				foreach (Transform it in itemBones) it.localScale = Vector3.zero;
			} else if(!GameLogic.isPause && _phase<JUMP_ENEMY_PHASE.SPECIAL_END) {
				var wasUnlit = _wickTime>0;
				_wickTime-=Time.deltaTime;
				if (_wickTime<=-2) {
					_wickTime = Random.value*8f + 10f;
				} else if (_wickTime<=0) {
					if (wasUnlit) PlaySound(spec_sounds[0]);
					// pulse = 2w(1−w), with w = −_wickTime/2 rising from 0 to 1 over the 2 s; at
					// _wickTime −1 it peaks at 0.5, multiplying the item bone's scale by 1.5 and
					// mixing half red into gray.
					var pulse = -_wickTime/2;
					pulse = pulse*(1-pulse)*2;
					itemBones[0].localScale*=1+pulse;
					if (_health>0) rocketRenderer.material.color = Color.red*pulse + (1-pulse)*Color.gray;
                    if (Random.value<0.05f) wick.Emit(1);
				}
			}
		}
	}
	
	public bool WickEnabled () {
		return _wickTime<0 && _phase<JUMP_ENEMY_PHASE.SPECIAL_END && _burnTime<=0;
	}
	
	public void StartSpecialDeath () {
        
		_time = 0;
		_phase = JUMP_ENEMY_PHASE.DEATH_SPECIAL;
		PlayAnim(18, 0);
        fire.emit = true;
        SetDefaultEffect();
		UnsetPoisonEffect();
		PlaySound(spec_sounds[1]);
		GameLogic.DeathEnemy(GetType(), pointsMul);
		GameLogic.DeathEnemy(typeof(PyrotechnistRocket), pointsMul);
	}
	
	protected override void NextPhase (bool blend) {
		base.NextPhase (blend);
		
		switch (_phase){
		case JUMP_ENEMY_PHASE.DEATH_SPECIAL:
            Destroy(gameObject);
            // Each count returned by Boom.Show adds one step to the FIREWORK achievement.
            for (var n=Boom.Show(itemBones[0].position, 1.3f*CONST.CELL_RADIUS, 5.1f, true, 0, true);n>0;n--) APvDZ_Progress.IncParam(ACHIEVEMENT.FIREWORK);
			break;
		}
		
	}
}
