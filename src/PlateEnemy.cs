/*
 * Runs a plate thrown by a gravedigger that lands on a reserved node and then stays there as a
 * stationary enemy. Each instance joins the static all list in Awake and leaves it in OnDestroy,
 * and GetCount counts the plates that are in STAY. Prepare must run before Throw: it reserves a
 * random free node in column 4 or 5, Throw aims at that node, and OnDestroy releases it.
 * PhaseUpdate flies the plate along an arc for TIME seconds and then switches to STAY. STAY is the
 * only phase in which the plate collides, can be eaten or hits pumpkins.
 */
using UnityEngine;
using System.Collections.Generic;

using TorreNor;

public class PlateEnemy : BaseEnemy {
	
	/// <summary>
	/// Throw flight time in seconds.
	/// </summary>
	private const float TIME = 1f;
	
	public Node node;
	
	private int _y;
	private float _startAngle;

	protected PLATE_PHASE _phase = PLATE_PHASE.NO;
	private Vector3 _startThrowPosition = Vector3.zero;
	private Vector3 _endThrowPosition = Vector3.zero;
	private float _endAngle = -90f;

	// Static
	public static List<PlateEnemy> all = new List<PlateEnemy>();
	
	public static void Add(PlateEnemy enemy) {
		all.Add(enemy);
	}

	public static void Remove(PlateEnemy enemy) {
		all.Remove(enemy);
	}

	public override void Awake() {
		base.Awake();
		Add(this);
	}
	
	public override void OnDestroy() {
		base.OnDestroy();
		Remove(this);
		EnemyDepthSort.RemoveItem(this);
		// Freeing the node lets later Prepare calls choose it again.
		if (node != null) { node.isBusy = false; node = null; }
	}

	/// <summary>
	/// Plates still being carried or in flight are not counted.
	/// </summary>
	public static int GetCount() {
		int num = 0;
		foreach (PlateEnemy obj in all) {
			if (obj._phase == PLATE_PHASE.STAY) num++;
		}
		return num;
	}

	public override void Init() {
		base.Init();
		_healthMax = _health = 8f;
	}

	public override int GetY() {
		return _y;
	}

	public bool Prepare() {
		List<Node> list = new List<Node>();
		foreach (Node node in Node.all) {
			if (node.x == 4 || node.x == 5) {
				if (!node.isBusy) list.Add(node);
			}
		}

		// Returns false without reserving anything when every candidate is busy, so the caller
		// keeps carrying the plate.
		if (list.Count == 0) return false;
		// Random.value can return 1.0, so the index is capped at the last entry.
		node = list[Mathf.Min((int)(Random.value * list.Count), list.Count - 1)];
		// Marking the node busy at once stops another plate from picking it before this one lands.
		node.isBusy = true;
		return true;
	}

	public void Throw(int y) {
		_phase = PLATE_PHASE.THROW;
		_time = 0f;
		_startThrowPosition = transform.position;
		_startAngle = transform.localRotation.eulerAngles.x;
		// The landing tilt is -90 ± 10 degrees.
		_endAngle += (Random.value * 2f - 1f) * 10f;
		_endThrowPosition = PathClass.NodeToCellBottom(node);
		// The depth row comes from the reserved node and is returned by GetY for depth sorting.
		_y = node.y;
		EnemyDepthSort.AddItem(this);
	}

	public override Box _GetCollider() {
		if (_phase == PLATE_PHASE.STAY)
			return new Box(new Vector2(transform.position.x - 0.35f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.35f * CONST.CELL_RADIUS, transform.position.y + 1.25f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x, transform.position.y), new Vector2(transform.position.x, transform.position.y));
	}

	public override bool CanCollide() {
		return _phase == PLATE_PHASE.STAY;
	}

	protected override void PhaseUpdate() {
		if (_phase == PLATE_PHASE.THROW) {
			// t runs from 0 to 1. The position is a linear blend from start to end plus a bump of
			// (1 - t) * t * 10 cell heights, which peaks at t 0.5 at 2.5 cell heights above the
			// straight line.
			float t = Mathf.Clamp(_time / TIME, 0f, 1f);
			Vector3 p = t * _endThrowPosition + (1 - t) * _startThrowPosition;
			p += (1 - t) * t * Vector3.up * CONST.CELL_SIZE.y * 10f;
			// Keeping z leaves the depth layering unchanged during the flight.
			p.z = transform.position.z;
			transform.position = p;
			Vector3 r = new Vector3(t * _endAngle + (1 - t) * _startAngle, 90f, 270f);
			transform.localRotation = Quaternion.Euler(r);
			// Landing switches to STAY, shakes the camera and attaches an impact effect to the
			// plate.
			if(_time >= TIME) {
				_phase = PLATE_PHASE.STAY;
				CameraDebug.Shake();
				GameObject obj = (GameObject)Object.Instantiate(Prefabs.fertelizerEffect[6]);
				obj.transform.parent = transform;
				obj.transform.position = transform.position;
			}
		}
	}

	protected override void StartDeath(bool burn) {
		// Only a plate that has been thrown spawns a break effect; an unthrown one just reports
		// its death and is destroyed.
		if (_phase > PLATE_PHASE.NO) {
			GameObject obj = (GameObject)Object.Instantiate(Prefabs.fertelizerEffect[5]);
			obj.transform.parent = transform.parent;
			obj.transform.position = transform.position + Vector3.up * 0.6f * CONST.CELL_RADIUS;
		}
		GameLogic.DeathEnemy(GetType(), pointsMul);
		Object.Destroy(gameObject);
	}

	protected override void ChangeState() {
		// mf.mesh gives this object its own mesh instance, so the UV shift does not alter other
		// plates.
		MeshFilter mf = GetComponent<MeshFilter>();
		Mesh m = mf.mesh;
		Vector2[] uvs = m.uv;
		for (int i = 0; i < uvs.Length; i++) {
			// Moves every UV a quarter of the texture to the right, which shows the next atlas
			// frame.
			uvs[i] += Vector2.right * 0.25f;
		}
		m.uv = uvs;
		mf.mesh = m;

		if(smr != null) base.ChangeState();
	}

	public override bool PumpkinCollide(Node node) {
		if (_phase == PLATE_PHASE.STAY) {
			// The plate hits when its column is within one of the given node and its row is
			// between node.y - 1 and node.y + 1; a plate at (4,2) hits node (5,3).
			if (this.node.x <= node.x + 1 && this.node.x >= node.x - 1 && this.node.y <= node.y + 1 && !(this.node.y < node.y - 1)) return true;
			else return false;
		} else return false;
	}

	public override bool CanEat() {
		return base.CanEat() && _phase == PLATE_PHASE.STAY;
	}

}
