/*
 * Names the game's entities, animation phases, shop items, text rows and upgrade slots as enums,
 * and keeps in CONST the tuning numbers that other code reads by those enums. In most enums that
 * end with ALL or TOTAL, that member equals the number of members counted from 0 up to it. Some
 * enums add aliases after it that reuse earlier values. CONST also answers boss-level questions by
 * scanning its BOSS_LEVELS table. Its star-price table is built once, when the class is first
 * used.
 */
using UnityEngine;

/// <summary>
/// COINS_ACHIEVEMENT holds one reward for each value from 0 to 31. For example, CAPTAIN (4) pays
/// 500 and POLKAN (31) pays 1000. NO (-1) has no entry, and ALL (32) equals the array's length.
/// </summary>
public enum ACHIEVEMENT {
	NO = -1,
	TOMATO = 0,
	PUMPKIN = 1,
	CUCUMBER = 2,
	CORN = 3,
	CAPTAIN = 4,
	ZOMBOPOLEON = 5,
	DYSON = 6,
	KING = 7,
	DRACULA = 8,
	BONUS = 9,
	PEAS_AMMO = 10,
	EARTHQUAKE = 11,
	RED_PUMPKIN = 12,
	HEALTH = 13,
	INFANTRY_GRENADE = 14,
	PILOT_SLOW = 15,
	GODLIKE = 16,
	LAST_HERO = 17,
	INVINCIBLE = 18,
	FAST_JACKSON = 19,
	CUT_LIANE = 20,
	DESCENT = 21,
	NOSEDIVE = 22,
	POISON = 23,
	CEMETERY = 24,
	THRILLER = 25,
	FIREWORK = 26,
	ICE_GRAVE = 27,
	SLOW_QUICK = 28,
	PRIDE = 29,
	WICK = 30,
	POLKAN = 31,
	ALL = 32
}

public enum ACHIEVEMENT_TYPE {
	INSTANT,
	LEVEL,
	GAME
}

public enum AM_INIT_ERROR {
	OK,
	WAS_INIT,
	INITIALIZING,
	NOT_SUPPORTED
}

public enum AM_BUY_ERROR {
	OK,
	WASNT_INIT,
	CANT_MAKE_PAYMENTS,
	NOT_PREVIOUS_COMPLETE,
	NO_CALLBACK
}

public enum APvDZ_ITEM {
	HANDFUL,
	POUCH,
	POT,
	CHEST,
	HEAP,
	DONATE_3,
	DONATE_5,
	UPGRADE,
	SECRET_1,
	SECRET_2,
	SECRET_3,
	DISCOUNT_PARTIAL,
	DISCOUNT_COMPLETE,
	DISCOUNT_GROUP,
	DISCOUNT_PACK,
	DISCOUNT_POUCH,
	DISCOUNT_POT,
	DISCOUNT_CHEST,
	STACK,
	PILE,
	CRATE,
	DOUBLE,
	ALL,

	I = STACK,
	MEDAL_1 = STACK,
	DISCOUNT_COINS_1000 = DISCOUNT_POUCH
}

public enum AUDIO {
	earthqake,
	add_score_result
}

public enum BAD_PILOT_ANIM {
	MODE,
	DESCENT,
	DEATH,
	DEATH_LOOP
}

public enum BIRD_ENEMY_PHASE {
	NO = -1,
	MOVE,
	MOVE_2,
	SPECIAL_START,
	SPECIAL_LOOP,
	SPECIAL_END,
	ATTACK_START,
	ATTACK_LOOP,
	DEATH,
	PREPEAR_FALL,
	START_FALL,
	FALL,
	ALL
}

public enum BOMBER_ANIM {
	NO = -1,
	MOVE,
	ATTACK,
	DEATH_START,
	DEATH_LOOP,
	ALL
}

public enum BOMBER_PHASE {
	NO = -1,
	MOVE,
	DESCENT,
	DEATH_START,
	DEATH_LOOP,
	ESCAPE
}

/// <summary>
/// AEROBOMB sits at -1, outside the count. TOTAL is therefore 8, covering RELOAD (0) to EARTHQUAKE
/// (7). ICE and SHAKE are other names for HEALTH (1) and EARTHQUAKE (7).
/// </summary>
public enum BONUS_TYPE {
	AEROBOMB = -1,
	RELOAD,
	HEALTH,
	FROZE,
	SLOW,
	COIN_SILVER,
	COIN_GOLD,
	POISON,
	EARTHQUAKE,
	TOTAL,

