using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Something still in the air that may yet bring a bonus (a Parachute); a bonus level is won only when
/// none is left, and the last one gone, unshot, with no bonus left, wins it as the last bonus does.
/// </summary>
public class AeroBase : MonoBehaviour {
	public static List<AeroBase> all = new List<AeroBase>();

	public virtual void Awake () {
		all.Add(this);
	}

	public virtual void OnDestroy () {
		all.Remove(this);
		if (GameLogic.bonusChanses!=null && GameLogic.bonusChanses.totalCount>0 && Bonus.all.Count<=0 && Bonuses.count>=GameLogic.bonusChanses.totalCount && all.Count==0) GameLogic.GameOver(true);
	}
}
