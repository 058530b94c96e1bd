using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One of the two sacks the enemies attack; all[0] is target 0 (row 4), all[1] is target 1 (row 6).
/// Each holds HEALTH points, so GetCount is 6 while both are untouched; the level is lost at 0.
/// </summary>
public class Fertilizer : MonoBehaviour {
	public const int HEALTH = 3;

	public static List<Fertilizer> all = new List<Fertilizer>();

	int _health = HEALTH;

	public void Awake () {
		all.Add(this);
	}

	public void OnDestroy () {
		all.Remove(this);
	}

	/// <summary>
	/// Runs right after PlantControl.StartLevel made the two new sacks; the older ones it destroyed
	/// may still be listed until they are gone, so only the last two are kept.
	/// </summary>
	public static void Init () {
		if (all.Count > 2) all.RemoveRange(0, all.Count - 2);
		APvDZ_Progress.wasFertilizerDamage = false;
	}

	public int GetHealth () {
		return _health;
	}

	public static bool CanAttack (int target) {
		return target >= 0 && target < all.Count && all[target]._health > 0;
	}

	public static void MakeDamage (int target) {
		if (GameLogic.isEnd || !CanAttack(target)) return;
		all[target]._health--;
		APvDZ_Progress.wasFertilizerDamage = true;
		if (GetCount() <= 0) GameLogic.GameOver(false);
	}

	public static int GetCount () {
		int count = 0;
		foreach (Fertilizer fertilizer in all) count += fertilizer._health;
		return count;
	}

	public static bool CanRestore () {
		return GetCount() < all.Count * HEALTH;
	}

	/// <summary>
	/// Refills the emptiest sack; returns the points of health given back.
	/// </summary>
	public static int RestoreHealth () {
		Fertilizer weakest = null;
		foreach (Fertilizer fertilizer in all)
			if (weakest == null || fertilizer._health < weakest._health) weakest = fertilizer;
		if (weakest == null) return 0;
		int result = HEALTH - weakest._health;
		weakest._health = HEALTH;
		return result;
	}

	public static int RestoreAllHealth () {
		int result = 0;
		foreach (Fertilizer fertilizer in all) {
			result += HEALTH - fertilizer._health;
			fertilizer._health = HEALTH;
		}
		return result;
	}
}