	ICE = HEALTH,
	SHAKE = EARTHQUAKE
}

public enum BOSS_ENEMY_ANIM {
	NO = -1,
	IDLE,
	DAMAGE,
	PILOT,
	SPECIAL,
	DEATH,
	RETIRE,
	ALL
}

public enum BOSS_TYPE {
	NONE,
	DEFAULT,
	TOMATO,
	CORN,
	EGGPLANT,
	ZOMBOPOLEON,
	DYSON,
	KING,
	PUMPKIN,
	CUCUMBER,
	PEPPER,
	PEAS,
	FROGGY,
	DRACULA,
	SECRET
}

/// <summary>
/// Clip indexes of the captain (Captain._animName); the other clips are idles.
/// </summary>
public enum CAPTAIN_STATE {
	ENVY = 1,
	DEATH = 4,
	RETIRE = 5
}

public enum CARROT_BOX_TYPE {
	NO = -1,
	COINS,
	GADGET
}



public enum COMICS_TEXT {
	UNKNOWN = -1,
	KABOOM,
	GODLIKE,
	SMASHED,
	CLINK,
	POW,
	FLASH,
	FREEZE,
	STUN,
	POISON,
	SEEDS,
	ROCKS,
	COINS_SILVER,
	COINS_GOLD,
	ATTACK,
	ALL,

	/// <summary>
	/// A hint index (GameMenu.SetHint), past the LEVEL_HINT_ID entries.
	/// </summary>
	TUTORIAL_COIN_BACK = 16
}

/// <summary>
/// The main members run from BONUS_AEROBOMB (0) to BOSS_ZOMBOPOLEON (51), grouped as bonuses,
/// busters, enemies, mechanics, plants and bosses, and ALL is 52.
/// </summary>
public enum DESK_OBJECT {
	NO = -1,

	BONUS_AEROBOMB,
	BONUS_BOX,
	BONUS_COINS_GOLD,
	BONUS_COINS_SILVER,
	BONUS_EARTHQUAKE,
	BONUS_FREEZING,
	BONUS_FROG,
	BONUS_POISON,
	BONUS_SEEDS_HEALTH,
	BONUS_SLOWDOWN,

	BUSTER_HELP,
	BUSTER_SLOWDOWN,
	BUSTER_TOTAL_DESTROY,

	ENEMY_BIRD_BLUE,
	ENEMY_BIRD_RED,
	ENEMY_BIRD_YELLOW,
	ENEMY_GORILLA_DARK,
	ENEMY_GORILLA_YELLOW,
	ENEMY_GRAVEDIGGER,
	ENEMY_INFANTRYMAN,
	ENEMY_JACKSON,
	ENEMY_KAMIKAZE,
	ENEMY_PILOT,
	ENEMY_PYROTECHNIST,
	ENEMY_RED_BARON,
	ENEMY_SENIOR_GRAVEDIGGER,

	MECHANICS_AIRSTRIKE,
	MECHANICS_BODYGUARD,
	MECHANICS_FOG,
	MECHANICS_GOURMET,
	MECHANICS_JIHAD,
	MECHANICS_KID_HUNGRY,
	MECHANICS_RELEASE_CORN,
	MECHANICS_RELEASE_CUCUMBER,
	MECHANICS_RELEASE_EGGPLAN,
	MECHANICS_RELEASE_PEPPER,
	MECHANICS_RELEASE_PUMPKIN,
	MECHANICS_RELEASE_TOMATOS,
	MECHANICS_RELEASE_FROG,
	MECHANICS_RELEASE_PEAS,
	MECHANICS_SUPERWEAPON,

	PLANT_CORN,
	PLANT_CUCUMBER,
	PLANT_PEAS,
	PLANT_PEPPER,
	PLANT_PUMPKIN,
	PLANT_TOMATOS,

	BOSS_CAPTAIN,
	BOSS_DRAKULA,
	BOSS_DYSON,
	BOSS_KING,
	BOSS_ZOMBOPOLEON,

	ALL,

	/// <summary>
	/// The aliases from here reuse values above. For example, TOMATO is PLANT_TOMATOS (46) and
	/// CAGE_TOMATO is MECHANICS_RELEASE_TOMATOS (37).
	/// </summary>
	AERO_BOMB = BONUS_AEROBOMB,
	AERO_BOX = BONUS_BOX,

	FROG = MECHANICS_FOG,
	FERTILIZER = BONUS_SEEDS_HEALTH,
	BOX_SUNFLOWER = BONUS_SLOWDOWN,

