/*
 * Scrolls a material's main texture offset by speed in fixed steps, wrapping y to 0.66666 when it
 * goes below 0 and x back by 1 when it goes above 1.
 */
using UnityEngine;

public class UV2Offset : MonoBehaviour {
	int _step = 0;
	public int count = 10;

	public Material mat;
	public Vector2 speed = Vector2.zero;
	Vector2 _offset = Vector2.zero; 

	public void Start() {
		_offset = mat.mainTextureOffset;
	}

	public void FixedUpdate() {
		// The offset moves when the pre-increment _step exceeds count. With count 10, that is
		// every 12th FixedUpdate.
		if(_step++ > count) {
			_step=0;
			_offset += speed;
			if(_offset.y  < 0) {
				_offset.y = 0.66666f;
			}
			if(_offset.x > 1) {
				_offset.x -= 1;
			}
			mat.mainTextureOffset = _offset;
		}
	}
}
