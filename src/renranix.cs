/*
 * Logs two constants picked by type: Get<t> boxes 5 for int, 1.23456f for float, and returns null
 * for any other type.
 */
using UnityEngine;
using System;

public class renranix : MonoBehaviour {
        private System.Object Get<t>()
        {
            Type type = typeof(t);
            if (type == typeof(int))
            {
                return 5;
            }
            else if (type == typeof(float))
            {
                return 1.23456f;
            }
             
            return null;
        }

	// Use this for initialization
	void Start () {

          Debug.Log(Get<int>()); 
        Debug.Log(Get<float>());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
