/*
 * Each frame, snaps the object's world z to 0 and keeps x and y.
 */
using UnityEngine;

public class ZeroZed : MonoBehaviour {

	public void Update () {
        this.transform.position -= Vector3.forward * this.transform.position.z;
	}
}
