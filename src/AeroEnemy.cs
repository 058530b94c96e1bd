/*
 * Runs a parachuted box enemy that falls from a random column above the grid, sways while falling
 * and scores according to how it ends. Appearance picks the start cell, the speed, the texture
 * tile and the health, points and penalty for this _id. PhaseUpdate then moves the box down as a
 * function of _time. If the box falls past row 9 it costs points and is destroyed. If it is
 * killed, it gives points only when BaseAmmo.ammo matches _id and takes points away otherwise.
 */
using UnityEngine;

using TorreNor;

public class AeroEnemy : BaseEnemy {

	private Vector3 _startPosition;
	private float _speed = 0.5f;

	public int _id;
	public Transform box;

	private float _points;
	private float _penalty;

	private bool wasView = false;

	protected override void PhaseUpdate() {
		base.PhaseUpdate();

		// Position is recomputed from _startPosition every frame rather than accumulated, so it
		// depends only on _time; with _speed 0.5, after 4 time units the box is two cell heights
		// below its start.
		transform.position = _startPosition - Vector3.up * _time * _speed * CONST.CELL_SIZE.y;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Sin(_time) * 30f);

		// Dropping below row 9's centre counts as an escape: twice the box points are subtracted
		// and the object is removed.
		if (transform.position.y < PathClass.YToCellCenterY(9)) {
			GameLogic.AddPoints(-2*CONST.PARASHUTE_BOX_POINTS[_id], "PARASHUTE BOX ESCAPE");
			Object.Destroy(gameObject);
		}

		// wasView makes the ViewEnemy report fire only once, on the first frame below row 0's
		// centre.
		if (!wasView && transform.position.y < PathClass.YToCellCenterY(0)) {
			wasView = true;
			GameLogic.ViewEnemy(GetType());
		}
	}

	public override void Appearance() {
		// The column is 4 plus floor(Random.value * 6), normally 4 to 9, and the depth offset is
		// 7.6 to 7.8 along -forward.
		transform.position = _startPosition = PathClass.XYToCellCenter((int)(Random.value * 6f) + 4, -2f) - (7.6f + 0.2f * Random.value) * Vector3.forward;
		// Random factor 0.9 to 1.1 times a difficulty multiplier; complexity is offset by 2 to
		// index the table.
		_speed *= (Random.value * 0.2f + 0.9f)*CONST.FLY_SPEED_MUL[APvDZ_Progress.complexity+2];
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * SIZE;
		// Picks a quarter-size tile from a 4x4 atlas: column _id % 4, vertical offset (1 - _id /
		// 4) * 0.25 with integer division, so _id 5 gives (0.25, 0).
		box.renderer.material.mainTextureOffset = new Vector2(0.25f * (_id % 4), (1 - _id / 4) * 0.25f);
		_health = CONST.PARASHUTE_ENEMY_HEALTH[_id];
		_points = CONST.PARASHUTE_ENEMY_POINTS[_id];
		_penalty = CONST.PARASHUTE_ENEMY_PENALTY[_id];
	}

	public override Box _GetCollider() {
		return new Box(new Vector2(box.position.x - 0.5f * CONST.CELL_RADIUS, box.position.y - 0.5f * CONST.CELL_RADIUS), new Vector2(box.position.x + 0.5f * CONST.CELL_RADIUS, box.position.y + 0.5f * CONST.CELL_RADIUS));
	}

	protected override void StartDeath(bool burn) {
		GameObject obj = (GameObject)Object.Instantiate(Prefabs.fertelizerEffect[3]);
		obj.transform.parent = transform.parent;
		obj.transform.position = box.position;
		// Matching ammo adds _points and the kill points; any other ammo subtracts _penalty and
		// twice the box points.
		GameLogic.AddBoxPoints(BaseAmmo.ammo == _id ? _points : -_penalty);
		if(BaseAmmo.ammo == _id)
			GameLogic.AddPoints(CONST.PARASHUTE_BOX_POINTS[_id],"PARASHUTE BOX KILL");
		else
			GameLogic.AddPoints(-2*CONST.PARASHUTE_BOX_POINTS[_id],"PARASHUTE BOX KILL WRONG");
		base.StartDeath(false);
		Object.Destroy(gameObject);
	}
}
