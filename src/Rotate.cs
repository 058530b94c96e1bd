using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed = 1;
	/// <summary>
	/// Each Rotate keeps its own timer and phase, advanced by its own speed.
	/// </summary>
	private float _time = 0;
	private int phase = 0;

	public void Update ()
	{
		_time += Time.deltaTime * speed;
		if (_time >= 1)
		{
			// Steps 30 degrees clockwise per unit of time, with 12 steps making a full turn.
			if (--phase < 0) phase += 12;
			transform.eulerAngles = new Vector3 (0, 0, phase*30);
			_time--;
		}
	}
}
