using UnityEngine;

/// <summary>
/// The load under a parachute (Prefabs.aeroPrafab): shot down, it lets its bonus fall onto a shelf to be
/// picked by a tap, or, holding no bonus, it blows up as an aerial bomb. The parachute goes with it.
/// </summary>
public class AeroCargo : BaseEnemy {
	public Bonus bonusPrefab;

	public override void Init () {
		base.Init();
		_healthMax = _health = 0.5f;
	}

	public override TorreNor.Box _GetCollider () {
		Vector3 p = transform.position;
		return new TorreNor.Box(new Vector2(p.x - 0.4f * CONST.CELL_RADIUS, p.y - 0.4f * CONST.CELL_RADIUS), new Vector2(p.x + 0.4f * CONST.CELL_RADIUS, p.y + 0.4f * CONST.CELL_RADIUS));
	}

	protected override void StartDeath (bool burn) {
		if (bonusPrefab != null) {
			Bonus bonus = (Bonus)Instantiate(bonusPrefab);
			bonus.transform.position = transform.position;
			bonus.transform.parent = transform.parent.parent;
		} else {
			Boom.Show(transform.position, 2f * CONST.CELL_RADIUS, 4.1f, true, 0, false);
		}
		Destroy(transform.parent.gameObject);
	}

	public override bool CanEat () {
		return false;
	}
}
