using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Something still in the air that may yet bring a bonus; a bonus level is won only when none is left.
/// </summary>
public class AeroBase : MonoBehaviour {
	public static List<AeroBase> all = new List<AeroBase>();

	public virtual void Awake () {
		all.Add(this);
	}

	public virtual void OnDestroy () {
		all.Remove(this);
	}
}