	EGGPLANT = MECHANICS_RELEASE_EGGPLAN,
	CUCUMBER = PLANT_CUCUMBER,
	PEAS = PLANT_PEAS,
	PEPPER = PLANT_PEPPER,
	PUMPKIN = PLANT_PUMPKIN,
	TOMATO = PLANT_TOMATOS,

	CARROT = MECHANICS_BODYGUARD,
	CARROT_BOMB = CARROT,

	ELUSIVE = ENEMY_BIRD_RED,

	GORILLA = ENEMY_GORILLA_DARK,
	THOROUGHTBRED_GORILLA = ENEMY_GORILLA_YELLOW,

	GRAVEDIGGER = ENEMY_GRAVEDIGGER,
	SENIOR_GRAVEDIGGER = ENEMY_SENIOR_GRAVEDIGGER,

	HEAVY_INFANTRY = ENEMY_INFANTRYMAN,

	INTELLIGENT = ENEMY_BIRD_BLUE,
	STURDY_FELLOW = ENEMY_BIRD_YELLOW,

	JACKSON = ENEMY_JACKSON,
	KAMIKAZE = ENEMY_KAMIKAZE,

	PILOT = ENEMY_PILOT,
	PILOT_GOOD = MECHANICS_AIRSTRIKE,

	PYROTECHNIST = ENEMY_PYROTECHNIST,
	RED_BARON = ENEMY_RED_BARON,
	CAPTAIN = BOSS_CAPTAIN,
	DRACULA = BOSS_DRAKULA,
	DYSON = BOSS_DYSON,
	KING = BOSS_KING,
	ZOMBPOLEON = BOSS_ZOMBOPOLEON,


	CAGE_CORN = MECHANICS_RELEASE_CORN,
	CAGE_FROG = BONUS_FROG,
	CAGE_CUCUMBER = MECHANICS_RELEASE_CUCUMBER,
	CAGE_EGGPLANT = MECHANICS_RELEASE_EGGPLAN,
	CAGE_PEPPER = MECHANICS_RELEASE_PEPPER,
	CAGE_PUMPKIN = MECHANICS_RELEASE_PUMPKIN,
	CAGE_TOMATO = MECHANICS_RELEASE_TOMATOS,

	CORN = PLANT_CORN,

	CAPTAIN_DEAD,
	ZOMBPOLEON_DEAD,

	TOTAL
}

public enum DRACULA_PHASE {
	NO = -1,
	IDLE,
	IDLE_1,
	IDLE_2,
	IDLE_3,
	IDLE_4,
	DEATH,
	DEATH_END,
	RETIRE,
	ALL
}

/// <summary>
/// Clip indexes into JumpEnemy._animName ("mov" and "mov2").
/// </summary>
public enum ENEMY_ANIM {
	ATTACK = 2,
	DAMAGE2 = 6
}

public enum ENEMY_SOUND {
	DEATH,
	ATTACK
}

public enum ENEMY_TYPE {
	NONE = -1,
	UNKNOWN,
	INFANTRY,
	HEAVY_INFANTRY,
	KAMIKAZE,
	PILOT,
	CARROT,
	WAVE,
	GRAVEDIGGER,
	RED_BARON,
	PILOT_GOOD,
	RED_BARON_GOOD,
	INTELLIGENT,
	ELUSIVE,
	STURDY_FELLOW,
	PYROTECHNIST,
	SENIOR_GRAVEDIGGER,
	CARROT_BOMB,
	JACKSON,
	/// <summary>
	/// GORILLA is fixed at 19, so 18 has no name. The members after it count on from there:
	/// GORILLA_BIG is 20, BOX_PEPPER 21, and so on up to DOG at 30.
	/// </summary>
	GORILLA = 19,
	GORILLA_BIG,
	BOX_PEPPER,
	BOX_CUCUMBER,
	BOX_TOMATO,
	BOX_SUNFLOWER,
	BOX_PEAS,
	BOX_CORN,
	CARROT_BOMBER_COIN,
	CARROT_BOMBER_GADGET,
	CARROT_BOMBER,
	DOG,

	/// <summary>
	/// The falling boxes by the ammo they want; the offset from FLY_NEW1 is the box id.
	/// </summary>
	FLY_NEW1 = BOX_PEPPER,
	FLY_NEW2 = BOX_CUCUMBER,
	FLY_NEW3 = BOX_TOMATO,
	FLY_NEW4 = BOX_SUNFLOWER,
	/// <summary>
	/// FLY_NEW5 is BOX_PEAS (25), so its box id is 25 - 21 = 4.
	/// </summary>
	FLY_NEW5 = BOX_PEAS,
	FLY_NEW6 = BOX_CORN
}

