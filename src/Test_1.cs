/*
 * Logs a greeting at start, then each frame's delta time.
 */
using UnityEngine;

public class Test_1 : MonoBehaviour
{
    public void Start ()
    {
        Debug.Log ("Hello, world!");
    }

    public void Update ()
    {
    	Debug.Log (Time.deltaTime);
    }
} 
