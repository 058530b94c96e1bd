/*
 * Keeps the coin and medal labels in step with Upgrade's change events, and runs the shop:
 * switching tabs, hiding buttons by name or listener, and buying upgrades with coins. A coin
 * purchase that falls short offers a coin pack that covers the shortfall. Store purchases go
 * through a static Android pay call, and their outcome arrives as a comma-separated string in
 * buyresult, which credits the currency and shows a result dialog. Purchase result dialogs reopen
 * a tab when dismissed. Free coins come from ads and one-time server checks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CurrencyMenu : BaseMenu
{
	public Text coinsCount;
	public Text medalsCount;

	/// <summary>
	/// Each label is filled from the current value before subscribing, so it is right even if no
	/// change ever fires. The handlers stay registered until OnDestroy removes them.
	/// </summary>
	public virtual void Start()
	{
		OnChangeCoins(Upgrade.GetCoins());
		Upgrade.onChangeCoins += OnChangeCoins;
		OnChangeMedals(Upgrade.GetMedals());
		Upgrade.onChangeMedals += OnChangeMedals;
	}

	public virtual void OnDestroy()
	{
		Upgrade.onChangeCoins -= OnChangeCoins;
		Upgrade.onChangeMedals -= OnChangeMedals;
	}

	protected virtual void OnChangeCoins(int value)
	{
		coinsCount.text = value.ToString();
	}

	protected virtual void OnChangeMedals(int value)
	{
		medalsCount.text = value.ToString();
	}
}

public class ShopMenu : CurrencyMenu
{
	/// <summary>
	/// Wraps the array so Unity can serialize a list of objects per tab. The outer index is the tab
	/// index given to OpenTab.
	/// </summary>
	[Serializable]
	public class TabList
	{
		public GameObject[] list;
	}
	/// <summary>
	/// These numbers are sent to the native pay call and read back from the first field of
	/// buyresult, so reordering them changes what a result string means.
	/// </summary>
	public enum BUY_TYPE
	{
		COINS,
		MEDALS,
		COINS_DOUBLE,
		RESTORE
	}
	public TabList[] tabGameObjects;
	public RectTransform[] tabContainers;
	public WaitMenu waitMenu;
	public SuccessMenu successMenu;
	public Text powerupCount;
	public Text upgradeCount;
	public Text saleCount;
	public ShopPlantsTab shopPlantsTab;
	public ShopPowerupsTab shopPowerupsTab;
	public ShopCoinsTab shopCoinsTab;
	public ShopMedalsTab shopMedalsTab;
	public ShopCoinsTab shopFreeCoinsTab;
	public ShopSalesTab shopSalesTab;
	public ScrollRect[] scrollRects;
	public GameObject hint;
	public ButtonOnlyLeft salesTabButton;

	private void Awake()
	{
		base.Awake();
		print("ShopMenu=======Awake=====");
	}
	private void Start()
	{
		// The base Start runs first, so labels and handlers are set before the hide passes.
		base.Start();

		hidButton();
		hidButton1();

		print("ShopMenu=======start=====");
	}

	//隐藏按钮
	void hidButton()
	{

		// Deactivates buttons named Tab_05 or Tab_06 that have at least one persistent onClick
		// listener. GameObject.Find and the default GetComponentsInChildren see only active
		// objects, so a button already hidden is not found again, and a missing active Canvas
		// makes this call throw.
		Transform[] ts = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();

		foreach (Transform t in ts)
		{
			if (t.GetComponent<Button>())
			{
				print(t.name);
				Button b = t.GetComponent<Button>();
				if (b.onClick.GetPersistentEventCount() > 0)
				{
					for (int i = 0; i < b.onClick.GetPersistentEventCount(); i++)
					{
						if (t.name == "Tab_05")
						{
							print("jjjj:" + i);
							print("hide btn--" + b.onClick.GetPersistentMethodName(i));
							b.gameObject.SetActive(false);
						}
						if (t.name == "Tab_06")
						{
							print("jjjj:" + i);
							print("hide btn--" + b.onClick.GetPersistentMethodName(i));
							b.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides every active button under Canvas that has a persistent listener named OpenInfo.
	/// Listeners added at runtime are not counted by GetPersistentEventCount.
	/// </summary>
	void hidButton2()
	{
		print("-------------------");
		Transform[] ts = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();

		foreach (Transform t in ts)
		{
			if (t.GetComponent<Button>())
			{
				Button b = t.GetComponent<Button>();
				if (b.onClick.GetPersistentEventCount() > 0)
				{
					for (int i = 0; i < b.onClick.GetPersistentEventCount(); i++)
					{
						print("------" + b.onClick.GetPersistentMethodName(i));
						if (b.onClick.GetPersistentMethodName(i) == "OpenInfo")
						{
							print("jjjj:" + i);
							print("hide btn--" + b.onClick.GetPersistentMethodName(i));
							b.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	//隐藏按钮
	void hidButton1()
	{

		// Uses the same scan as hidButton but targets Item_09 and Tab_06.
		Transform[] ts = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();

		foreach (Transform t in ts)
		{
			if (t.GetComponent<Button>())
			{
				print(t.name);
				Button b = t.GetComponent<Button>();
				if (b.onClick.GetPersistentEventCount() > 0)
				{
					for (int i = 0; i < b.onClick.GetPersistentEventCount(); i++)
					{
						if (t.name == "Item_09")
						{
							print("jjjj:" + i);
							print("hide btn--" + b.onClick.GetPersistentMethodName(i));
							b.gameObject.SetActive(false);
						}
						if (t.name == "Tab_06")
						{
							print("jjjj:" + i);
							print("hide btn--" + b.onClick.GetPersistentMethodName(i));
							b.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}
	public void OpenTab(int index)
	{
		// All other tabs are hidden before the chosen one is shown, so an object listed in two
		// tabs ends up active. An index outside the array hides every tab.
		for (int i = 0; i < tabGameObjects.Length; i++)
		{
			if (index != i)
			{
				GameObject[] list = tabGameObjects[i].list;
				foreach (GameObject go in list)
				{
					if (go != null)
					{
						go.SetActive(false);
					}
				}
			}
		}
		for (int i = 0; i < tabGameObjects.Length; i++)
		{
			if (index == i)
			{
				GameObject[] list = tabGameObjects[i].list;
				foreach (GameObject go in list)
				{
					if (go != null)
					{
						go.SetActive(true);
					}
				}
			}
		}

		print("---------OpenTab----------" + index);
		// The hide passes run after activation, so any targeted button switched on with the tab is
		// turned off again.
		hidButton();

		hidButton1();

		hidButton2();
	}

	public void BuyMedals(int value)
	{
		// The store request is made in Buy, which adds 18 to the item index for medals.
		Buy(value, BUY_TYPE.MEDALS);
	}

	public override void SetActive(bool value)
	{
		base.SetActive(value);
		hidButton();
		if (value && hint != null)
		{
			// The hint appears only on location 4 after a level that ended without a loss, while
			// the sunflower upgrade is still below 1.
			hint.SetActive(GameLogic.levelLocationNumber == 4 && Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 && GameLogic.isEnd && !GameLogic.isLose);
		}
		if (!value)
		{
			return;
		}
		// Opens the first tab with something affordable: plants (0), then powerups (1), otherwise
		// tab 2.
		if (Upgrade.GetShopEnabledPlantCount(Upgrade.GetCoins()) > 0)
		{
			OpenTab(0);
		}
		else if (Upgrade.GetShopEnabledSpecCount(Upgrade.GetCoins()) > 0)
		{
			OpenTab(1);
		}
		else
		{
			OpenTab(2);
		}
		if (value)
		{
			SetupSalesTabButton();
		}
	}

	private bool _BuyPlant(int value)
	{
		// Returns true once coins are spent and the upgrade is applied, or false with nothing
		// changed if coins fall short. For values 0–6 the price is read at level * 8 + entity, so
		// entity 3 at level 1 reads entry 11.
		if (value < 7)
		{
			int upgradeValue = Upgrade.GetValue(ShopPlantsTab.adapter[value]);
			int price = CONST.PRICE_PLANT[upgradeValue * 8 + (int)ShopPlantsTab.adapter[value]];
			if (Upgrade.SpendCoins(price))
			{
				upgradeValue++;
				Upgrade.SetValue(ShopPlantsTab.adapter[value], upgradeValue);
				shopPlantsTab.OnEnable();
				// Each plant has two description entries: a first upgrade uses value*2 and any
				// later one value*2+1, so value 2 reaching level 3 reads entry 5.
				int textIndex = value * 2 + Mathf.Min(Mathf.Max(upgradeValue - 1, 0), 1);
				// Each description must contain a newline-separated title and body, or descArr[1]
				// throws.
				string[] descArr = ShopDesc.list[textIndex].description[(int)Localization_APvDZ.language].Split('\n');
				successMenu.Show(descArr[0], descArr[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, value, delegate (bool result)
				{
					OpenTab(0);
				});
				GameLogic.AfterUpgrade();
				return true;
			}
		}
		else
		{
			// Values 7 and 8 read entries 7 and 15.
			int price = CONST.PRICE_PLANT[(value - 7) * 8 + 7];
			if (Upgrade.SpendCoins(price))
			{
				switch (value)
				{
					case 7:
						// Sets entities 0–6 to level 2 at once.
						for (int i = 0; i < 7; i++)
						{
							Upgrade.SetValue((UPGRADE_ENTITY)i, 2);
						}
						shopSalesTab.OnEnable();
						break;
					case 8:
						Upgrade.AddDamage();
						shopPlantsTab.OnEnable();
						break;
				}
				// Value 7 uses the UPGRADE_PLANT_LEVEL entry and value 8 the one after it.
				int textIndex = (int)SHOP_ITEM.UPGRADE_PLANT_LEVEL + value - 7;
				string[] descArr = ShopDesc.list[textIndex].description[(int)Localization_APvDZ.language].Split('\n');
				successMenu.Show(descArr[0], descArr[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, value, delegate (bool result)
				{
					OpenTab(value == 7 ? 5 : 0);
				});
				GameLogic.AfterUpgrade();
				return true;
			}
		}
		return false;
	}
	public void BuyPlant(int value)
	{
		// A failed attempt changes nothing, so the price passed on equals the one _BuyPlant just
		// failed to pay, and the pack offer can retry through _BuyPlant.
		if (!_BuyPlant(value))
		{
			if (value < 7)
			{
				BuyPlantOrPowerup(value, CONST.PRICE_PLANT[Upgrade.GetValue(ShopPlantsTab.adapter[value]) * 8 + (int)ShopPlantsTab.adapter[value]], 0, _BuyPlant);
			}
			else
			{
				BuyPlantOrPowerup(value, CONST.PRICE_PLANT[(value - 7) * 8 + 7], value == 7 ? 5 : 0, _BuyPlant);
			}
		}
	}

	private bool _BuyPowerup(int value)
	{
		// One purchase adds three powerup kinds, read from POWERUP_ADD_COUNT in rows of 7: value 2
		// adds entries 2, 9 and 16.
		int price = CONST.PRICE_SPEC[value];
		if (Upgrade.SpendCoins(price))
		{
			for (int i = 0; i < 3; i++)
			{
				Upgrade.AddSpec(i, CONST.POWERUP_ADD_COUNT[i * 7 + value]);
			}
			int textIndex = 14 + value;
			string[] descArr = ShopDesc.list[textIndex].description[(int)Localization_APvDZ.language].Split('\n');
			successMenu.Show(descArr[0], descArr[1], this, SuccessMenu.SUCCESS_TYPE.POWERUPS, value, delegate (bool result)
			{
				OpenTab(value == 6 ? 5 : 1);
			});
			return true;
		}
		return false;
	}

	public void BuyPowerup(int value)
	{
		if (!_BuyPowerup(value))
		{
			// Powerup 6 returns to tab 5 when the store purchase fails, and the others return to
			// tab 1.
			BuyPlantOrPowerup(value, CONST.PRICE_SPEC[value], value == 6 ? 5 : 1, _BuyPowerup);
		}
	}

	private void BuyPlantOrPowerup(int value, int price, int backTab, Func<int, bool> buyFunc)
	{
		// Offers the first of PRICE_COINS[0..4] that covers the shortfall. With price 500 and 320
		// coins, dif is 180, and the first pack of 180 or more is chosen. If none of the five
		// covers it, no dialog appears.
		int dif = price - Upgrade.GetCoins();
		for (int i = 0; i <= 4; i++)
		{
			if (dif <= CONST.PRICE_COINS[i])
			{
				string[] notEnoughArr = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');
				// NOT_ENOUGH_TEXT needs at least four newline-separated parts: the shortfall goes
				// after the first part and the pack size after the third.
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), notEnoughArr[0] + dif.ToString() + notEnoughArr[1] + "\n" + notEnoughArr[2] + CONST.PRICE_COINS[i].ToString() + notEnoughArr[3], false, true, true, this, delegate (bool ok)
				{
					if (!ok) return;
					waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
					// The pack index i doubles as the store item number.
					waitMenu.BuyItem((APvDZ_ITEM)i, delegate (bool success, int coinsIndex)
					{
						if (success)
						{
							// Credits the pack the store reports, then tries the purchase again.
							waitMenu.SetActive(false);
							Upgrade.AddCoins(CONST.PRICE_COINS[coinsIndex]);
							// The result is ignored, so if the credited coins still fall short,
							// nothing more is shown.
							buyFunc(value);
						}
						else
							waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate (bool result) { OpenTab(backTab); });
					});
				});
				break;
			}
		}
	}

	public void BuyCoins(int value)
	{
		PAI_ADV.NoCBOnResume = true;
		// The value is passed on as the store item index with no offset.
		Buy(value, BUY_TYPE.COINS);
	}

	public void BuyDoubleCoins()
	{
		Buy(0, BUY_TYPE.COINS_DOUBLE);
	}

	public void Restore()
	{
		Action<bool> action = delegate (bool success)
		{
			// Success sets doubleCoins and shows description entry 34. Either outcome returns to
			// tab 2.
			int successTextId = 34;
			SuccessMenu.SUCCESS_TYPE successType = SuccessMenu.SUCCESS_TYPE.COINS;
			if (success)
			{
				Upgrade.doubleCoins = true;
			}
			int backTab = 2;
			if (success)
			{
				string[] descArr = ShopDesc.list[successTextId].description[(int)Localization_APvDZ.language].Split('\n');
				successMenu.Show(descArr[0], descArr[1], this, successType, 5, delegate (bool result) { OpenTab(backTab); });
			}
			else
			{
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate (bool result) { OpenTab(backTab); });
			}
		};
		// The waiting dialog goes up before the request so it is visible while the restore runs.
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
		waitMenu.Restore(action);
	}

	public void buyresult(string objs)
	{
		// Expects at least three fields, type,success,value. For example, "0,True,2" credits
		// PRICE_COINS[2] coins and shows entry 23. bool.Parse ignores case, and malformed input
		// throws from indexing or parsing.
		string[] strs = objs.Split(',');
		print(objs);
		print(strs[0] + "," + strs[1] + "," + strs[2]);
		BUY_TYPE type = (BUY_TYPE)int.Parse(strs[0]);
		bool success = bool.Parse(strs[1]);
		int value = int.Parse(strs[2]);
		int successText = 0;
		SuccessMenu.SUCCESS_TYPE successType = SuccessMenu.SUCCESS_TYPE.UNKNOWN;
		int backTab = 0;
		switch (type)
		{
			case BUY_TYPE.COINS:
				successText = 21 + value;
				successType = SuccessMenu.SUCCESS_TYPE.COINS;
				int coinsCount = CONST.PRICE_COINS[value];
				if (success)
				{
					Upgrade.AddCoins(coinsCount);
				}
				backTab = 2;
				break;
			case BUY_TYPE.MEDALS:
				successText = 31 + value;
				successType = SuccessMenu.SUCCESS_TYPE.MEDALS;
				int medalsCount = CONST.MEDAL_PRICE[value];
				if (success)
				{
					Upgrade.AddMedals(medalsCount);
				}
				backTab = 3;
				break;
			case BUY_TYPE.COINS_DOUBLE:
				successText = 35;
				successType = SuccessMenu.SUCCESS_TYPE.COINS;
				if (success)
				{
					Upgrade.doubleCoins = true;
				}
				backTab = 2;
				// Forced to 5 so the success menu gets the same value as a restore.
				value = 5;
				break;
		}
		if (success)
		{
			string[] descArr = ShopDesc.list[successText].description[(int)Localization_APvDZ.language].Split('\n');
			successMenu.Show(descArr[0], descArr[1], this, successType, value, delegate (bool result) { OpenTab(backTab); });
		}
		else
		{
			// A failed double-coins purchase returns to tab 5 instead of tab 2.
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate (bool result) { OpenTab(type == BUY_TYPE.COINS_DOUBLE ? 5 : backTab); });
		}
	}

	public void BuyItem(APvDZ_ITEM item, int type)
	{
		// Only Android sends a request. It calls the static pay method with this object's name,
		// the BUY_TYPE number and the item number.
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");

			print("==this.transform.name=="+transform.name);
			jc.CallStatic("pay",transform.name, type, (int)item);
		}
	}

	private void Buy(int value, BUY_TYPE type)
	{
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
		
		switch (type)
		{
			case BUY_TYPE.COINS:
				BuyItem((APvDZ_ITEM)value, (int)type);
				break;
			case BUY_TYPE.MEDALS:
				// Medal item numbers start 18 past the given value, so medal 1 requests item 19.
				BuyItem((APvDZ_ITEM)(value + 18), (int)type);
				break;
			case BUY_TYPE.COINS_DOUBLE:
				BuyItem(APvDZ_ITEM.DOUBLE, (int)type);
				break;
		}
	}

	protected override void OnChangeCoins(int value)
	{
		base.OnChangeCoins(value);
		// Recounts the plant upgrades and powerups the new balance can buy, and shows each badge
		// only when its count is above zero.
		int powerupCountValue = Upgrade.GetShopEnabledSpecCount(value);
		powerupCount.transform.parent.gameObject.SetActive(powerupCountValue > 0);
		powerupCount.text = powerupCountValue.ToString();
		int upgradeCountValue = Upgrade.GetShopEnabledPlantCount(value);
		upgradeCount.transform.parent.gameObject.SetActive(upgradeCountValue > 0);
		upgradeCount.text = upgradeCountValue.ToString();
	}

	public void ResetProgress()
	{
		Upgrade.Reset();
		// This also erases the one-time reward keys, so those rewards can be claimed again. Each
		// tab is then redrawn by calling OnEnable directly.
		PlayerPrefs.DeleteAll();
		shopPlantsTab.OnEnable();
		shopPowerupsTab.OnEnable();
		shopCoinsTab.OnEnable();
		shopMedalsTab.OnEnable();
		shopSalesTab.OnEnable();
	}

	public void SetupSalesTabButton()
	{
		int saleCountValue = Upgrade.GetSaleCount();
		// With no sales, the badge is hidden and the tab button is disabled.
		if (saleCountValue > 0)
		{
			saleCount.transform.parent.gameObject.SetActive(true);
			saleCount.text = Upgrade.GetSaleCount().ToString();
			salesTabButton.interactable = true;
		}
		else
		{
			saleCount.transform.parent.gameObject.SetActive(false);
			salesTabButton.interactable = false;
		}
	}

	public void LikeFB()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, null, delegate (bool result) { });
		}
		else
		{
			// Grants 400 coins once, guarded by a PlayerPrefs key. The this != null check uses
			// Unity's overloaded equality, so a menu destroyed before the callback still credits
			// the coins but skips the tab refresh.
			RequestsServer.Instance.CheckLike(delegate (bool result)
			{
				if (result && !PlayerPrefs.HasKey("apvdz_fb_like"))
				{
					PlayerPrefs.SetInt("apvdz_fb_like", 1);
					Upgrade.AddCoins(400);
					if (this != null)
					{
						shopFreeCoinsTab.OnEnable();
					}
				}
			});
		}
	}

	public void FollowTW()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, null, delegate (bool result) { });
		}
		else
		{
			// Same once-only 400-coin reward as LikeFB, with its own key and the follow check.
			RequestsServer.Instance.CheckTwitterFollow(delegate (bool result)
			{
				if (result && !PlayerPrefs.HasKey("apvdz_tw_follow"))
				{
					PlayerPrefs.SetInt("apvdz_tw_follow", 1);
					Upgrade.AddCoins(400);
					if (this != null)
					{
						shopFreeCoinsTab.OnEnable();
					}
				}
			});
		}
	}

	public void GetFreeCoins()
	{
		// waitMenu is handed to PAI_ADV before the reachability check, so it is set even when
		// offline.
		PAI_ADV._waitmenu = waitMenu;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, null, delegate (bool result) { });
		}
		else
		{
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
			Debug.Log("Vungle play " + Vungle.isAdvertAvailable());
			// An ad is shown if either Vungle has one or Unity Ads is supported, initialized and
			// ready. The waiting dialog closes as soon as ShowAdv returns, and no coins are added
			// here.
			if (Vungle.isAdvertAvailable() || (Advertisement.isSupported && Advertisement.isInitialized && Advertisement.IsReady()))
			{
				PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.FreeCoins_shop);
				waitMenu.SetActive(false);
			}
			else
			{
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.ADS_NO_DATA), false, true, false, null, delegate (bool r){ waitMenu.SetActive(false); });
			}
		}
	}
}
