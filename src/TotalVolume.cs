using UnityEngine;

/// <summary>
/// Holds a plain volume value set from the inspector; Start does nothing.
/// </summary>
public class TotalVolume : MonoBehaviour {
    public float value;
	// Use this for initialization
	public void Start () {
	}
}
