/*
 * Enemy-priority input element that passes presses to its bird's Click, unless the game is paused.
 * It claims the press when the bird reports a hit.
 */
using UnityEngine;

public class SturdlyFellowClick : InputElementBase {
	public BirdEnemy bird;

	public override PRIORITY priority {
		get {
			return PRIORITY.EMENY;
		}
	}

	public override InputElementBase Press(Vector2 position) {
		if(GameLogic.isPause) {
			return null;
		}
		if(this.bird.Click(position)) {
			return this;
		}
		return null;
	}
}
