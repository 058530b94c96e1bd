/*
 * Shows short-lived comic-style word sprites over the battlefield, parented under the enemies'
 * transform at a fixed z of -8.1. Appearance makes each one from the prefab and picks its sprite.
 * It also uses two static fields to settle words made in the same frame: a specific word replaces
 * an UNKNOWN one, and an UNKNOWN made after a specific word is dropped. LateUpdate then pins
 * scale, local position and rotation to the stored values. Each object destroys itself after 1.05
 * s.
 */
using UnityEngine;

public class ComicsText : MonoBehaviour {
	private COMICS_TEXT type = COMICS_TEXT.UNKNOWN;
	public Vector3 _position = Vector3.zero;
	/// <summary>
	/// Per-axis factors on CHARACTER_SIZE_MULTIPLIER: the sprite is drawn at a quarter of it in
	/// width and half of it in height.
	/// </summary>
	Vector3 _ls = new Vector3(0.25f, 0.5f, 1f);
	float _rotation;
	public SpriteRenderer spriteRenderer;
	public Sprite[] sprites;
	/// <summary>
	/// Frame number of the last text kept by Appearance; -1 means none yet.
	/// </summary>
	static private int _prevFrameCount = -1;
	/// <summary>
	/// Last text kept this frame, shared across all instances.
	/// </summary>
	static private ComicsText _prev;

	public void Awake() {
		GameObject.Destroy(gameObject, 1.05f);
	}

	public void LateUpdate() {
		// Scale, place and turn are set from the fixed values each frame, so they hold over the
		// 1.05 s life.
		Vector3 v = Vector3.one*CONST.CHARACTER_SIZE_MULTIPLIER;
		v.x = v.x*_ls.x;
		v.y = v.y*_ls.y;
		transform.localScale = v;
		transform.localPosition = _position;
		transform.localRotation = Quaternion.Euler(Vector3.forward*_rotation);
	}

	static public void Appearance(Vector2 position, COMICS_TEXT index) {
		Appearance(position, index, 0f);
	}

	static public void Appearance(Vector2 position, COMICS_TEXT index, float rotation) {
		ComicsText text = Instantiate(Prefabs.comicsTextPrefab) as ComicsText;
		text.transform.parent = Enemies.GetTransform();
		text.transform.position = new Vector3(position.x, position.y, -8.1f);
		// The local position is taken after parenting, so LateUpdate keeps the text at the same
		// place relative to the enemies' transform.
		text._position = text.transform.localPosition;
		text._rotation = rotation;
		text.type = index;
		// The enum value is the sprite index, so sprites must hold an entry for each COMICS_TEXT
		// value; UNKNOWN has none and keeps the prefab's sprite.
		if (index!=COMICS_TEXT.UNKNOWN) text.spriteRenderer.sprite = text.sprites[(int)index];
		// A new frame, or a destroyed previous text (Unity null), starts over: the new text
		// becomes the one to compare against.
		if (_prev==null || _prevFrameCount<Time.frameCount) {
			_prev = text;
			_prevFrameCount = Time.frameCount;
		} else {
			// Only pairs with UNKNOWN are settled. For example, UNKNOWN then POW in one frame
			// removes UNKNOWN and keeps POW, while POW then UNKNOWN removes the new UNKNOWN. Two
			// UNKNOWNs, or two specific words, both stay.
			if (_prev.type==COMICS_TEXT.UNKNOWN && text.type==COMICS_TEXT.SMASHED) {
				Destroy(_prev.gameObject);
				_prev = text;
			} else if (_prev.type==COMICS_TEXT.SMASHED && text.type==COMICS_TEXT.UNKNOWN) {
				Destroy(text.gameObject);
			} else if (_prev.type==COMICS_TEXT.UNKNOWN && text.type==COMICS_TEXT.GODLIKE) {
				Destroy(_prev.gameObject);
				_prev = text;
			} else if (_prev.type==COMICS_TEXT.GODLIKE && text.type==COMICS_TEXT.UNKNOWN) {
				Destroy(text.gameObject);
			} else if (_prev.type==COMICS_TEXT.UNKNOWN && text.type==COMICS_TEXT.CLINK) {
				Destroy(_prev.gameObject);
				_prev = text;
			} else if (_prev.type==COMICS_TEXT.CLINK && text.type==COMICS_TEXT.UNKNOWN) {
				Destroy(text.gameObject);
			} else if (_prev.type==COMICS_TEXT.UNKNOWN && text.type==COMICS_TEXT.POW) {
				Destroy(_prev.gameObject);
				_prev = text;
			} else if (_prev.type==COMICS_TEXT.POW && text.type==COMICS_TEXT.UNKNOWN) {
				Destroy(text.gameObject);
			}
		}
	}
}
