/*
 * Runs a rocket that stands still for six seconds, pulsing and emitting stars, then flies along an
 * accelerating arc toward one of two Fertilizer targets or toward a fallback cell. Stay starts the
 * countdown and registers the rocket for depth sorting. Fly chooses the target, frees the node and
 * swaps the particle effects. The rocket collides, can be eaten or hits pumpkins only during STAY,
 * and killing or retiring it then makes it explode in place. A flight that ends on a target causes
 * an explosion there and calls Fertilizer.MakeDamage.
 */
using UnityEngine;

using TorreNor;

public class PyrotechnistRocket : BaseEnemy {
	
	public Node node;
	
	private int _y;
	private Vector3 _startFlyPosition;
	private Vector3 _endFlyPosition;

	public ParticleSystem stars;
	public ParticleEmitter fire;
	public AudioClip sound;
	
	protected ROCKET_PHASE _phase = ROCKET_PHASE.NO;
	private Vector3 _startScale = Vector3.zero;
	/// <summary>
	/// 2 means no target; Fly sets it to 0 or 1 when a Fertilizer can be attacked.
	/// </summary>
	private int _target = 2;

	public override void Awake() {
		base.Awake();
		stars.Stop();
	}
	
	public override void OnDestroy() {
		base.OnDestroy();
		EnemyDepthSort.RemoveItem(this);
		if (node != null) { node.isBusy = false; node = null; }
	}
	
	public override void Init() {
		base.Init();
		_healthMax = _health = 3f;
	}
	
	public override int GetY() {
		return _y;
	}
	
	public void Stay(int y) {
		_time = 0f;
		_phase = ROCKET_PHASE.STAY;
		_startScale = transform.localScale;
		_y = y;
		EnemyDepthSort.AddItem(this);
		stars.Play();
	}
	
	
	protected override void PhaseUpdate() {
		if (_phase == ROCKET_PHASE.STAY) {
			// Retiring during STAY makes the rocket explode on the spot instead of flying.
			if (_retireStarted) {
				Object.Destroy(gameObject);
				Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, false);
			} else {
				if (_time >= 6f) {
					Fly();
				} else {
					Vector3 s = _startScale;
					// X scale swings between 1.0 and 1.4 of the start scale, through 4.5 cosine
					// cycles over the 6 seconds.
					s.x *= 1.2f - 0.2f * Mathf.Cos(_time / 6f * Mathf.PI * 9f);
					transform.localScale = s;
				}
			}
		} else if (_phase == ROCKET_PHASE.FLY) {
			if(_time >= 2f) {
				Object.Destroy(gameObject);
				// On the fallback flight _target stays 2, so the rocket vanishes with no explosion
				// or damage.
				if(_target < 2) {
					// Explodes at column 2, row 4 + 2 * _target, which is row 4 for target 0 and
					// row 6 for target 1.
					Boom.Show(PathClass.XYToCellCenter(2f, 4 + 2 * _target), 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
					Fertilizer.MakeDamage(_target);
				}
			}
			else {
				float t = Mathf.Clamp(_time / 2f, 0f, 1f);
				// Cubing t makes the rocket start slowly and speed up; the bump peaks at 15 cell
				// heights times (1 - t) * t, and the pitch turns from 350 to 180 degrees.
				t = t * t * t;
				Vector3 p = t * _endFlyPosition + (1 - t) * _startFlyPosition;
				p += (1 - t) * t * Vector3.up * CONST.CELL_SIZE.y * 15f;
				p.z = transform.position.z;
				transform.position = p;
				Vector3 r = new Vector3(t * 180f + (1 - t) * 350f, 90f, 270f);
				transform.localRotation = Quaternion.Euler(r);
			}
		}
	}
	
	private void Fly() {
		_time = 0;
		_phase = ROCKET_PHASE.FLY;
		_startFlyPosition = transform.position;
		// Target 0 is chosen if it can be attacked and either a coin flip wins or target 1 cannot
		// be attacked. Otherwise target 1 is chosen if it can be attacked. Failing both, the
		// rocket heads for cell (5, -2).
		if(Fertilizer.CanAttack(0) && (Random.value > 0.5f || !Fertilizer.CanAttack(1))) {
			_target = 0;
			_endFlyPosition = PathClass.XYToCellCenter(2, 3);
		} else if(Fertilizer.CanAttack(1)) {
			_target = 1;
			_endFlyPosition = PathClass.XYToCellCenter(2, 5);
		} else 
			_endFlyPosition = PathClass.XYToCellCenter(5, -2);
		
		// The node is freed at launch, so the cell can be taken again while the rocket is in
		// flight.
		if (node != null) { node.isBusy = false; node = null; }
		stars.Stop();
		fire.emit = true;
		PlaySound(sound);
	}

	public override bool CanCollide() {
		return _phase == ROCKET_PHASE.STAY;
	}
	
	public override Box _GetCollider() {
		if (_phase == ROCKET_PHASE.STAY)
			return new Box(new Vector2(transform.position.x - 0.25f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.25f * CONST.CELL_RADIUS, transform.position.y + 1.25f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x, transform.position.y), new Vector2(transform.position.x, transform.position.y));
	}
	
	protected override void StartDeath(bool burn) {
		Object.Destroy(gameObject);
		int i = Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, false);
		// Adds one WICK increment for each unit counted by Boom.Show's return value.
		while(i > 0) {
			APvDZ_Progress.IncParam(ACHIEVEMENT.WICK);
			i--;
		}
		GameLogic.DeathEnemy(GetType(), pointsMul);
	}

	public override bool PumpkinCollide(Node node) {
		if (_phase == ROCKET_PHASE.STAY) {
			if (this.node.x <= node.x + 1 && this.node.x >= node.x - 1 && this.node.y <= node.y + 1 && !(this.node.y < node.y - 1)) return true;
			else return false;
		} else return false;
	}

	public override bool CanEat() {
		return base.CanEat() && _phase == ROCKET_PHASE.STAY;
	}
}
