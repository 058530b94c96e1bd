/*
 * Moves the x of mesh vertices 1 and 2 to ±0.5 plus a sine offset with a random phase per object;
 * one full cycle takes 2×period seconds.
 */
using UnityEngine;
public class Skew : MonoBehaviour
{
	public float	amplitude = 1.0f / 100.0f;
	public float	period = 0.1f;
	
	private float	_phase = 0.0f;
	private Mesh	_mesh;
	private Vector3[] _vertices;
	
	void	Start()
	{
		_mesh = GetComponent<MeshFilter>().mesh;
		_vertices = _mesh.vertices;
		_phase = 2*Mathf.PI*Random.value;
	}
	
	void	Update()
	{
		float	offset = amplitude * Mathf.Sin((Time.fixedTime * Mathf.PI) / period + _phase);
		_vertices[1].x = 0.5f + offset;
		_vertices[2].x = -0.5f + offset;
		
		_mesh.vertices = _vertices;
	}
}
