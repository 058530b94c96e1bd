/*
 * Keeps a saved list of at most two timed shop discounts and decides when a new one is offered,
 * what it contains, what it is worth and what buying it grants. Each discount is serialised to a
 * string, and the list is joined with '|' under one PlayerPrefs key. The list is loaded and pruned
 * the first time the class is touched. Add creates an offer after enough wins or after a loss,
 * StartNext turns stored durations into real expiry times, and Use grants the upgrades, power-ups
 * or coins. RemoveUnavailable drops expired or no-longer-applicable offers and notifies onChange
 * subscribers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class Discount {
	public enum TYPE { NONE = -1, PARTIAL, COMPLETE, GROUP, PACK, COINS, ALL }
	public enum SLOT_TYPE { NONE = -1, PLANT_1, PLANT_2, POWER_UP, COINS, ALL }
	public enum SLOT_PLANT_DESCRIPTION { SUNFLOWER, TOMATO, PUMPKIN, PEAS, CUCUMBER, CORN, PEPPER, ALL }
	public enum SLOT_POWER_UP_DESCRIPTION { ANNIHILATION, UNTOUCHABLE, FIRS_AID, ALL }
	public enum SLOT_COINS_DESCRIPTION { POUCH, POT, CHEST, ALL }

	/// <summary>
	/// Seven identical entries, all the localized buy-button text, read once when the static fields
	/// are initialised.
	/// </summary>
	public static string[] prices = { 
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON),
		LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON) };

	public struct Slot {
		public SLOT_TYPE type;
		/// <summary>
		/// Holds a value of SLOT_PLANT_DESCRIPTION, SLOT_POWER_UP_DESCRIPTION or
		/// SLOT_COINS_DESCRIPTION, depending on type.
		/// </summary>
		public int description;
	};

	private TYPE _type;
	private Slot[] _slots;
	/// <summary>
	/// While _started is false this holds a duration counted from DateTime's zero, not a point in
	/// time; StartNext converts it.
	/// </summary>
	private DateTime _expired;
	private bool _started;
	/// <summary>
	/// Records whether the offer came from a win, and picks the "LеvelComplete" or "LifeEnd" suffix
	/// in GetParameters.
	/// </summary>
	private bool _fromWin;

	public Discount() { }

	/// <summary>
	/// Discounts built here count as already started, so expired must already be an absolute time.
	/// </summary>
	public Discount(TYPE type, Slot[] slots, DateTime expired) {
		_type = type;
		_slots = slots;
		_expired = expired;
		_started = true;
	}

	/// <summary>
	/// Parses the ToString format, for example "PARTIAL;PLANT_2,TOMATO;54000000000;False;True":
	/// type, one field per slot, ticks, started flag and an optional fromWin flag.
	/// </summary>
	public Discount(string data) {
		string[] fields = data.Split(';');
		_type = (TYPE)Enum.Parse(typeof(TYPE), fields[0]);
		// Slot count per type, indexed by its value: PARTIAL 1, COMPLETE 2, GROUP 2, PACK 2, COINS
		// 1. The field positions that follow depend on it.
		int length = new int[] { 1, 2, 2, 2, 1 }[(int)_type];
		_slots = new Slot[length];
		for (int i = 0; i < length; i++) {
			string[] slotStr = fields[i + 1].Split(',');
			SLOT_TYPE type = (SLOT_TYPE)Enum.Parse(typeof(SLOT_TYPE), slotStr[0]);
			switch (type) {
			case SLOT_TYPE.PLANT_1:
			case SLOT_TYPE.PLANT_2:
				_slots[i].description = (int)Enum.Parse(typeof(SLOT_PLANT_DESCRIPTION), slotStr[1]);
				break;
			case SLOT_TYPE.POWER_UP:
				_slots[i].description = (int)Enum.Parse(typeof(SLOT_POWER_UP_DESCRIPTION), slotStr[1]);
				break;
			case SLOT_TYPE.COINS:
				_slots[i].description = (int)Enum.Parse(typeof(SLOT_COINS_DESCRIPTION), slotStr[1]);
				break;
			}
			_slots[i].type = type;
		}
		_expired = new DateTime(long.Parse(fields[length + 1]));
		_started = bool.Parse(fields[length + 2]);
		// The fromWin field may be absent, and then the flag is false.
		_fromWin = (fields.Length > (length + 3)) && bool.Parse(fields[length + 3]);
	}

	/// <summary>
	/// Static field initialisers, including the plant-to-upgrade table, run before this body, so
	/// IsAvailable can use the table during RemoveUnavailable.
	/// </summary>
	static Discount() {
		Load();
		RemoveUnavailable();
	}

	public TYPE type { get { return _type; } }
	public Slot[] slots { get { return _slots; } }
	public DateTime expired { get { return _expired; } }

	/// <summary>
	/// Maps a SLOT_PLANT_DESCRIPTION index to the UPGRADE_ENTITY used by Upgrade and
	/// CONST.PRICE_PLANT.
	/// </summary>
	private static UPGRADE_ENTITY[] SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY = { 
		UPGRADE_ENTITY.SUNFLOWER,
		UPGRADE_ENTITY.TOMATO,
		UPGRADE_ENTITY.PUMPKIN,
		UPGRADE_ENTITY.PEAS,
		UPGRADE_ENTITY.CUCUMBER,
		UPGRADE_ENTITY.CORN,
		UPGRADE_ENTITY.PEPPER
	};

	private static Action<Discount[]> _onChange;

	public static event Action<Discount[]> onChange { add { _onChange += value; } remove { _onChange -= value; } }

	/// <summary>
	/// Returns six fixed keys. Only the key for this discount's type carries content and the rest
	/// are "0". For example, a PARTIAL TOMATO offer shown on click after a lost life gives reason
	/// "ClickButtonLifeEnd" and part "TOMATO_up2". NONE and ALL give an empty map.
	/// </summary>
	public Dictionary<string, string> GetParameters(bool fromClick) {
		Dictionary<string, string> dictionary;
		switch (_type) {
		case Discount.TYPE.PARTIAL: {
				dictionary = new Dictionary<string, string>();
				dictionary.Add("reason and from", (!fromClick ? "Fist" : "ClickButton") + (!_fromWin ? "LifeEnd" : "LеvelComplete"));
				dictionary.Add("part", ((SLOT_PLANT_DESCRIPTION)_slots[0].description).ToString() + "_up2");
				dictionary.Add("coins", "0");
				dictionary.Add("complete", "0");
				dictionary.Add("special", "0");
				dictionary.Add("group", "0");
				return dictionary;
			}
		case Discount.TYPE.COMPLETE: {
				dictionary = new Dictionary<string, string>();
				dictionary.Add("reason and from", (!fromClick ? "Fist" : "ClickButton") + (!_fromWin ? "LifeEnd" : "LеvelComplete"));
				dictionary.Add("part", "0");
				dictionary.Add("coins", "0");
				// Slot 0 is named with "_up1" and slot 1 with "_up2". In offers made by Add, both
				// slots name the same plant.
				dictionary.Add("complete", ((SLOT_PLANT_DESCRIPTION)_slots[0].description).ToString() + "_up1" + "+" + ((SLOT_PLANT_DESCRIPTION)_slots[1].description).ToString() + "_up2");
				dictionary.Add("special", "0");
				dictionary.Add("group", "0");
				return dictionary;
			}
		case Discount.TYPE.GROUP: {
				dictionary = new Dictionary<string, string>();
				dictionary.Add("reason and from", (!fromClick ? "Fist" : "ClickButton") + (!_fromWin ? "LifeEnd" : "LеvelComplete"));
				dictionary.Add("part", "0");
				dictionary.Add("coins", "0");
				dictionary.Add("complete", "0");
				dictionary.Add("special", "0");
				dictionary.Add("group", ((SLOT_PLANT_DESCRIPTION)_slots[0].description).ToString() + "_up2" + "+" + ((SLOT_PLANT_DESCRIPTION)_slots[1].description).ToString() + "_up2");
				return dictionary;
			}
		case Discount.TYPE.PACK: {
				dictionary = new Dictionary<string, string>();
				dictionary.Add("reason and from", (!fromClick ? "Fist" : "ClickButton") + (!_fromWin ? "LifeEnd" : "LеvelComplete"));
				dictionary.Add("part", "0");
				dictionary.Add("coins", "0");
				dictionary.Add("complete", "0");
				dictionary.Add("special", ((SLOT_PLANT_DESCRIPTION)_slots[0].description).ToString() + "_up2" + "+" + ((SLOT_POWER_UP_DESCRIPTION)_slots[1].description).ToString());
				dictionary.Add("group", "0");
				return dictionary;
			}
		case Discount.TYPE.COINS: {
				dictionary = new Dictionary<string, string>();
				dictionary.Add("reason and from", (!fromClick ? "Fist" : "ClickButton") + (!_fromWin ? "LifeEnd" : "LеvelComplete"));
				dictionary.Add("part", "0");
				dictionary.Add("coins", ((SLOT_COINS_DESCRIPTION)_slots[0].description).ToString());
				dictionary.Add("complete", "0");
				dictionary.Add("special", "0");
				dictionary.Add("group", "0");
				return dictionary;
			}
		default: return new Dictionary<string, string>();
		}
	}

	/// <summary>
	/// Percentage saved compared with buying the slots separately. Slot prices are summed into v,
	/// then compared with a fixed bundle price for the type. For example, v = 10000 on a PARTIAL
	/// offer gives ceil(100 * (1 - 5000/10000)) = 50.
	/// </summary>
	public int value {
		get {
			float v = 0;
			for (int i = 0; i < _slots.Length; i++) {
				switch (_slots[i].type) {
				case SLOT_TYPE.PLANT_1:
					// PLANT_1 reads PRICE_PLANT at the entity index, and PLANT_2 reads it eight
					// entries further on.
					v += CONST.PRICE_PLANT[(int)SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[i].description] + 0];
					break;
				case SLOT_TYPE.PLANT_2:
					v += CONST.PRICE_PLANT[(int)SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[i].description] + 8];
					break;
				case SLOT_TYPE.POWER_UP:
					// The power-up price is read at index (2 - description) * 2, then multiplied
					// by the pack quantity that Use grants.
					v += CONST.PRICE_SPEC[(2 - _slots[i].description) * 2] * CONST.DISCOUNT_PACK_POWERUP_COUNT[_slots[i].description];
					break;
				case SLOT_TYPE.COINS:
					v += CONST.PRICE_COINS[_slots[i].description + 1];
					break;
				}
			}
			switch (type) {
			case TYPE.PARTIAL:
				return Mathf.CeilToInt(100 * (1 - 5000.0f / v));
			case TYPE.COMPLETE:
			case TYPE.PACK:
				return Mathf.CeilToInt(100 * (1 - 10000.0f / v));
			case TYPE.GROUP:
				return Mathf.CeilToInt(100 * (1 - 15000.0f / v));
			case TYPE.COINS:
				// The bundle price depends on the coin pack: POUCH 5000, POT 20000, CHEST 40000.
				return Mathf.CeilToInt(100 * (1 - (new float[] { 5000.0f, 20000.0f, 40000.0f })[_slots[0].description] / v));
			default: return 0;
			}
		}
	}

	/// <summary>
	/// An offer is valid only before expiry, and only while the plant's upgrade level still matches
	/// what the offer sells. PARTIAL, GROUP and PACK need level 1, and COMPLETE needs level 0.
	/// COINS depends on time alone.
	/// </summary>
	private bool IsAvailable() {
		if(_expired < DateTime.UtcNow) {
			return false;
		}
		switch (_type) {
		case TYPE.PARTIAL:
			if (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description]) != 1) {
				return false;
			}
			break;
		case TYPE.COMPLETE:
			if (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description]) != 0) {
				return false;
			}
			break;
		case TYPE.GROUP:
			if (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description]) != 1) {
				return false;
			}
			if (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[1].description]) != 1) {
				return false;
			}
			break;
		case TYPE.PACK:
			if (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description]) != 1) {
				return false;
			}
			break;
		}
		return true;
	}

	public void Use() {
		// Rewards are granted only for a discount that has a non-zero expiry and is in the current
		// list. Either way, the expiry is then reset to zero.
		if (_expired.Ticks > 0 && Array.IndexOf(_list, this) >= 0) {
			switch (_type) {
			case TYPE.PARTIAL:
				Upgrade.SetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description], 2);
				break;
			case TYPE.COMPLETE:
				Upgrade.SetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description], 2);
				break;
			case TYPE.GROUP:
				Upgrade.SetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description], 2);
				Upgrade.SetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[1].description], 2);
				break;
			case TYPE.PACK:
				Upgrade.SetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[_slots[0].description], 2);
				// Grants the same power-up quantity that the value property priced.
				Upgrade.AddSpec(_slots[1].description, CONST.DISCOUNT_PACK_POWERUP_COUNT[_slots[1].description]);
				break;
			case TYPE.COINS:
				Upgrade.AddCoins(CONST.PRICE_COINS[_slots[0].description + 1]);
				break;
			}
		}
		// A zero expiry lies in the past, so IsAvailable fails and RemoveUnavailable drops this
		// discount if it has started.
		_expired = new DateTime();
		RemoveUnavailable();
	}

	public static void Use(int index) {
		// Out-of-range indexes are ignored. Negative indexes are not checked here.
		if(_list != null && _list.Length > index) {
			_list[index].Use();
		}
	}

	public override string ToString() {
		if (_slots == null) {
			return null;
		} else {
			StringBuilder result = new StringBuilder();
			result.Append(_type.ToString());
			for (int i = 0; i < _slots.Length; i++) {
				result.Append(";");
				result.Append(_slots[i].type.ToString());
				result.Append(",");
				switch (_slots[i].type) {
				case SLOT_TYPE.PLANT_1:
				case SLOT_TYPE.PLANT_2:
					result.Append(((SLOT_PLANT_DESCRIPTION)_slots[i].description).ToString());
					break;
				case SLOT_TYPE.POWER_UP:
					result.Append(((SLOT_POWER_UP_DESCRIPTION)_slots[i].description).ToString());
					break;
				case SLOT_TYPE.COINS:
					result.Append(((SLOT_COINS_DESCRIPTION)_slots[i].description).ToString());
					break;
				}
			}
			result.Append(";");
			result.Append(_expired.Ticks.ToString());
			result.Append(";");
			result.Append(_started.ToString());
			result.Append(";");
			result.Append(_fromWin.ToString());
			return result.ToString();
		}
	}

	private static string KEY = "Discount";

	public static Discount[] list { get { return _list; } }
	public static bool isNew = false;
	private static Discount[] _list;

	private static void Load() {
		// A missing or empty key leaves the list null rather than empty. Other methods check for
		// null.
		string str = PlayerPrefs.GetString(KEY, null);
		if (string.IsNullOrEmpty(str)) {
			_list = null;
		} else {
			string[] fields = str.Split(new char[1]{'|'});
			_list = new Discount[fields.Length];
			for(int i = 0; i < _list.Length; i++) {
				_list[i] = new Discount(fields[i]);
			}
		}
	}

	/// <summary>
	/// An empty list deletes the key instead of storing an empty string, so Load reads it back as
	/// null.
	/// </summary>
	private static void Save() {
		if(_list == null || _list.Length <= 0) {
			PlayerPrefs.DeleteKey(KEY);
		}else {
			string str = string.Empty;
			for(int i = 0; i < _list.Length; i++) {
				if(i > 0) {
					str += "|";
				}
				str += _list[i].ToString();
			}
			PlayerPrefs.SetString(KEY, str);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each unstarted offer's stored duration is added to the current UTC time. For example, a
	/// stored 1.5 hours becomes now + 1.5 h. isNew is raised when any offer starts.
	/// </summary>
	public static void StartNext() {
		foreach(Discount gift in _list) {
			if(!gift._started) {
				gift._expired = DateTime.UtcNow.Add(gift._expired - new DateTime());
				gift._started = true;
				isNew = true;
			}
		}
		Save();
	}

	/// <summary>
	/// Keeps offers that are unstarted or still available. Afterwards _list is never null, though
	/// it may be empty. The list is saved every call, but listeners are notified only when
	/// something was dropped.
	/// </summary>
	public static void RemoveUnavailable() {
		bool removed = false;
		List<Discount> list = new List<Discount>();
		if (_list != null) {
			foreach (Discount discount in _list) {
				if (!discount._started || discount.IsAvailable()) {
					list.Add(discount);
				} else {
					removed = true;
				}
			}
		}
		_list = list.ToArray();
		if (_list == null || _list.Length == 0) {
			isNew = false;
		}
		Save();
		if (removed && _onChange != null) {
			_onChange(_list);
		}
	}

	/// <summary>
	/// A win counter stored in PlayerPrefs that survives restarts. Add resets it every 14th win.
	/// </summary>
	private static int _winCount {
		get {
			return PlayerPrefs.GetInt("DiscountWinCount", 0);
		}
		set {
			PlayerPrefs.SetInt("DiscountWinCount", value);
		}
	}
	/// <summary>
	/// If nothing is stored yet, the current time is saved and returned, so the first loss passes
	/// Add's check.
	/// </summary>
	private static DateTime _loseTime {
		get {
			if (PlayerPrefs.HasKey("DiscountLoseTime")) {
				return new DateTime(long.Parse(PlayerPrefs.GetString("DiscountLoseTime", "0")));
			} else {
				DateTime time = DateTime.UtcNow;
				_loseTime = time;
				return time;
			}
		}
		set {
			PlayerPrefs.SetString("DiscountLoseTime", value.Ticks.ToString());
		}
	}

	/// <summary>
	/// Returns true once a discount type has been picked. Nothing is offered when two discounts
	/// already exist or the coin shop flag is off.
	/// </summary>
	public static bool Add(bool win, int locationNumber) {
		RemoveUnavailable();
		if ((_list != null && _list.Length >= 2) || !APvDZ_Platform.isShopCoins) {
			return false;
		}
		if (win) {
			// Only every 14th win continues. For example, a counter of 13 becomes 14, fails the <
			// 14 test and is reset to 0.
			if ((++_winCount) < 14) {
				return false;
			}
			_winCount = 0;
		} else {
			if (_loseTime > DateTime.UtcNow) {
				return false;
			}
			// Losses can trigger an offer at most once every 24 hours.
			_loseTime = DateTime.UtcNow.AddHours(24);
		}
		bool[] partialance = new bool[7];
		for (int i = 0; i < 7; i++) {
			// A plant qualifies at upgrade level 1 if it belongs to the location. Location 0
			// allows indexes 0–2, location 1 allows 3–5, and any location above 1 allows all
			// seven.
			partialance[i] = (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[i]) == 1) && (locationNumber > 1 || (i < 3 && locationNumber == 0) || (i > 2 && i < 6 && locationNumber == 1));
		}
		bool[] complete = new bool[7];
		for (int i = 0; i < 7; i++) {
			complete[i] = (Upgrade.GetValue(SLOT_PLANT_DESCRIPTION_to_UPGRADE_ENTITY[i]) == 0) && (locationNumber > 1 || (i < 3 && locationNumber == 0) || (i > 2 && i < 6 && locationNumber == 1));
		}
		if (_list != null) {
			foreach (Discount discount in _list) {
				for (int i = 0; i < discount._slots.Length; i++) {
					if (discount._slots[i].type == SLOT_TYPE.PLANT_1 || discount._slots[i].type == SLOT_TYPE.PLANT_2) {
						// Plants already used by an existing discount are excluded, so two offers
						// never sell the same plant.
						complete[discount._slots[i].description] = partialance[discount._slots[i].description] = false;
					}
				}
			}
		}
		// Power-up slots whose GetSpec value is at least 0 can be offered in a PACK.
		bool[] special = new bool[] { Upgrade.GetSpec(0) >= 0, Upgrade.GetSpec(1) >= 0, Upgrade.GetSpec(2) >= 0 };
		int partialanceCount = 0;
		int completeCount = 0;
		for (int i = 0; i < 7; i++) {
			if (partialance[i]) {
				partialanceCount++;
			}
			if (complete[i]) {
				completeCount++;
			}
		}
		int specCount = 0;
		for (int i = 0; i < 3; i++) {
			if (special[i]) {
				specCount++;
			}
		}
		List<TYPE> types = new List<TYPE>();
		// COINS is always a candidate, but it is removed below if a COINS discount already exists.
		types.Add(TYPE.COINS);
		if (partialanceCount > 0) {
			types.Add(TYPE.PARTIAL);
			if (specCount > 0) {
				types.Add(TYPE.PACK);
			}
		}
		if (completeCount > 0) {
			types.Add(TYPE.COMPLETE);
		}
		if (partialanceCount > 1) {
			types.Add(TYPE.GROUP);
		}
		foreach(Discount discount in _list) {
			if(discount.type == TYPE.COINS) {
				if(types.Remove(discount.type)) {
					Debug.Log("Remove " + discount.type + " bacause exists.");
				}
			}
		}
		Discount newDiscount = null;
		if (types != null && types.Count > 0) {
			// Random.value can return 1.0, so the index is clamped. With three candidates, 1.0
			// gives min(3, 2) = 2.
			TYPE type = types[Mathf.Min((int)(types.Count * UnityEngine.Random.value), types.Count - 1)];
			switch (type) {
			case TYPE.PARTIAL: {
					newDiscount = new Discount();
					newDiscount._slots = new Slot[1] { new Slot() { type = SLOT_TYPE.PLANT_2, description = GetRandomIndexes(partialance, 1)[0] } };
					// Durations are rounded to half hours. For example, 1.3 * 2 = 2.6, which
					// rounds to 3, giving 1.5 hours. PARTIAL relies on the default type value,
					// which is PARTIAL.
					newDiscount._expired = new DateTime().AddHours(Mathf.Round(UnityEngine.Random.Range(1.0f, 2.0f) * 2) * 0.5f);
				}
				break;
			case TYPE.COMPLETE: {
					int[] indexes = GetRandomIndexes(complete, 1);
					newDiscount = new Discount();
					newDiscount._type = TYPE.COMPLETE;
					// The first slot keeps the default slot type, PLANT_1. Both slots refer to the
					// same plant.
					newDiscount._slots = new Slot[2] { new Slot() { description = indexes[0] }, new Slot() { type = SLOT_TYPE.PLANT_2, description = indexes[0] } };
					newDiscount._expired = new DateTime().AddHours(Mathf.Round(UnityEngine.Random.Range(3.0f, 5.0f) * 2) * 0.5f);
				}
				break;
			case TYPE.GROUP: {
					int[] indexes = GetRandomIndexes(partialance, 2);
					newDiscount = new Discount();
					newDiscount._type = TYPE.GROUP;
					newDiscount._slots = new Slot[2] { new Slot() { type = SLOT_TYPE.PLANT_2, description = indexes[0] }, new Slot() { type = SLOT_TYPE.PLANT_2, description = indexes[1] } };
					newDiscount._expired = new DateTime().AddHours(Mathf.Round(UnityEngine.Random.Range(6.0f, 9.0f) * 2) * 0.5f);
				}
				break;
			case TYPE.PACK:
				newDiscount = new Discount();
				newDiscount._type = TYPE.PACK;
				newDiscount._slots = new Slot[2] { new Slot() { type = SLOT_TYPE.PLANT_2, description = GetRandomIndexes(partialance, 1)[0] }, new Slot() { type = SLOT_TYPE.POWER_UP, description = GetRandomIndexes(special, 1)[0] } };
				newDiscount._expired = new DateTime().AddHours(Mathf.Round(UnityEngine.Random.Range(3.0f, 5.0f) * 2) * 0.5f);
				break;
			case TYPE.COINS:
				newDiscount = new Discount();
				newDiscount._type = TYPE.COINS;
				// Location limits the coin pack: location 0 allows POUCH only, location 1 allows
				// POUCH or POT, and any higher location allows all three.
				newDiscount._slots = new Slot[1] { new Slot() { type = SLOT_TYPE.COINS, description = ShuffleIndexes(Mathf.Min(1 + locationNumber, 3))[0] } };
				newDiscount._expired = new DateTime().AddHours(Mathf.Round(UnityEngine.Random.Range(5.0f, 8.0f) * 2) * 0.5f);
				break;
			}
			if (newDiscount != null) {
				newDiscount._fromWin = win;
				if (_list == null) {
					_list = new Discount[] { newDiscount };
				} else {
					List<Discount> list = new List<Discount>(_list);
					list.Add(newDiscount);
					_list = list.ToArray();
				}
				Save();
				if (_onChange != null) {
					_onChange(_list);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Visits indexes in shuffled order and fills result from its last position backwards with
	/// indexes whose flag is true. For example, with count 2 the first match goes to result[1].
	/// Positions left unfilled stay -1.
	/// </summary>
	public static int[] GetRandomIndexes(bool[] array, int count) {
		int[] result = new int[count];
		for (int i = 0; i < count; i++) {
			result[i] = -1;
		}
		int[] indexes = ShuffleIndexes(array.Length);
		for (int i = 0; count >= 1 && i < array.Length; i++) {
			int index = indexes[i];
			if (array[index]) {
				result[--count] = index;
			}
		}
		return result;
	}

	/// <summary>
	/// Fisher–Yates shuffle of 0..count-1, seeded from the low 16 bits of the local clock's ticks.
	/// </summary>
	public static int[] ShuffleIndexes(int count) {
		int[] result = new int[count];
		for (int i = 0; i < count; i++) {
			result[i] = i;
		}
		System.Random random = new System.Random((int)DateTime.Now.Ticks & 0xFFFF);
		while (count > 1) {
			count--;
			int k = random.Next(count + 1);
			int value = result[k];
			result[k] = result[count];
			result[count] = value;
		}
		return result;
	}

}