internal enum FILE_MODE {
	DEFAULT,
	PLANTS,
	BONUS_CHANCES,
	SHELF_POSITIONS,
	SHELF_STUFF,
	DESCENT_PARAMETER,
	KAMIKAZE_PARAMETER,
	GOOD_PILOT_PARAMETER,
	CARROT_PARAMETER,
	ENEMY_APPEARANCE,
	ENEMY_LOOP_APPEARANCE,
	BOSS_TYPE,
	FOG,
	FROG,
	BOX_POINTS,
	TOTAL
}

public enum FINAL_SHELF_POSITION {
	TOP,
	MIDDLE,
	BOTTOM,
	TOTAL
}

public enum FLY_ENEMY_PHASE {
	MOVE,
	ATTACK
}

public enum FROG_PHASE {
	NO = -1,
	JUMP_START,
	IDLE_1,
	IDLE_2,
	IDLE_3,
	SPECIAL_START,
	SPECIAL_LOOP,
	SPECIAL_END,
	CHEW_LOOP,
	SPIT_START,
	SPIT_END,
	JUMP_END,
	VICTORY,
	ALL
}

public enum FROG_SOUND {
	JUMP,
	ATTACK,
	CHEW,
	SPLIT
}

public enum GAME_PHASE {
	MENU,
	START_LEVEL,
	PLAY,
	PAUSE,
	END_LEVEL
}

public enum GOOD_PILOT_ANIM {
	NO = -1,
	MOVE,
	ATTACK,
	ALL,
}

public enum GOOD_PILOT_PHASE {
	NO = -1,
	MOVE,
	ATTACK,
	ESCAPE
}

public enum GORILLA_PHASE {
	NO = -1,
	MOVE,
	JUMP_START,
	JUMP_END,
	CHANGE,
	SPECIAL_START,
	SPECIAL_LOOP,
	ATTACK_START,
	ATTACK_END,
	DEATH_START,
	DEATH_START_2,
	DEATH_LOOP,
	ALL,
}

public enum JUMP_ENEMY_ANIM {
	NO = -1,
	LAND_LOOP,
	LAND_END,
	MOVE,
	JUMP_START,
	JUMP,
	JUMP_END,
	MOVE_2,
	JUMP_START_2,
	JUMP_2,
	JUMP_END_2,
	SPECIAL_START,
	SPECIAL_END,
	ATTACK_START,
	ATTACK_LOOP,
	ATTACK_START_2,
	ATTACK_LOOP_2,
	DEATH_START,
	DEATH_LOOP,
	DEATH_2,
	DEATH_LOOP_2,
	ALL,

	/// <summary>
	/// START, START_END, WORK and DEATH reuse LAND_LOOP (0), LAND_END (1), MOVE (2) and DEATH_START
	/// (16), so ALL stays 20.
	/// </summary>
	START = LAND_LOOP,
	START_END = LAND_END,
	WORK = MOVE,
	DEATH = DEATH_START
}

public enum JUMP_ENEMY_PHASE {
	NO = -1,
	LAND_START,
	LAND_LOOP,
	LAND_END,
	MOVE_IN_CELL,
	MOVE_TO_CELL,
	JUMP_START,
	JUMP,
	JUMP_END,
	SPECIAL_START,
	SPECIAL_END,
	CHANGE_START,
	CHANGE,
	CHANGE_END,
	ATTACK_START,
	ATTACK_LOOP,
	ESCAPE_START,
	ESCAPE,
	DEATH_START,
	DEATH_LOOP,
	DEATH_SPECIAL,
	ALL
}

public enum KING_PHASE {
	NO = -1,
	IDLE,
	CRY,
	JUMP,
	WOUND,
	SPECIAL,
	AIM_START,
	AIM_LOOP,
	ATTACK_START,
	ATTACK_END,
	MISS,
	DEATH_START,
	DEATH_END,
	RETIRE,
	FALL,
	ALL
}

public enum LEVEL_COLORS {
	GREEN,
	YELLOW_ORANGE
}

/// <summary>
/// Index into HintMenu.hintList; 11 is the unnamed hint of level 7.
/// </summary>
public enum LEVEL_HINT_ID {
	SUNFLOWER = 0,
	TOMATO = 1,
	BOMBING_AIR_SUPPORT = 2,
	AIRFALL = 3,
	AIR_SUPPORT = 4,
	KAMIKAZE = 5,
	NOSEDIVE = 6,
	FROG = 7,
	PYROTECHNIST = 8,
	AVALANCHE = 9,
	PUMPKIN = 10,
	CARROT = 12,
	PLANT_BOSS = 13,
	SUNFLOWER_ZERO = 14,
	TOMATO_ZERO = 15
}

