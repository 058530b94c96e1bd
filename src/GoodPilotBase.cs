/*
 * Drives one friendly plane through its phases. Appearance puts it in MOVE two cells left of
 * column 0. StartAttack switches only a moving plane to ATTACK. Update does nothing while paused;
 * otherwise it moves the plane each frame and destroys it once it passes column 13, or, once in
 * ESCAPE, once it climbs to row -2. Animation lengths cached by Init let PlayAnim skip clips the
 * model lacks.
 */
using UnityEngine;
using TorreNor;

/// <summary>
/// Friendly plane that crosses the field left to right along row 0. Tapped (GoodPilotClick), it
/// drops one bomb every BOMB_PERIOD seconds, as many as its health, and then climbs away.
/// </summary>
public class GoodPilotBase : MonoBehaviour {
	const float BOMB_PERIOD = 0.4f;

	protected static readonly string[] _animName = { "mov", "at" };

	public Animation anim;
	public PilotAmmoBase bomb;

	protected float _health = 0;
	protected float _healthMax = 0;
	protected float _speed = 0;
	protected float _time = 0;
	protected float[] animLength;
	protected GOOD_PILOT_PHASE _phase = GOOD_PILOT_PHASE.NO;

	public virtual void Init () {
		// Indexed by GOOD_PILOT_ANIM, so _animName must list its clips in that enum's order; a
		// missing clip gets length 0.
		animLength = new float[(int)GOOD_PILOT_ANIM.ALL];
		for (int i = 0; i < animLength.Length; i++) {
			animLength[i] = anim != null && anim[_animName[i]] ? anim[_animName[i]].length : 0;
		}
	}

	public void Awake () {
		Init();
	}

	public void Appearance (bool firstOfLevel) {
		transform.position = new Vector3(PathClass.XToCellCenterX(-2), PathClass.YToCellBottomY(0), 0.05f);
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		_phase = GOOD_PILOT_PHASE.MOVE;
		PlayAnim(GOOD_PILOT_ANIM.MOVE);
		if (firstOfLevel) GameLogic.ViewEnemy(GetType());
	}

	public Box GetCollider () {
		Vector3 p = transform.position;
		return new Box(new Vector2(p.x - CONST.CELL_RADIUS * 0.6f, p.y - CONST.CELL_RADIUS * 0.2f), new Vector2(p.x + CONST.CELL_RADIUS * 0.6f, p.y + CONST.CELL_RADIUS * 0.9f));
	}

	public void StartAttack () {
		if (_phase != GOOD_PILOT_PHASE.MOVE) return;
		_phase = GOOD_PILOT_PHASE.ATTACK;
		// Starting at a full period makes the first bomb drop on the very next Update.
		_time = BOMB_PERIOD;
		PlayAnim(GOOD_PILOT_ANIM.ATTACK);
	}

	public void Update () {
		if (GameLogic.isPause) return;
		_time += Time.deltaTime;
		switch (_phase) {
		case GOOD_PILOT_PHASE.ATTACK:
			if (GameLogic.isEnd) {
				StartEscape();
			} else if (_time >= BOMB_PERIOD) {
				_time = 0;
				DropBomb();
				// Health counts bombs: health 3 drops them at about 0, 0.4 and 0.8 s, then the
				// plane escapes.
				if (--_health <= 0) StartEscape();
			}
			// Falls through so the plane keeps flying right while it bombs.
			goto case GOOD_PILOT_PHASE.MOVE;
		case GOOD_PILOT_PHASE.MOVE:
			transform.position += _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right;
			if (transform.position.x > PathClass.XToCellCenterX(13)) Destroy(gameObject);
			break;
		case GOOD_PILOT_PHASE.ESCAPE:
			// Equal steps in cells right and up, so it climbs one cell up per cell across.
			transform.position += _speed * Time.deltaTime * (CONST.CELL_SIZE.x * Vector3.right + CONST.CELL_SIZE.y * Vector3.up);
			if (transform.position.y >= PathClass.YToCellCenterY(-2)) Destroy(gameObject);
			break;
		}
	}

	void DropBomb () {
		PilotAmmoBase b = (PilotAmmoBase)Instantiate(bomb);
		b.transform.position = transform.position;
		b.transform.parent = transform.parent;
		b.isPilot = true;
		b.Throw(new Vector2(_speed * CONST.CELL_SIZE.x, 0));
	}

	void StartEscape () {
		_phase = GOOD_PILOT_PHASE.ESCAPE;
		PlayAnim(GOOD_PILOT_ANIM.MOVE);
	}

	void PlayAnim (GOOD_PILOT_ANIM value) {
		if (animLength[(int)value] > 0) anim.Play(_animName[(int)value]);
	}
}
