/*
 * Switches which of the first two objects in g is active, on Awake and on each touch that begins.
 */
using UnityEngine;

public class TestFPS : MonoBehaviour {

	public GameObject[] g;
	public int cur;

	public void Awake ()
	{
		Switch ();
	}
	public void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
			if (Input.touches[i].phase == TouchPhase.Began)	Switch ();
	}

	private void Switch ()
	{
		g [cur].SetActive (true);
		// cur must be 0 or 1; 1-cur flips between them.
		cur = (1-cur);
		g [cur].SetActive (false);
	}
}
