using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed = 1;
	/// <summary>
	/// These are static, so every Rotate shares one timer and phase. Each instance adds its own
	/// speed to that timer.
	/// </summary>
	private static float _time = 0;
	private static int phase = 0;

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