/// <summary>
/// Level numbers in the first location that open shop items.
/// </summary>
public enum LOCATIONS {
	GAS_STATION = 2,
	TAIGA = 12,
	NEW_YORK = 16,
	DEMOHOUSE = 23
}

public enum PILOT_PHASE {
	NO = -1,
	MOVE,
	DESCENT,
	DEATH_START,
	DEATH_LOOP,
	ESCAPE
}

/// <summary>
/// IDLE to VICTORY index the plant's clips and phase lengths; NO steps to IDLE.
/// </summary>
public enum PLANT_PHASE {
	NO = -1,
	IDLE,
	AIM_START,
	AIM_LOOP,
	ATTACK,
	ATTACK_LOOP,
	ATTACK_END,
	RELOAD_START,
	RELOAD_LOOP,
	RELOAD_END,
	VICTORY,

	/// <summary>
	/// DESTROYED is another name for NO (-1), so a comparison against either one matches both.
	/// </summary>
	DESTROYED = NO
}

/// <summary>
/// Index into Prefabs.plantPrefabs; level files name plants by these names.
/// </summary>
public enum PLANT_TYPE {
	/// <summary>
	/// The values are set explicitly. 7 has no member, and MAX_PLANT (10) is one past the highest,
	/// EGGPLANT (9).
	/// </summary>
	NONE = 0,
	PEAS = 1,
	PUMPKIN = 2,
	TOMATO = 3,
	CUCUMBER = 4,
	PEPPER = 5,
	CORN = 6,
	SUNFLOWER = 8,
	EGGPLANT = 9,
	MAX_PLANT = 10
}

public enum PLANTS {
	GREEN_2 = 1,
	GREEN_1 = 2
}

public enum PLATE_PHASE {
	NO = -1,
	THROW,
	STAY
}

public enum PLATFORM {
	ONFLY,
	AMAZON,
	NVDA,
	VK,
	android
}

public enum PRIORITY {
	BONUS,
	EMENY
}

public enum PUMPKIN_SOUND {
	JUMP_START,
	JUMP_END
}

public enum ROCKET_PHASE {
	NO = -1,
	STAY,
	FLY
}

/// <summary>
/// Index into ShopDesc.list.
/// </summary>
public enum SHOP_ITEM {
	UNKNOWN = -1,
	SUNFLOWER_1 = 0,
	SUNFLOWER_2 = 1,
	TOMATO_1 = 2,
	TOMATO_2 = 3,
	PUMPKIN_1 = 4,
	PUMPKIN_2 = 5,
	PEAS_1 = 6,
	PEAS_2 = 7,
	CUCUMBER_1 = 8,
	CUCUMBER_2 = 9,
	CORN_1 = 10,
	CORN_2 = 11,
	PEPPER_1 = 12,
	PEPPER_2 = 13,
	FIRS_AID = 14,
	UNTOUCHABLE = 16,
	TOTAL_ANNIHILATION = 18,
	WATERING_CAN = 20,
	COINS_10 = 21,
	UPGRADE_PLANT_LEVEL = 26,
	ADD_DAMAGE = 27,
	COINS_FREE = 28,
	DOUBLE = 35,

	/// <summary>
	/// COINS_NO_ADS is another name for COINS_FREE (28), not a separate row of ShopDesc.list.
	/// </summary>
	COINS_NO_ADS = COINS_FREE
}

/// <summary>
/// The value is the row in LocalizedTexts.values.
/// </summary>
public enum TEXT_ID {
	NO = -1,
	BUY_BUTTON = 3,
	HARD_POPUP_HEADER = 8,
	WIN_LOSE_HEADER = 11,
	NOT_ENOUGH_CAPTION = 15,
	NOT_ENOUGH_TEXT = 16,
	HARD_POPUP_TEXT = 18,
	PROC_REQUEST = 21,
	PROC_REQUEST_FAIL = 22,
	POPUP_RESTART_HEADER = 25,
	POPUP_EXIT2MAIN_HEADER = 27,
	RATE_US = 29,
	PROC_WAIT = 42,
	PROC_FAIL = 43,
	SHOP_TIME_HEADER = 44,
	SHOP_TIME_TEXT = 45,
	RATE = 47,
	LATER = 48,
	SOCIAL_DONE = 64,
	FB_NO_INTERNET_MASSAGE = 92,
	ADS_NO_DATA = 97,
	DISCOUNT_PARTIAL = 103,
	DISCOUNT_COMPLETE = 104,
	DISCOUNT_GROUP = 105,
	DISCOUNT_PACK = 106,
	DISCOUNT_COINS = 107,
	CANCEL = 115,
	NOT_ENOUGH_MEDAL_CAPTION = 116,
	NOT_ENOUGH_MEDAL_TEXT = 117,
	HOT_DEALS_CAPTION = 118,
	HOT_DEALS_UPGRADE_2 = 119,
	HOT_DEALS_UPGRADE_3 = 120,
	DISCOUNT_POWERUP_I = 123,
	COIN_1000 = 124,
	AVAILABLE_FROM = 127
}

