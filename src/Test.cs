/*
 * At start, logs CollisionClass.GetIntersect for two segments tested against the same box.
 */
using UnityEngine;
using TorreNor;

public class Test : MonoBehaviour {

	private void Start ()
	{
		Debug.Log (CollisionClass.GetIntersect (new Segment (new Vector2 (1, 4), new Vector2 (4, 1)), new Box (new Vector2 (0, 0), new Vector2 (5, 3))));
		Debug.Log (CollisionClass.GetIntersect (new Segment (new Vector2 (4, 4), new Vector2 (1, 1)), new Box (new Vector2 (0, 0), new Vector2 (5, 3))));

	}
	private void Update ()
	{

	}
}
