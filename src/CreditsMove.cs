/*
 * Scrolls the object up 0.4 units per second from its local origin, restarting at zero on enable
 * and after passing 11.8.
 */
using UnityEngine;

public class CreditsMove : MonoBehaviour {

	public void OnEnable ()
	{
		this.transform.localPosition = Vector3.zero;
	}
	public void Update ()
	{
		this.transform.localPosition += Vector3.up * Time.deltaTime * .4F;
		if (this.transform.localPosition.y > 11.8F) this.transform.localPosition = Vector3.zero;
	}
}
