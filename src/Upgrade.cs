/*
 * Keeps the player's lasting progress in static fields backed by `PlayerPrefs`: spec counts,
 * coins, medals, a lives timer, per-plant upgrade levels, bought flags and unlocked locations. The
 * static constructor loads everything and checks an MD5 of the joined text built by `_TH` against
 * the stored hash. The hash is salted with a device id and a platform prefix, and a mismatch
 * resets all progress. Most changing methods edit a field and then call `SaveValues`, which
 * rewrites every key together with the hash. Coins and medals are also kept XOR-masked in memory
 * with their own hash, and gadget flags are a separate hashed string.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class Upgrade {
	//	Class constructor
	static Upgrade() {
		Debug.Log("constructor Upgrade");

        _md5Hash = MD5.Create();

		//	Read upgrades
		_specCount = new int[3];
		for (int i = 0; i < 3; i++) {
			// -1 marks a spec never granted; the shop count and `UseSpec` treat it as unavailable.
			_specCount[i] = PlayerPrefs.GetInt("spec_" + i, -1);
		}
		_coins = PlayerPrefs.GetInt("coins", 0);
		// Whether a medals key exists decides below if this is a first run.
		bool hadMedals = PlayerPrefs.HasKey("medals");
		_medals = PlayerPrefs.GetInt("medals", 2);
		long ltime;
		// The lives time is stored as a ticks string. The default "0" is tick 0, so lives count as
		// full, and unparsable text falls back to now.
		if (long.TryParse(PlayerPrefs.GetString("maxLifesTime", "0"), out ltime))
			_maxLifesTime = new System.DateTime(ltime);
		else
			_maxLifesTime = System.DateTime.UtcNow;
		_values = new int[8];
		for (int i = 0; i < 8; i++) {
			UPGRADE_ENTITY upgrade = (UPGRADE_ENTITY)i;
			// Slots are keyed by the enum name, with -1 when missing.
			_values[i] = PlayerPrefs.GetInt("upgrade_" + upgrade, -1);
		}
		_addDamage = PlayerPrefs.GetInt("add_damage", 0) > 0;
		_doubleCoins = PlayerPrefs.GetInt("double_coins", 0) > 0;

		// Ten passes read only indices 0 to 2, matching the ten-digit location field in `_TH`.
		for (int i = 0; i < 10; ++ i) {
			if (i < 3)
				_unlockedLocation[i] = PlayerPrefs.GetInt("location_unlocked_" + i, 0) > 0;
		}

		string text = _TH();
		// On a first run, the defaults are written with a matching hash.
		if (hadMedals == false) {
			SaveValues();
		} else {
			// The save is accepted if the stored hash matches the current salt or the salt built
			// with old=true, or if the text equals the fixed literal; anything else resets all
			// progress.
			if (
				GetMd5Hash(text) != PlayerPrefs.GetString("hash", "XXXXX") &&
				GetMd5Hash(text) != GetMd5Hash("-1*-1*-1*0-2*0*-1*-1*-1*-1*-1*-1*-1*-1*False*0000000000*") &&
				GetMd5Hash(text, true) != PlayerPrefs.GetString("hash", "XXXXX")
			) {
				Reset();
			} else if (GetMd5Hash(text) != PlayerPrefs.GetString("hash", "XXXXX")) {
				SaveValues();
			}
		}
	}
	private static MD5 _md5Hash = null;

	private static string _uid = null;
	/// <summary>
	/// Tries the build serial first, then the secure-settings id over JNI, then
	/// `PAI_ADV.getDeviceID()`. Exceptions are swallowed, and the first non-empty result is cached.
	/// </summary>
	public static string uid {get {
		if(string.IsNullOrEmpty(_uid)) {
			try {
				_uid = new AndroidJavaObject("android.os.Build", new object[0]).GetStatic<string>("SERIAL");
			}
			catch {}
		}
		if(string.IsNullOrEmpty(_uid)) {
			try {
				
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject resv = activity.Call<AndroidJavaObject>("getContentResolver");
				AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
				_uid = secure.CallStatic<string>("getString",resv,"android_id");
			}
			catch {}
		}
		if(string.IsNullOrEmpty(_uid)) {
			_uid = PAI_ADV.getDeviceID();
		}
		return _uid;
	}}
	public static string GetMd5Hash(string input, bool old = false) {
		// Convert the input string to a byte array and compute the hash.
        string outmd5 = string.Empty;
		// With old=true on Android, the salt uses `PAI_ADV.getDeviceID()` directly instead of
		// `uid`.
		if(APvDZ_Platform.current == PLATFORM.android && old != false) {
			input = input + PAI_ADV.getDeviceID() + APvDZ_Platform.prefix;
		}
		else {
			input = input + uid + APvDZ_Platform.prefix;
		}
        byte[] data = _md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Loop through each byte of the hashed data and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            // The 16-byte digest becomes 32 lowercase hex characters.
            outmd5 += data[i].ToString("x2");
        }

        // Return the hexadecimal string.
        return outmd5;
    }

    public static bool VerifyMd5Hash(string input, string hash)
    {
        // Hash the input.
        string hashOfInput = GetMd5Hash(input);
        // Create a StringComparer an compare the hashes.
        System.StringComparer comparer = System.StringComparer.OrdinalIgnoreCase;
        // The comparison ignores case, so uppercase hex also matches.
        if (0 == comparer.Compare(hashOfInput, hash))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	private static void SaveValues() {
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("spec_" + i, _specCount[i]);
		}
		PlayerPrefs.SetInt("coins", _coins);
		PlayerPrefs.SetInt("medals", _medals);
		PlayerPrefs.SetString("maxLifesTime", _maxLifesTime.Ticks.ToString());
		for (int i = 0; i < 8; i++) {
			UPGRADE_ENTITY upgrade = (UPGRADE_ENTITY)i;
			PlayerPrefs.SetInt("upgrade_" + upgrade, _values[i]);
		}
		PlayerPrefs.SetInt("add_damage", _addDamage ? 1 : 0);
		PlayerPrefs.SetInt("double_coins", _doubleCoins ? 1 : 0);
		for (int i = 0; i < 10; ++ i) {
			if (i < 3)
				PlayerPrefs.SetInt("location_unlocked_" + i, _unlockedLocation[i] ? 1 : 0);
		}
		// The hash is taken last, over the final field values, so the next load matches.
		PlayerPrefs.SetString("hash", GetMd5Hash(_TH()));
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Builds the text as the three specs each followed by `*`, then coins-medals, ticks, the eight
	/// values, and `_addDamage` as True or False. Ten digits follow: three location flags, six
	/// zeros, and the double-coins flag last. No locations plus double coins gives 0000000001
	/// before the closing `*`.
	/// </summary>
	private	static string _TH() {
		string text = string.Empty;
		for (int i = 0; i < 3; i++) {
			text += _specCount[i] + "*";
		}
		text += _coins + "-" + _medals + "*";
		text += _maxLifesTime.Ticks + "*";
		for (int i = 0; i < 8; i++) {
			text += _values[i] + "*";
		}
		text += _addDamage + "*";
		for (int i = 0; i < 10; ++ i) {
			if (i < 3)
				text += _unlockedLocation[i] ? 1 : 0;
			else if (i == 9)
				text += _doubleCoins ? 1 : 0;
			else
				text += "0";
		}
		text += "*";
		return text;
	}
	/// <summary>
	/// Sets specs to 0 rather than -1, and makes lives full by setting the time to now.
	/// </summary>
	public static void Reset() {
		for (int i = 0; i < 3; i++) {
			_specCount[i] = 0;
		}
		_coins = 0;
		_medals = 0;
		_maxLifesTime = System.DateTime.UtcNow;
		for (int i = 0; i < 8; i++) {
			_values[i] = 0;
		}
		_addDamage = false;
		_doubleCoins = false;
		_unlockedLocation = new bool[3];
		_wasUnlocked = false;

		SaveValues();
	}
	//	Plants level properties
	public static UPGRADE_ENTITY tempUpgrade = UPGRADE_ENTITY.ALL;

	private static int[] _values = null;
	public static int GetValue(UPGRADE_ENTITY index) {
		// Returns level 2 for the `tempUpgrade` entity, or for any entity when the location number
		// is negative.
		if (index == tempUpgrade || GameLogic.locationNumber < 0)
			return 2;
		return _values[(int)index];
	}
	public static void SetValue(UPGRADE_ENTITY index, int value) {
		_values[(int)index] = value;
		int upgradeCount = 0;
		// Counts the first seven entities at level 2 or more, out of 6. For example, 3 gives 50,
		// and all 7 give about 116.7, passed as is.
		for (int i = 0; i < 7; i++) {
			if (GetValue((UPGRADE_ENTITY)i) >= 2) {
				++upgradeCount;
			}
		}
		APvDZ_Progress.UnlockAchievement(ACHIEVEMENT.POLKAN, 100.0f * upgradeCount / 6.0f);
		
		SaveValues();
	}

	//	Plants gadget state
	private static string GADGET_KEY = "gadget";
	private static string _gadget {
		get {
			// The stored form is eight '0'/'1' characters, a '-', then their hash. Bad format or a
			// failed hash falls back to all '0' and rewrites the key.
			string result = new string('0', 8);
			string[] parts = PlayerPrefs.GetString(GADGET_KEY, string.Empty).Split(new char[] { '-' });
			if (parts.Length == 2 && parts[0].Length == 8 && Upgrade.VerifyMd5Hash(parts[0], parts[1]))
				result = parts[0];
			else {
				PlayerPrefs.SetString(GADGET_KEY, result + "-" + Upgrade.GetMd5Hash(result));
				PlayerPrefs.Save();
			}
			return result;
		}
		
		set {
			PlayerPrefs.SetString(GADGET_KEY, value + "-" + Upgrade.GetMd5Hash(value));
			PlayerPrefs.Save();
		}
	}
	public static bool AllGadgetTaken() {
		// True when the first seven flags are '1' and the eighth is '0'.
		return _gadget == new string('1', 7) + '0';
	}
	public static int CountGadgetTaken() {
		int result = 0;
		string gadget = _gadget;
		for (int i = 0; i < 7; i++) {
			if (gadget[i] == '1')
				++result;
		}
		return result;
	}
	public static int CountGadgetNotTaken() {
		int result = 0;
		string gadget = _gadget;
		for (int i = 0; i < 7; i++) {
			if (gadget[i] == '0')
				++result;
		}
		return result;
	}
	public static bool IsGadget(UPGRADE_ENTITY type) {
		return _gadget[(int)type] == '1';
	}
	public static void TakeGadget(UPGRADE_ENTITY type) {
		// Puts '1' at the entity's index and writes back through the setter, which hashes the
		// string again.
		_gadget = _gadget.Remove((int)type, 1).Insert((int)type, "1");
	}

	//	Lifes state
	public static System.DateTime maxLifesTime {
		get {
			return _maxLifesTime;
		}
	}
	private static System.DateTime _maxLifesTime = new System.DateTime();
    /// <summary>
    /// `_maxLifesTime` is the moment lives are full again, and each missing life adds
    /// `ADD_LIFE_MINUTES_COUNT` minutes to it.
    /// </summary>
    public static float GetMinutesToMaxLifes() { return (float)_maxLifesTime.Subtract(System.DateTime.UtcNow).TotalMinutes; }
	public static int GetLifes() {
        float minutes = (float)_maxLifesTime.Subtract(System.DateTime.UtcNow).TotalMinutes;
		// With 30-minute steps and a maximum of 5, 45 minutes left gives ceil(1.5) = 2 missing, so
		// 3 lives. Past times clamp to full.
		return CONST.MAX_LIFE_COUNT - Mathf.Clamp(Mathf.CeilToInt(minutes / CONST.ADD_LIFE_MINUTES_COUNT), 0, CONST.MAX_LIFE_COUNT);
	}
	public static int GetNextSeconds() {
        float minutes = (float)_maxLifesTime.Subtract(System.DateTime.UtcNow).TotalMinutes;
		if (minutes > CONST.MAX_LIFE_COUNT * CONST.ADD_LIFE_MINUTES_COUNT) {
			// When more time is left than all lives are worth, the seconds count down to the
			// (max-1)·step mark.
			return Mathf.Max(Mathf.FloorToInt((minutes - (CONST.MAX_LIFE_COUNT - 1) * CONST.ADD_LIFE_MINUTES_COUNT) * 60), 0);
		}
		// Otherwise it is the part of the current step left. For example, 45 minutes with
		// 30-minute steps gives 15, which is 900 seconds.
		return Mathf.Max(Mathf.FloorToInt((minutes % CONST.ADD_LIFE_MINUTES_COUNT) * 60), 0);
	}
	public static void SetMaxLifes() {
		_maxLifesTime = System.DateTime.UtcNow;
		SaveValues();

        ApplicationStatistics.RestoreLifes("Coins");
    }
	public static void SpendLife() {
		System.DateTime now = System.DateTime.UtcNow;
		// If lives are already full, the timer starts from now plus one step; otherwise the wait
		// grows by one step.
		if (now.CompareTo(_maxLifesTime) > 0) {
			_maxLifesTime = System.DateTime.UtcNow.AddMinutes(CONST.ADD_LIFE_MINUTES_COUNT);
		} else {
			_maxLifesTime = _maxLifesTime.AddMinutes(CONST.ADD_LIFE_MINUTES_COUNT);
		}
		SaveValues();
	}
	public static void UnSpendLife(int count = 1, bool fromVideo = false) {
		if (System.DateTime.UtcNow.CompareTo(_maxLifesTime) > 0) {
			_maxLifesTime = System.DateTime.UtcNow;
		} else {
			// Takes off `count` steps, but never moves the time before now.
			_maxLifesTime = _maxLifesTime.AddMinutes( - CONST.ADD_LIFE_MINUTES_COUNT * count);
			if (_maxLifesTime < System.DateTime.UtcNow) {
				_maxLifesTime = System.DateTime.UtcNow;
			}
		}
		SaveValues();

        if (fromVideo)
            ApplicationStatistics.RestoreLifes("Video");
    }

	//	Money state
	public static System.Action<int> onChangeCoins = null;
	private static int __coins;
	private static string __coinsHash;
    
	private static int _coins {
			get {
				// Undoes the XOR mask and checks the hash. On a mismatch it stores 0, saves,
				// notifies listeners and returns 0.
				int result = __coins ^ 149521;
				if (VerifyMd5Hash(result.ToString(), __coinsHash))
					return result;
				_coins = 0; //	to return 0 and save hash
				SaveValues();
				if (onChangeCoins != null) onChangeCoins(0);
				return 0;
			}
			set {
				// Acts only when the value changes, so listeners fire only then.
				if (value != (__coins ^ 149521)) {
					__coins = value ^ 149521;
					__coinsHash = GetMd5Hash(value.ToString());
					if (onChangeCoins != null) onChangeCoins(value);
				}
			}
		}
	public static int GetCoins() {
		return _coins;
	}
	public static void AddCoins(int value) {
		_coins += value;
		SaveValues();
	}
	public static bool SpendCoins(int value) {
		// Refuses when the balance is too low, and leaves it unchanged.
		if (value > _coins)
			return false;
		_coins -= value;
		SaveValues();
		return true;
	}

	public static System.Action<int> onChangeMedals = null;
	private static int __medals;
	private static string __medalsHash;
    
	private static int _medals {
		get {
			int result = __medals ^ 521149;
			if (VerifyMd5Hash(result.ToString(), __medalsHash))
				return result;
			_medals = 0;
			SaveValues();
			if (onChangeMedals != null) onChangeMedals(0);
			return 0;
		}
		set {
			if (value != (__medals ^ 521149)) {
				__medals = value ^ 521149;
				__medalsHash = GetMd5Hash(value.ToString());
				if (onChangeMedals != null) onChangeMedals(value);
			}
		}
	}
	public static int GetMedals() {
		return _medals;
	}
	public static void AddMedals(int value) {
		_medals += value;
		SaveValues();
	}
	public static bool SpendMedals(int value) {
		if (value > _medals)
			return false;
		_medals -= value;
		SaveValues();
		return true;
	}

	public static int GetShopEnabledSpecCount(int coins) {
		int result = 0;
		for (int i = 0; i < 6; i++) {
			// Price index i maps to spec 2 - i/2: prices 0 and 1 go to spec 2, 2 and 3 to spec 1,
			// and 4 and 5 to spec 0. Each counts only if that spec is not negative.
			if (CONST.PRICE_SPEC[i] <= coins && GetSpec(2 - i / 2) >= 0) {
				++result;
			}
		}
		if (CONST.PRICE_SPEC[6] <= coins && GetSpec(0) >= 0 && GetSpec(1) >= 0 && GetSpec(2) >= 0) {
			++result;
		}
		return result;
	}
	public static int GetShopEnabledPlantCount(int coins) {
		int result = 0;
		for (int i = 0; i < 7; i++) {
			int val = GetValue((UPGRADE_ENTITY)i);
			// Prices are read at `val*8 + i`; plant 3 at level 1 reads index 11. Indices 7 and 15
			// are priced separately below.
			if (val >= 0 && val < 2 && CONST.PRICE_PLANT[val * 8 + i] <= coins)
				++result;
		}
		if (IsAddDamage() == false && CONST.PRICE_PLANT[15] <= coins) {
			++result;
		}
		// This item counts only when level points exist and some plant is still below level 2.
		if (APvDZ_Progress.GetLevelPoints(0, 2) > 0 && CONST.PRICE_PLANT[7] <= coins) {
			bool available = false;
			for (int i = 0; i < 7; i++) {
				if (GetValue((UPGRADE_ENTITY)i) < 2) {
					available = true;
					break;
				}
			}
			if (available)
				++result;
		}
		return result;
	}
	public static int GetShopEnabledCount(int coins) {
		return GetShopEnabledPlantCount(coins) + GetShopEnabledSpecCount(coins);
	}
	public static int GetSaleCount() {
		return 0;
	}
	
	private static int[] _specCount = null;
	public static int GetSpec(int id) {
		return _specCount[id];
	}
	public static void AddSpec(int id, int value) {
		_specCount[id] = GetSpec(id);
		_specCount[id] += value;
		SaveValues();
	}
	public static bool UseSpec(int id) {
		_specCount[id] = GetSpec(id);
		// Fails when the count is 0 or less, including -1 for a spec never granted.
		if (_specCount[id] <= 0)
			return false;
		_specCount[id]--;
		SaveValues();

        ApplicationStatistics.UseSpec(id, GameLogic.levelLocationNumber);
        return true;
	}


	//	Additional properties
	private static bool _addDamage = false;
	public static bool IsAddDamage() {
		// Also true while in game at a negative location number, matching the level-2 override in
		// `GetValue`.
		return _addDamage || (GameLogic.locationNumber < 0 && GameLogic.inGame);
	}

	public static void AddDamage() {
		_addDamage = true;
		SaveValues();
	}

    private static bool _doubleCoins = false;
    public static bool doubleCoins {
        get { return _doubleCoins; }
        set { _doubleCoins = value; SaveValues(); }
    }

    private static bool _wasUnlocked = false;
    public static bool WasUnlocked() { return _wasUnlocked; }
    public static void Unlock() { _wasUnlocked = true; SaveValues(); }

	private static bool[] _unlockedLocation = new bool[3];
	/// <summary>
	/// Location 0 or below is always open.
	/// </summary>
	public static bool WasLocationUnlocked(int locationNumber) { return locationNumber <= 0 || _unlockedLocation[locationNumber]; }
	public static void UnlockLocation(int locationNumber) { _unlockedLocation[locationNumber] = true; SaveValues(); }
	public static int UnlockNextLocation(bool forStars) {
	    // Scans down from 2 and unlocks the first location whose predecessor is open. With only 0
	    // open this unlocks 1; with 1 open it unlocks 2.
	    for (int i = 2; i > 0; -- i) {
			if (WasLocationUnlocked(i - 1)) {
				UnlockLocation(i);
                ApplicationStatistics.OpenLocation(forStars ? "Stars" : "Coins", i);
                return i;
			}
		}
		return 0;
	}
	public static void CheckUnlock() {
		for (int i = 2; i > 0; -- i) {
			// Opens every locked location whose star price has been reached.
			if (!WasLocationUnlocked(i) && APvDZ_Progress.GetStarCount() >= CONST.LOCATION_START_PRICE[i]) {
				UnlockLocation(i);
                ApplicationStatistics.OpenLocation("Stars", i);
            }
		}
	}
}
