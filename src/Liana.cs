/*
 * Moves a short-lived object away from its first position in either of two ways and destroys it
 * after 1.2 s of unpaused time.
 */
using UnityEngine;

public class Liana : MonoBehaviour {
	private Vector3 _startPosition = Vector3.zero;
	private float _time = 0f;
	public bool isBig;

	// Update is called once per frame
	public void LateUpdate () {
		if(GameLogic.isPause) {
			return;
		}

		if(_startPosition == Vector3.zero) {
			_startPosition = transform.position;
		}

		_time += Time.deltaTime;
		if(this.isBig) {
			// The big variant rises with y = 5·r·t², where r is the cell radius, so at t = 1 it is
			// 5 cell radii up. The small variant spins at 60°/s and drifts up-left at 5 cell radii
			// per second on each axis.
			transform.position = _startPosition + CONST.CELL_RADIUS * new Vector3(0, 5 * _time) * _time;
		} else {
			transform.eulerAngles -= Vector3.forward * Time.deltaTime * 60.0f;
			transform.position = _startPosition + CONST.CELL_RADIUS * new Vector3(-5, 5) * _time;
		}

		if(_time > 1.2f) {
			Destroy(gameObject);
		}
	}
}
