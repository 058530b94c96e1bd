/*
 * Every LateUpdate, overwrites the object's world rotation with the fixed Euler angles in target.
 */
using UnityEngine;

public class AlignRotate : MonoBehaviour
{
	private Transform _transform;

	public Vector3 target = Vector3.up * 90;

	public void Awake ()
	{
		this._transform = this.transform;
	}

	public void LateUpdate ()
	{
		this._transform.eulerAngles = this.target;
   	}
}
