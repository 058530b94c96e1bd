/*
 * Keeps the player's saved progress: achievement state in a static array of APvDZ_Achievement
 * objects, level points and stars in PlayerPrefs, and a difficulty offset. Init must run first. It
 * builds the achievement array, whose ids depend on APvDZ_Platform.current, and hooks the platform
 * services so that ReportAndSave pushes progress once they are ready. During play, IncParam counts
 * events into an achievement's levelParam. On a win, EndLevel folds those counts into progress
 * through UnlockAchievement, which pays coins, queues the index in newAchievements, saves and
 * reports. AddPoints keeps each level's best score and the running total, and submits the total to
 * a leaderboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class APvDZ_Progress {

	public static string PREFIX_KEY = "ap_apvdz_";
	
	#region ACHIEVEMENTS

	/// <summary>
	/// Indexed by (int)ACHIEVEMENT and null until Init runs, so every accessor below throws a
	/// NullReferenceException if it is called earlier.
	/// </summary>
	private static APvDZ_Achievement[] _achievements = null;
	/// <summary>
	/// Parallel to _achievements by index: GetAchievementFileName returns the entry at the enum's
	/// position, so this list, the array built in Init and ACHIEVEMENT must keep one order.
	/// </summary>
	private static string[] _achievementFileName = {
		"boec",
		"gryppa",
		"otryad",
		"armia",
		"demobilizacia",
		"borodino",
		"nokaut",
		"posledniyboy",
		"ohotniknavampirov",
		"speshka",
		"masterdrobovika",
		"lavina",
		"bogatuyyrogay",
		"popolnenie",
		"naposledneysekynde",
		"chistoenebo",
		"bogopodobnuy",
		"posledniygeroy",
		"nepobedimuy",
		"lynnayapohodka",
		"perereglianny",
		"dosvidaniyamerry",
		"krytoepike",
		"otrava",
		"klabische",
		"triller",
		"salut",
		"ledushki",
		"oglyshenisieden",
		"gordunya",
		"fitil",
		"polkovodec"
	};

	/// <summary>
	/// Returns the stored percentage, where 100 means complete; id is a raw index with no bounds
	/// check.
	/// </summary>
	public static float GetAchievementProgress(int id) {
		return (float)_achievements[id].progress;
	}

	public static bool WasPostedFacebook (ACHIEVEMENT achievement)
	{
		return _achievements[(int)achievement].facebook;
	}
	/// <summary>
	/// Sets the flag and calls Save on that entry right away, so WasPostedFacebook returns true
	/// from then on.
	/// </summary>
	public static void PostFacebook (ACHIEVEMENT achievement)
	{
		APvDZ_Achievement a = _achievements[(int)achievement];
		a.facebook = true;
		a.Save();
	}

	public static bool WasPostedTwitter (ACHIEVEMENT achievement)
	{
		return _achievements[(int)achievement].twitter;
	}
	public static void PostTwitter (ACHIEVEMENT achievement)
	{
		APvDZ_Achievement a = _achievements[(int)achievement];
		a.twitter = true;
		a.Save();
	}

	public static string GetAchievementFileName(ACHIEVEMENT id){
		return _achievementFileName[(int)id];
	}

	public static void Init () {
		Debug.Log("Init progress");
		// The array is built only once; later calls keep the existing array and run the rest of
		// Init again.
		if (_achievements == null) {
			if (APvDZ_Platform.current == PLATFORM.ONFLY) {
				// Each entry's index must match ACHIEVEMENT. Entries with no type use the
				// constructor's defaults, and typed entries pass an ACHIEVEMENT_TYPE and a number.
				_achievements = new APvDZ_Achievement[] {
					new APvDZ_Achievement("ACHIEVEMENT_ID_01"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_02"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_03"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_04"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_05"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_06"),
					new APvDZ_Achievement("XXXXXXXXXXXXXXXXXA"),
					new APvDZ_Achievement("XXXXXXXXXXXXXXXXXB"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_09"),
					new APvDZ_Achievement("XXXXXXXXXXXXXXXXXC", ACHIEVEMENT_TYPE.LEVEL, 30),	// speshka
					new APvDZ_Achievement("ACHIEVEMENT_ID_11", ACHIEVEMENT_TYPE.LEVEL, 7),
					new APvDZ_Achievement("ACHIEVEMENT_ID_12", ACHIEVEMENT_TYPE.LEVEL, 5),
					new APvDZ_Achievement("ACHIEVEMENT_ID_13", ACHIEVEMENT_TYPE.LEVEL, 1),
					new APvDZ_Achievement("ACHIEVEMENT_ID_14", ACHIEVEMENT_TYPE.LEVEL, 3),
					new APvDZ_Achievement("ACHIEVEMENT_ID_15", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement("ACHIEVEMENT_ID_16", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement("ACHIEVEMENT_ID_17", ACHIEVEMENT_TYPE.GAME, 15),
					new APvDZ_Achievement("ACHIEVEMENT_ID_18"),
					new APvDZ_Achievement("ACHIEVEMENT_ID_19", ACHIEVEMENT_TYPE.GAME, 75),
					new APvDZ_Achievement("ACHIEVEMENT_ID_20", ACHIEVEMENT_TYPE.GAME, 15),
					new APvDZ_Achievement("XXXXXXXXXXXXXXXXXD", ACHIEVEMENT_TYPE.GAME, 5),     // perereglianny
					new APvDZ_Achievement("ACHIEVEMENT_ID_22", ACHIEVEMENT_TYPE.GAME, 30),
					new APvDZ_Achievement("ACHIEVEMENT_ID_23", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement("ACHIEVEMENT_ID_24", ACHIEVEMENT_TYPE.LEVEL, 10),
					new APvDZ_Achievement("ACHIEVEMENT_ID_25", ACHIEVEMENT_TYPE.LEVEL, 1),
					new APvDZ_Achievement("ACHIEVEMENT_ID_26", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement("ACHIEVEMENT_ID_27", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement("ACHIEVEMENT_ID_28", ACHIEVEMENT_TYPE.GAME, 1),
					new APvDZ_Achievement("ACHIEVEMENT_ID_29", ACHIEVEMENT_TYPE.GAME, 1),
					new APvDZ_Achievement("ACHIEVEMENT_ID_30", ACHIEVEMENT_TYPE.GAME, 3),
					new APvDZ_Achievement("ACHIEVEMENT_ID_31", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement("ACHIEVEMENT_ID_32")
				};
			} else {
				// Other platforms build each id from APvDZ_Platform.prefix plus the matching name
				// in _achievementFileName, with the same types and numbers as the branch above.
				_achievements = new APvDZ_Achievement[] {
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".boec"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".gryppa"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".otryad"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".armia"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".demobilizacia"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".borodino"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".nokaut"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".posledniyboy"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".ohotniknavampirov"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".speshka", ACHIEVEMENT_TYPE.LEVEL, 30),		// speshka
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".masterdrobovika", ACHIEVEMENT_TYPE.LEVEL, 7),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".lavina", ACHIEVEMENT_TYPE.LEVEL, 5),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".bogatuyyrogay", ACHIEVEMENT_TYPE.LEVEL, 1),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".popolnenie", ACHIEVEMENT_TYPE.LEVEL, 3),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".naposledneysekynde", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".chistoenebo", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".bogopodobnuy", ACHIEVEMENT_TYPE.GAME, 15),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".posledniygeroy"),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".nepobedimuy", ACHIEVEMENT_TYPE.GAME, 75),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".lynnayapohodka", ACHIEVEMENT_TYPE.GAME, 15),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".perereglianny", ACHIEVEMENT_TYPE.GAME, 5), 	// perereglianny
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".dosvidaniyamerry", ACHIEVEMENT_TYPE.GAME, 30),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".krytoepike", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".otrava", ACHIEVEMENT_TYPE.LEVEL, 10),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".klabische", ACHIEVEMENT_TYPE.LEVEL, 1),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".triller", ACHIEVEMENT_TYPE.GAME, 10),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".salut", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".ledushki", ACHIEVEMENT_TYPE.GAME, 1),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".oglyshenisieden", ACHIEVEMENT_TYPE.GAME, 1),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".gordunya", ACHIEVEMENT_TYPE.GAME, 3),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".fitil", ACHIEVEMENT_TYPE.GAME, 5),
					new APvDZ_Achievement(APvDZ_Platform.prefix + ".polkovodec")
				};
			}
		}
		if (APvDZ_Platform.isGameCenter) {
			switch (APvDZ_Platform.current) {
			case PLATFORM.ONFLY:
				// Once sign-in succeeds, every entry whose progress has reached 100 is reported.
				GPGManager.authenticationSucceededEvent += (string param) => {
					ReportAndSave ();
				};

				if (!PlayGameServices.isSignedIn()) {
					PAI_ADV.NoCBOnResume = true;
					PlayGameServices.authenticate();
				}
				break;
			case PLATFORM.AMAZON:
				new GameObject("GameCircleManager").AddComponent<GameCircleManager>();

				// When the service becomes ready, popups are placed at top centre and stored
				// progress is sent.
				AGSClient.ServiceReadyEvent += () => {
					AGSClient.SetPopUpEnabled(true);
					AGSClient.SetPopUpLocation(GameCirclePopupLocation.TOP_CENTER);
					ReportAndSave ();
				};
				AGSClient.ServiceNotReadyEvent += (string error) => {

				};

				AGSClient.Init(true, true, false);
				break;
			}
		}
		if (!string.IsNullOrEmpty(APvDZ_Platform.google_accountid)) {
			GoogleAnalytics.Init(APvDZ_Platform.google_accountid, GoogleAnalytics.LogLevel.None, 30);
		}
		// showMoPub is false only on the first run, before the key exists; the key is then written
		// and saved, so every later Init sets it true.
		if (PlayerPrefs.HasKey("MoPubWasFirst")) {
			showMoPub = true;
		} else {
			showMoPub = false;
			PlayerPrefs.SetInt("MoPubWasFirst", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Pushes stored progress to the platform service and does nothing when isGameCenter is false.
	/// ONFLY unlocks only entries at 100 or more, while AMAZON sends every entry's percentage, with
	/// the dots in ids turned into underscores, and only when AGSClient reports ready.
	/// </summary>
	public static void ReportAndSave () {
		if (APvDZ_Platform.isGameCenter) {
			switch (APvDZ_Platform.current) {
			case PLATFORM.ONFLY:
				foreach (APvDZ_Achievement achievement in _achievements) {
					if (achievement.progress >= 100d) {
						PlayGameServices.unlockAchievement(achievement.id, true);
					}
				}
				break;
			case PLATFORM.AMAZON:
				if (AGSClient.IsServiceReady ()) {
					foreach (APvDZ_Achievement achievement in _achievements) {
						AGSAchievementsClient.UpdateAchievementProgress(achievement.id.Replace(".", "_"), (float)achievement.progress, 0);
					}
				}
				break;
			}
		}
	}
	public static bool UnlockAchievement (ACHIEVEMENT achievement) {
		return UnlockAchievement(achievement, 100f);
	}
	/// <summary>
	/// Raises an achievement's progress and never lowers it, and entries already at 100 are
	/// ignored. Returns true only when the stored value changed.
	/// </summary>
	public static bool UnlockAchievement (ACHIEVEMENT achievement, float progress) {
		Debug.Log("UnlockAchievement " + achievement + " " + progress);
		bool ret = false;
		// Example: stored 40 and progress 60 passes; stored 60 and progress 60 fails; stored 100
		// fails whatever progress is.
		if (progress > _achievements[(int)achievement].progress && _achievements[(int)achievement].progress < 100d) {
			// Values from 99 up count as completion for the reward: coins from
			// CONST.COINS_ACHIEVEMENT and the index added to newAchievements.
			if (progress >= 99f) {
				Upgrade.AddCoins (CONST.COINS_ACHIEVEMENT[(int)achievement]);
				newAchievements.Add ((int)achievement);
				Debug.Log("newAchievements.Add " + achievement);
			}
			_achievements[(int)achievement].progress = progress;
			_achievements[(int)achievement].wasReported = true;
			_achievements[(int)achievement].Save();
			ret = true;
			// Each change is reported at once, which runs the platform report loop over all
			// entries.
			ReportAndSave ();
		}
		return ret;
	}

	/// <summary>
	/// Clears progress, the reported flag and both share flags on every entry and saves each one;
	/// param and levelParam are left as they are.
	/// </summary>
	public static void Reset() {
		foreach (APvDZ_Achievement achievement in _achievements) {
			achievement.progress = 0d;
			achievement.wasReported = false;
			achievement.facebook = false;
			achievement.twitter = false;
			achievement.Save();
		}
	}

	public static bool showMoPub = true;
	/// <summary>
	/// UnlockAchievement appends the index of each achievement that reaches 99 or more; nothing in
	/// this class clears the list.
	/// </summary>
	public static List<int> newAchievements = new List<int>();

	/// <summary>
	/// Read by EndLevel: a win with all 6 fertilizers while this is still false counts toward
	/// INVINCIBLE. Nothing in this class sets or resets it.
	/// </summary>
	public static bool wasFertilizerDamage = false;

	/// <summary>
	/// On a win, unlocks the boss achievement. For DEFAULT, ZOMBOPOLEON, DYSON, KING and DRACULA
	/// this happens only when CONST.MUST_BOSS_DIE holds for the level. It then applies the
	/// fertilizer and plate counts and folds each achievement's levelParam into progress. On a loss
	/// the loop does nothing, so the lost level's counts stay in levelParam until something resets
	/// them.
	/// </summary>
	public static void EndLevel (bool win, int points) {
		if (win) {
			switch (GameLogic.bossType) {
			case BOSS_TYPE.TOMATO:
				UnlockAchievement(ACHIEVEMENT.TOMATO);
				break;
			case BOSS_TYPE.PUMPKIN:
				UnlockAchievement(ACHIEVEMENT.PUMPKIN);
				break;
			case BOSS_TYPE.CUCUMBER:
				UnlockAchievement(ACHIEVEMENT.CUCUMBER);
				break;
			case BOSS_TYPE.CORN:
				UnlockAchievement(ACHIEVEMENT.CORN);
				break;
			case BOSS_TYPE.DEFAULT:
				if (CONST.MUST_BOSS_DIE(BOSS_TYPE.DEFAULT, GameLogic.locationNumber, GameLogic.levelNumber)) {
					UnlockAchievement(ACHIEVEMENT.CAPTAIN);
				}
				break;
			case BOSS_TYPE.ZOMBOPOLEON:
				if (CONST.MUST_BOSS_DIE(BOSS_TYPE.ZOMBOPOLEON, GameLogic.locationNumber, GameLogic.levelNumber)) {
					UnlockAchievement(ACHIEVEMENT.ZOMBOPOLEON);
				}
				break;
			case BOSS_TYPE.DYSON:
				if (CONST.MUST_BOSS_DIE (BOSS_TYPE.DYSON, GameLogic.locationNumber, GameLogic.levelNumber)) {
					UnlockAchievement (ACHIEVEMENT.DYSON);
				}
				break;
			case BOSS_TYPE.KING:
				if (CONST.MUST_BOSS_DIE (BOSS_TYPE.KING, GameLogic.locationNumber, GameLogic.levelNumber)) {
					UnlockAchievement (ACHIEVEMENT.KING);
				}
				break;		
			case BOSS_TYPE.DRACULA:
				if (CONST.MUST_BOSS_DIE (BOSS_TYPE.DRACULA, GameLogic.locationNumber, GameLogic.levelNumber)) {
					UnlockAchievement (ACHIEVEMENT.DRACULA);
				}
				break;
			}
			// Exactly one fertilizer left unlocks LAST_HERO outright; all six left with no
			// fertilizer damage adds one to INVINCIBLE.
			if (Fertilizer.GetCount () == 1) {
				UnlockAchievement(ACHIEVEMENT.LAST_HERO);
			} else if (Fertilizer.GetCount() == 6 && !wasFertilizerDamage) {
				IncParam(ACHIEVEMENT.INVINCIBLE);
			}
			if (PlateEnemy.GetCount() >= 4) {
				IncParam(ACHIEVEMENT.CEMETERY);
			}
		}
		// Runs over 32 indices, the length of both achievement arrays.
		for (int i = 0; i < 32; i++) {
			APvDZ_Achievement achievementClass = _achievements[i];
			if (win) {
				// GAME achievements build up across levels. The level's count is added to param
				// before progress is computed, so param 10, levelParam 5 and criticalParam 30 give
				// param 15 and progress 50.
				if (achievementClass.type == ACHIEVEMENT_TYPE.GAME) {
					achievementClass.param += achievementClass.levelParam;
					if (achievementClass.progress < 100d) {
						float progress = Mathf.Min((100f * achievementClass.param) / achievementClass.criticalParam, 100f);
						UnlockAchievement((ACHIEVEMENT)i, progress);
					}
				} else if (achievementClass.type == ACHIEVEMENT_TYPE.LEVEL && achievementClass.progress < 100d) {
					float progress = Mathf.Min((100f * achievementClass.levelParam) / achievementClass.criticalParam, 100f);
					UnlockAchievement((ACHIEVEMENT)i, progress);
				}
				// After a win every achievement's level count is cleared and saved, including the
				// ones already complete.
				achievementClass.levelParam = 0;
				achievementClass.Save();
			}
		}
	}

	/// <summary>
	/// Counts one event for the current level. For LEVEL achievements, partial progress is reported
	/// at once, but only while it is below 100; reaching 100 is left to EndLevel, so a LEVEL
	/// achievement completes only on a won level. For GAME achievements the value is only logged
	/// here, and progress changes in EndLevel.
	/// </summary>
	public static void IncParam (ACHIEVEMENT achievement) {
		APvDZ_Achievement achievementClass = _achievements[(int)achievement];
		achievementClass.levelParam++;
		switch (achievementClass.type) {
		case ACHIEVEMENT_TYPE.GAME:
			if (achievementClass.progress < 100d) {
				float progress = Mathf.Min((100f * (achievementClass.levelParam + achievementClass.param)) / achievementClass.criticalParam, 100f);
				Debug.Log("Fake " + achievement + " " + progress);
			}
			break;
		case ACHIEVEMENT_TYPE.LEVEL:
			if (achievementClass.progress < 100d) {
				float progress = Mathf.Min((100f * achievementClass.levelParam) / achievementClass.criticalParam, 100f);
				Debug.Log("Fake " + achievement + " " + progress);
				if (progress < 100f) {
					UnlockAchievement(achievement, progress);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Keeps the level count only if param plus levelParam already reaches criticalParam. Example:
	/// param 3, levelParam 1 and criticalParam 5 give 4, which is below 5, so the count is cleared;
	/// with levelParam 2 the sum is 5 and the count is kept.
	/// </summary>
	public static void ResetParam (ACHIEVEMENT achievement) {
		APvDZ_Achievement achievementClass = _achievements[(int)achievement];
		if (achievementClass.levelParam + achievementClass.param < achievementClass.criticalParam) {
			achievementClass.levelParam = 0;
		}
	}
	/// <summary>
	/// Clears every level count without saving and keeps param.
	/// </summary>
	public static void ResetParamAll () {
		foreach (APvDZ_Achievement achievement in _achievements) {
			achievement.levelParam = 0;
		}
	}

	/// <summary>
	/// Difficulty offset from -2 to 2 set by CalculateComplexity. It reads 0 on any level listed in
	/// CONST.COMPLEXITY_IGNORE_LEVELS, and the list is checked again at read time.
	/// </summary>
	public static int complexity {
		get {
			if (System.Array.IndexOf (CONST.COMPLEXITY_IGNORE_LEVELS, GameLogic.levelLocationNumber) >= 0) {
				return 0;
			}
			return _complexity;
		}
	}
	private static int _complexity = 0;

	/// <summary>
	/// Runs before each level: two or more losses in a row make the enemies slower, three or more
	/// wins in a row faster (WinLoseMenu keeps the runs; a shop offer starts its run again).
	/// </summary>
	public static void CalculateComplexity () {
		int wins = WinLoseMenu.winCount, losses = WinLoseMenu.loseCount;
		// Losses are tested before wins, and the longer runs first. Example: 3 losses give -1; 0
		// losses and 7 wins give 2; 1 loss and 2 wins give 0.
		_complexity = losses >= 4 ? -2 : losses >= 2 ? -1 : wins >= 6 ? 2 : wins >= 3 ? 1 : 0;
		if (System.Array.IndexOf (CONST.COMPLEXITY_IGNORE_LEVELS, GameLogic.levelLocationNumber) >= 0) {
			_complexity = 0;
		}
	}

	#endregion

	/// <summary>
	/// A level counts as played once its points key exists, even at 0 points.
	/// </summary>
	public static bool WasPlayed (int locationNumber, int levelNumber) {
		string key = "points_" + locationNumber.ToString() + "_" + levelNumber.ToString();
		return PlayerPrefs.HasKey(key);
	}
	/// <summary>
	/// Writes 0 only when the key is missing, so an existing score is never overwritten.
	/// </summary>
	public static void SetPlayed (int locationNumber, int levelNumber) {
		string key = "points_" + locationNumber.ToString() + "_" + levelNumber.ToString();
		if (!WasPlayed (locationNumber, levelNumber)) {
			PlayerPrefs.SetInt(key, 0);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Running total over all levels, kept up to date by AddPoints.
	/// </summary>
	public static int GetPoints () {
		return PlayerPrefs.GetInt("points", 0);
	}
	
	public static int GetLevelPoints () {
		return GetLevelPoints(GameLogic.locationNumber, GameLogic.levelNumber);
	}
	public static int GetLevelPoints (int locationNumber, int levelNumber) {
		string pkey = "points_" + locationNumber + "_" + levelNumber;
		return PlayerPrefs.GetInt(pkey, 0);
	}
	/// <summary>
	/// Returns 0 to 3 by testing the CONST.STAR_PRICE thresholds from the highest down. Example:
	/// thresholds 100, 200 and 300 with 250 points fail at index 2, pass at index 1 and return 2.
	/// </summary>
	public static int GetLevelStars (int locationNumber, int levelNumber) {
		int points = GetLevelPoints(locationNumber, levelNumber);
		for (int star = 2; star >= 0; star--) {
			if (points >= CONST.STAR_PRICE[locationNumber, levelNumber, star]) {
				return star + 1;
			}
		}
		return 0;
	}
	/// <summary>
	/// Sums 30 levels per location; GetStarCount sums locations 0 to 2, so the count is at most 270
	/// stars.
	/// </summary>
	public static int GetLocationStars (int locationNumber) {
		int ret = 0;
		for (int levelNumber = 0; levelNumber < 30; levelNumber++) {
			ret += GetLevelStars(locationNumber, levelNumber);
		}
		return ret;
	}
	public static int GetStarCount () {
		int ret = 0;
		for (int locationNumber = 0; locationNumber < 3; locationNumber++) {
			ret += GetLocationStars (locationNumber);
		}
		return ret;
	}

	/// <summary>
	/// Keeps the best score per level: only a higher value is stored, and returns true only then.
	/// </summary>
	public static bool AddPoints (int value) {
		bool ret = false;
		string pkey = "points_" + GameLogic.locationNumber.ToString() + "_" + GameLogic.levelNumber.ToString();
		int oldPoints = PlayerPrefs.GetInt(pkey, 0);
		if (value > oldPoints) {
			ret = true;
			PlayerPrefs.SetInt(pkey, value);
			int total = GetPoints();
			// The total grows by the difference: an old score of 120 and a new one of 150 add 30,
			// while a new score of 100 stores nothing.
			total += (value - oldPoints);
			PlayerPrefs.SetInt("points", total);
			// Score submission uses the same platform split as ReportAndSave; the AMAZON branch
			// skips it while the service is not ready.
			if (APvDZ_Platform.isGameCenter) {
				switch (APvDZ_Platform.current) {
				case PLATFORM.ONFLY:
					PlayGameServices.submitScore("LEADERBOARD_ID_PLACEHOLDER", total);
					break;
				case PLATFORM.AMAZON:
					if (AGSClient.IsServiceReady ()) {
						Debug.Log ("AGSLeaderboardsClient.SubmitScore zhiab.score " + total);
						AGSLeaderboardsClient.SubmitScore ("zhiab_score", total, 0);
					}
					break;
				}
			}
		}
		// Fires only when the last level (index 29) gets its first points: the location's first completion.
		if (ret && oldPoints == 0 && GameLogic.levelNumber == 29 && !string.IsNullOrEmpty(APvDZ_Platform.flurry_key)) {
			FlurryBinding.LogEvent("Game_win_location_" + (GameLogic.locationNumber + 1).ToString(), true);
		}
		// Saves whether or not anything changed.
		PlayerPrefs.Save();
		return ret;
	}
}
