/*
 * Shakes the camera vertically with a fading sine and calls an optional hook after each render.
 */
using UnityEngine;

public class CameraDebug : MonoBehaviour {
	public delegate void DeferredResultDelegate();
	public static DeferredResultDelegate onPostRenderCallback;

	void OnPostRender () {
		if (onPostRenderCallback != null) {
			onPostRenderCallback();
		}
	}

	private static CameraDebug _this;

	private float _shakeTime;
	public float shakeAmplitude = 0.1f;

	void Awake () {
		_this = this;
	}
	void OnDestroy () {
		_this = null;
	}

	public static void Shake () {
		Shake (0.5f);
	}
	public static void Shake (float time) {
		if (_this != null) {
			_this._shakeTime = time;
		}
	}

	void Update () {
		// Shake(0.5) gives an offset of shakeAmplitude times sin(100t) times t, which fades as t
		// runs down; the camera then returns to z -10.
		if (_shakeTime >= 0) {
			_shakeTime -= Time.deltaTime;
			if (_shakeTime <= 0) {
				transform.position = -10f * Vector3.forward;
			} else {
				transform.position = -10f * Vector3.forward + shakeAmplitude * Vector3.up * Mathf.Sin(_shakeTime * 100) * _shakeTime;
			}
		}
	}
}
