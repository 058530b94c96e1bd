/*
 * Bonus-priority click handler. When a press lands inside its owner pilot's collider while the
 * game is neither paused nor ended, it starts the owner's attack and destroys itself, so it fires
 * only once.
 */
using UnityEngine;

public class GoodPilotClick : InputElementBase {
	public GoodPilotBase owner;

	public override PRIORITY priority {
		get {
			return PRIORITY.BONUS;
		}
	}

	public override InputElementBase Press(Vector2 position) {
		// A null from the base Press rejects the press before any hit test is made.
		if (base.Press(position) == null || GameLogic.isPause || GameLogic.isEnd) {
			return null;
		}
		if (this.HitTest(position)) {
			this.Activate();
			return this;
		}
		return null;
	}

	protected bool HitTest(Vector2 position) {
		return this.owner.GetCollider().IsIn(position);
	}

	protected virtual void Activate() {
		this.owner.StartAttack();
		Destroy(this);
	}

}
