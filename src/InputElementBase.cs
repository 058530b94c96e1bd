using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Something on the field that can take a touch before the plants do. The list is kept in PRIORITY
/// order, so PlantControl offers a touch to bonuses before enemies.
/// </summary>
public abstract class InputElementBase : MonoBehaviour {
	public static List<InputElementBase> all = new List<InputElementBase>();

	public abstract PRIORITY priority { get; }

	public virtual void Awake () {
		int i = 0;
		while (i < all.Count && all[i].priority <= priority) i++;
		all.Insert(i, this);
	}

	public virtual void OnDestroy () {
		all.Remove(this);
	}

	/// <summary>
	/// Returns this when the element accepts touches at all; a disabled one (a caged frog) does not.
	/// </summary>
	public virtual InputElementBase Press (Vector2 position) {
		return enabled ? this : null;
	}
}
