/*
 * On each enable, slides the object's local position from x = -1.38 back to the origin over 0.3
 * seconds.
 */
using UnityEngine;

public class PauseSlide : MonoBehaviour {

	private float _time;

	public void OnEnable ()
	{
		_time = 0.3f;
		Update ();
	}

	public void Update ()
	{
		if (_time > 0)
		{
			_time = Mathf.Max (_time - Time.deltaTime, 0);
		}
		else _time = 0;
		transform.localPosition = -4.6f * Vector3.right * _time;
	}
}
