/*
 * Spawns bonus drops during a level on a countdown timer and picks bonus types from weighted
 * chances. The scene's instance registers itself in _this, and the static members work through it.
 * StartLevel must run before each level to clear old drops, counters and timers.
 */
using UnityEngine;

public class Bonuses : MonoBehaviour {
	private static Bonuses _this;

	public static int count;
	public static int goldCount;
	public static int silverCount;
	public static bool canShake;

	private float _aeroBonusTime;
	private float _reloadTime;

	void Awake () {
		_this = this;
	}
	void OnDestroy () {
		_this = null;
	}

	public static void StartLevel () {
			// Without a live instance, the counters keep their old values.
			if (_this == null) {
				Debug.LogError("Bonuses NULL!");
				return;
			}
			foreach (Transform child in _this.transform) {
				Destroy(child.gameObject);
			}
			_this._aeroBonusTime = GameLogic.bonusChanses.maxTime;
			count = 0;
			goldCount = 0;
			silverCount = 0;
			canShake = false;
			_this._reloadTime = 0f;
	}

	void Update () {
			// Stops spawning while paused, after the end, and once count reaches totalCount; a
			// totalCount of 0 or less means there is no cap.
			if (GameLogic.isPause || GameLogic.isEnd || (GameLogic.bonusChanses.totalCount > 0 && count >= GameLogic.bonusChanses.totalCount)) {
				return;
			}
			if (_aeroBonusTime > 0) {
				_aeroBonusTime -= Time.deltaTime;
				if (_aeroBonusTime <= 0) {
					BonusChanses chanses = GetChanses();
					if (chanses.total > 0) {
						// The first prefab is used when Random.value falls under the aerobomb
						// share, otherwise the second.
						Parachute bonus = (Parachute)Instantiate(Prefabs.aeroPrafab[Random.value < chanses.aerobomb ? 0 : 1]);
						bonus.transform.position = new Vector3(50, 0, 0);
						bonus.transform.parent = transform;
						count++;
					} else {
						Debug.Log("no need bonus");
					}
					// The timer restarts even when no bonus was dropped. Example: minTime 5,
					// maxTime 15 and Random.value 0.3 give 8 seconds.
					_aeroBonusTime = chanses.minTime + (chanses.maxTime - chanses.minTime) * Random.value;
				}
			}
			if (_reloadTime > 0) {
				_reloadTime -= Time.deltaTime;
			}
	}

	public static bool isReload {
		get {
			return _this._reloadTime > 0;
		}
	}

	/// <summary>
	/// Works on a copy of the level's chances: ICE is switched off with all 6 fertilizers and
	/// scaled up with 2 or fewer, and each coin type is switched off at its cap.
	/// </summary>
	private static BonusChanses GetChanses () {
		BonusChanses chanses = new BonusChanses(GameLogic.bonusChanses);
		if (Fertilizer.GetCount() == 6) {
			chanses[(int)BONUS_TYPE.ICE] = 0f;
		} else if (Fertilizer.GetCount() <= 2) {
			chanses[(int)BONUS_TYPE.ICE] *= CONST.FERTILIZER_EXTRA_MUL;
		}
		if (chanses.coinSilverCount > 0 && silverCount >= chanses.coinSilverCount) {
			chanses[(int)BONUS_TYPE.COIN_SILVER] = 0f;
		}
		if (chanses.coinGoldCount > 0 && goldCount >= chanses.coinGoldCount) {
			chanses[(int)BONUS_TYPE.COIN_GOLD] = 0f;
		}
		if (canShake) {
			chanses[(int)BONUS_TYPE.SHAKE] = 0f;
		}

		chanses.Normalize();

		return chanses;
	}

	/// <summary>
	/// Walks the cumulative chances until they reach a random value, counting coin picks toward
	/// their caps. If the sum stays below that value, it returns COIN_SILVER uncounted.
	/// </summary>
	public static BONUS_TYPE GetBonusType () {
		float rnd = Random.value;
		float temp = 0f;
		BonusChanses chanses = GetChanses();
		for (int i=0; i<(int)BONUS_TYPE.TOTAL; i++) {
			temp += chanses[i];
			if (rnd <= temp) {
				if (i == (int)BONUS_TYPE.COIN_SILVER) {
					Bonuses.silverCount ++;
				} else if (i == (int)BONUS_TYPE.COIN_GOLD) {
					Bonuses.goldCount ++;
				}
				return (BONUS_TYPE)i;
			}
		}
		Debug.Log("f#ck!");
		return BONUS_TYPE.COIN_SILVER;
	}

	/// <summary>
	/// isReload stays true until Update has counted these 10 seconds down.
	/// </summary>
	public static void Reload () {
		_this._reloadTime = 10f;
	}
}
