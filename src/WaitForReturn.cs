using System;
using UnityEngine;

/// <summary>
/// Runs an action once, when the app comes back to the foreground.
/// </summary>
public class WaitForReturn : MonoBehaviour {
	Action _action;

	public static void Do(Action action) {
		new GameObject("WaitForReturn").AddComponent<WaitForReturn>()._action = action;
	}

	void OnApplicationPause(bool pause) {
		if (!pause && _action != null) {
			Action action = _action;
			_action = null;
			Destroy(gameObject);
			action();
		}
	}
}