/// <summary>
/// Upgrade slots; PRICE_PLANT is read at level * 8 + entity. The names are part of the saved keys.
/// </summary>
public enum UPGRADE_ENTITY {
	SUNFLOWER,
	TOMATO,
	CORN,
	PEAS,
	CUCUMBER,
	PUMPKIN,
	PEPPER,
	FERTILIZER,
	/// <summary>
	/// ALL (8) is the row stride of PRICE_PLANT: level 1 CORN reads index 8 + 2 = 10, which is
	/// 32000. TEMP_UPGRADE_LEVEL has entries only for SUNFLOWER to PEPPER. TOMATO's 8 is location
	/// 0, level 8, and CORN's 44 is location 1, level 14.
	/// </summary>
	ALL
}

public enum ZOMBOPOLEON_PHASE {
	NO = -1,
	RELOAD_START,
	RELOAD_LOOP,
	RELOAD_END,
	SPECIAL_1,
	SPECIAL_2,
	ATTACK_MISS_START,
	ATTACK_MISS_END,
	ATTACK_1_START,
	ATTACK_1_END,
	ATTACK_2_START,
	ATTACK_2_END,
	DEATH,
	RETIRE,
	ALL
}

/// <summary>
/// Game tuning. Arrays indexed by complexity take complexity + 2 (-2..2).
/// </summary>
public static class CONST {
	/// <summary>
	/// Half of CELL_SIZE.x (1.5).
	/// </summary>
	public const float CELL_RADIUS = 0.75f;
	public static readonly Vector2 CELL_SIZE = new Vector2(1.5f, 1.2f);
	public static readonly Vector3 GRAVITY = new Vector3(0f, -9.8f, 0f);
	public const float CHARACTER_SIZE_MULTIPLIER = 1f;

	/// <summary>
	/// HealthBar colours exactly this many hearts, so its hearts array needs at least 5 entries.
	/// </summary>
	public const int MAX_LIFE_COUNT = 5;
	public const float ADD_LIFE_MINUTES_COUNT = 30f;
	public const float ADDITIONAL_LIFE_TIME = 10f;
	public const bool ADDITIONAL_LIFE_ALL = true;
	public static readonly int[] NOTIFICATION_PERIOD = { 1, 3, 7 };

	public const int FIRST_AID_POINTS = 50;
	public const int SLOWDOWN_POINTS = 10;
	public const int ANNIHILATION_POINTS = 30;
	public static readonly int[] KILL_POINTS = { 0, 0, 50, 100, 200, 400 };
	public static readonly int[] PARASHUTE_BOX_POINTS = { 150, 150, 150, 150, 150, 150 };
	public static readonly float[] PARASHUTE_ENEMY_HEALTH = { 2f, 2f, 2f, 2f, 2f, 2f };
	public static readonly int[] PARASHUTE_ENEMY_POINTS = { 1, 1, 1, 1, 1, 1 };
	public static readonly int[] PARASHUTE_ENEMY_PENALTY = { 1, 1, 1, 1, 1, 1 };

	public const float END_LEVEL_DELAY = 3f;
	public const float FREE_ROUND_TIME = 10f;
	public const float TEMP_UPGRADE_TIME = 30f;
	public const float STAR_TRESHOLD = 0.1f;
	public const float FERTILIZER_EXTRA_MUL = 3f;

	/// <summary>
	/// Both arrays have 8 entries. The times rise from 0 to 1. The values stay at 1 until 0.7, then
	/// switch between 0.2 and 1, and end at 0.
	/// </summary>
	public static readonly float[] BONUS_FLASH_TIMES = { 0f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f, 1f };
	public static readonly float[] BONUS_FLASH_VALUES = { 1f, 1f, 0.2f, 1f, 0.2f, 1f, 0.2f, 0f };

