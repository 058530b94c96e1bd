/*
 * Circles the object around a point lying amplitude above its start position, one turn every
 * 2×period seconds, starting at a random angle.
 */
using UnityEngine;
public class Sky : MonoBehaviour
{
	public float	amplitude = 1.0f / 100.0f;
	public float	period = 0.1f;
	
	private float	_phase = 0.0f;
	private Vector3 _startPosition = new Vector3();

	void	Start()
	{
		_startPosition = transform.position;
		_phase = 2*Mathf.PI*Random.value;
	}
	
	void	Update()
	{
		float	alpha = (Time.fixedTime * Mathf.PI) / period + _phase;
		transform.position = _startPosition + amplitude * new Vector3(Mathf.Cos(alpha), Mathf.Sin(alpha)+1.0f, 0.0f);
	}
}