	/// <summary>
	/// For example, complexity -1 reads index 1, a multiplier of 0.9, and complexity 2 reads index
	/// 4, which is 1.2.
	/// </summary>
	public static readonly float[] FLY_SPEED_MUL = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };
	public static readonly float[] JUMP_SPEED_MUL = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };
	public static readonly float[] OTHER_SPEED_MUL = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };
	public static readonly int[] COMPLEXITY_IGNORE_LEVELS = { -31, 0, 1, 2, 3, 4 };

	/// <summary>
	/// Coins for each ACHIEVEMENT.
	/// </summary>
	public static readonly int[] COINS_ACHIEVEMENT = {
		200, 200, 200, 200, 500, 500, 500, 500, 500, 100, 100, 100, 200, 100, 100, 100,
		300, 200, 500, 200, 100, 200, 200, 100, 200, 300, 100, 200, 100, 300, 100, 1000 };

	/// <summary>
	/// By UPGRADE_ENTITY: the level (location * 30 + level) that offers a trial of that plant's upgrade.
	/// </summary>
	public static readonly int[] TEMP_UPGRADE_LEVEL = { 5, 8, 44, 34, 40, 10, 65 };

	/// <summary>
	/// Points for one, two and three stars, by location and level (a level starts at 18000 points).
	/// </summary>
	public static readonly int[,,] STAR_PRICE = StarPrices();
	public static readonly int[] LOCATION_START_PRICE = { 0, 50, 130, 210 };

	/// <summary>
	/// Level * 8 + UPGRADE_ENTITY; [7] all fertilizers (40% off all the upgrades), [15] the artifact.
	/// A hot deal's fixed sale price (Discount.value) is below what its slots cost here.
	/// </summary>
	public static readonly int[] PRICE_PLANT = {
		3000, 4000, 12000, 8000, 10000, 6000, 14000, 129000,
		8000, 12000, 32000, 24000, 28000, 18000, 36000, 80000 };
	/// <summary>
	/// [0..5] one and three charges of first aid, untouchable, airstrike; [6] the sale (40% off 5 of each); [8] a location.
	/// </summary>
	public static readonly int[] PRICE_SPEC = { 1200, 3200, 1600, 4000, 2400, 6000, 15600, 0, 100000 };
	/// <summary>
	/// Spec * 7 + PRICE_SPEC index: charges added (spec 0 airstrike, 1 untouchable, 2 first aid).
	/// </summary>
	public static readonly int[] POWERUP_ADD_COUNT = {
		0, 0, 0, 0, 1, 3, 5,
		0, 0, 1, 3, 0, 0, 5,
		1, 3, 0, 0, 0, 0, 5 };
	public static readonly int[] PRICE_COINS = { 3500, 10500, 28000, 62500, 150000 };
	public static readonly int[] MEDAL_PRICE = { 5, 15, 40 };
	public static readonly int[] DISCOUNT_PACK_POWERUP_COUNT = { 9, 15, 11 };

	public static readonly float[] SUNFLOWER_SECRET_ADD_DAMAGE = { 0.2f, 0.4f, 0.6f };
	public static readonly float[] TOMATO_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly float[] CORN_SECRET_ADD_DAMAGE = { 1f, 2f, 3f };
	public static readonly float[] PEAS_SECRET_ADD_DAMAGE = { 0.1f, 0.2f, 0.3f };
	public static readonly float[] CUCUMBER_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly float[] PUMPKIN_SECRET_ADD_DAMAGE = { 1f, 2f, 3f };
	public static readonly float[] PEPPER_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly int[] SUNFLOWER_SECRET_ADD_AMMO = { 1, 2, 3 };
	public static readonly int[] TOMATO_SECRET_ADD_AMMO = { 1, 2, 3 };
	public static readonly int[] CORN_SECRET_ADD_AMMO = { 1, 1, 2 };
	public static readonly int[] PEAS_SECRET_ADD_AMMO = { 2, 4, 6 };
	public static readonly int[] CUCUMBER_SECRET_ADD_AMMO = { 1, 2, 3 };
	public static readonly int[] PEPPER_SECRET_ADD_AMMO = { 1, 2, 3 };
	public static readonly int[] SUNFLOWER_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] TOMATO_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] CORN_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] PEAS_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] CUCUMBER_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] PUMPKIN_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };
	public static readonly int[] PEPPER_SECRET_SAVING_CHARGE_COUNT = { 1, 2, 3 };

	/// <summary>
	/// Boss levels: boss, location, level, 1 when the boss must die there, 0 when it must retire.
	/// </summary>
	static readonly int[,] BOSS_LEVELS = {
		{ (int)BOSS_TYPE.DEFAULT, 0, 9, 0 },
		{ (int)BOSS_TYPE.DEFAULT, 0, 19, 0 },
		{ (int)BOSS_TYPE.DEFAULT, 0, 29, 1 },
		{ (int)BOSS_TYPE.DRACULA, 1, 9, 0 },
		{ (int)BOSS_TYPE.ZOMBOPOLEON, 1, 14, 0 },
		{ (int)BOSS_TYPE.DRACULA, 1, 19, 1 },
		{ (int)BOSS_TYPE.ZOMBOPOLEON, 1, 29, 1 },
		{ (int)BOSS_TYPE.DYSON, 2, 9, 0 },
		{ (int)BOSS_TYPE.KING, 2, 14, 0 },
		{ (int)BOSS_TYPE.DYSON, 2, 19, 1 },
		{ (int)BOSS_TYPE.KING, 2, 29, 1 },
		{ (int)BOSS_TYPE.DEFAULT, 3, 5, 1 },
		{ (int)BOSS_TYPE.DRACULA, 3, 11, 1 },
		{ (int)BOSS_TYPE.ZOMBOPOLEON, 3, 17, 1 },
		{ (int)BOSS_TYPE.DYSON, 3, 23, 1 },
		{ (int)BOSS_TYPE.KING, 3, 29, 1 }
	};

	public static bool MUST_BOSS_DIE(BOSS_TYPE boss, int location, int level) {
		// True only when a BOSS_LEVELS row for this place has 1 in its last column. For example,
		// DRACULA at location 1, level 19 gives true, while DRACULA at location 1, level 9 gives
		// false.
		return BossAt(boss, location, level) == 1;
	}

	/// <summary>
	/// NONE asks about any boss.
	/// </summary>
	public static bool MUST_BOSS_RETIRE(BOSS_TYPE boss, int location, int level) {
		// For example, KING at location 2, level 14 finds 0 and gives true. A level with no boss
		// row yields -1, so both this method and MUST_BOSS_DIE return false there.
		return BossAt(boss, location, level) == 0;
	}

	/// <summary>
	/// Scans the 16 rows in order and returns column 3 of the first row whose location, level and
	/// boss match; with NONE the boss column is ignored. The result -1 means no row matched. Each
	/// location and level pair appears in only one row, so with NONE the answer does not depend on
	/// row order.
	/// </summary>
	static int BossAt(BOSS_TYPE boss, int location, int level) {
		for (int i = 0; i < BOSS_LEVELS.GetLength(0); i++) {
			if (BOSS_LEVELS[i, 1] == location && BOSS_LEVELS[i, 2] == level && (boss == BOSS_TYPE.NONE || BOSS_LEVELS[i, 0] == (int)boss)) {
				return BOSS_LEVELS[i, 3];
			}
		}
		return -1;
	}

	/// <summary>
	/// NONE and SECRET have no health. The default of 40 covers the other eight bosses: TOMATO,
	/// CORN, EGGPLANT, PUMPKIN, CUCUMBER, PEPPER, PEAS and FROGGY.
	/// </summary>
	public static float BOSS_HEALTH(BOSS_TYPE boss) {
		switch (boss) {
		case BOSS_TYPE.NONE:
		case BOSS_TYPE.SECRET:
			return 0f;
		case BOSS_TYPE.DEFAULT:
		case BOSS_TYPE.DYSON:
			return 60f;
		case BOSS_TYPE.DRACULA:
			return 51f;
		case BOSS_TYPE.ZOMBOPOLEON:
			return 80f;
		case BOSS_TYPE.KING:
			return 100f;
		default:
			return 40f;
		}
	}

	/// <summary>
	/// Numbers the 120 levels as i = location * 30 + level and gives star s (0 to 2) the price
	/// 18000 + (150 + 10i)(s + 1). For example, location 1, level 2 is i = 32, so one star costs
	/// 18470 and three stars cost 19410. The method reads no other static field, so its result does
	/// not depend on where STAR_PRICE sits among the static initializers.
	/// </summary>
	static int[,,] StarPrices() {
		int[,,] result = new int[4, 30, 3];
		for (int i = 0; i < 120; i++) {
			for (int star = 0; star < 3; star++) {
				result[i / 30, i % 30, star] = 18000 + (150 + 10 * i) * (star + 1);
			}
		}
		return result;
	}
}
