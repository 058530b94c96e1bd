/*
 * Sells powerups for coins in a two-slot window and, when the player is short of coins, offers a
 * coin pack through the store and then retries. _callback receives true after a completed purchase
 * and false on back, refusal or store failure.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BuyPowerupMenu : BaseMenu {
	[Serializable]
	public class Slot
	{
		public Image icon;
		public Text caption;
		public Text description;
		public Text price;
	}

	public Slot[] slots;
	public Text coinsCount;

	public Sprite[] powerupSprites;

	private Action<bool> _callback;
	private int _startIndex;

	public WaitMenu waitMenu;
	public SuccessMenu successMenu;

	public void Show(int powerup, BaseMenu backMenu, Action<bool> callback = null)
	{
		OpenWithBack(backMenu);

		_callback = callback;
		// _startIndex picks the pair of entries: powerup 1 gives _startIndex 1, so ShopDesc
		// entries 16 and 17 and sprites 2 and 3.
		_startIndex = 2 - powerup;
		for (int i = 0; i < 2; i++) {
			var texts = ShopDesc.list[14 + i + _startIndex * 2].description[(int)Localization_APvDZ.language].Split('\n');
			slots[i].caption.text = texts[0];
			slots[i].description.text = texts[1];
			slots[i].price.text = ShopDesc.list[14 + i + _startIndex * 2].price;
			slots[i].icon.sprite = powerupSprites[i + _startIndex * 2];
		}

		coinsCount.text = Upgrade.GetCoins().ToString();
	}

	public override void ClickBackButton()
	{
		base.ClickBackButton();
		if (_callback != null) {
			_callback(false);
		}
	}

	public void Buy(int value)
	{
		BuyPowerup(value + _startIndex * 2);
	}

	private bool _BuyPowerup(int value) 
	{
		int price = CONST.PRICE_SPEC[value];
		if (Upgrade.SpendCoins(price)) {
			for(int j = 0; j < 3; j++)
			{
				// Each of the three spec counters j receives POWERUP_ADD_COUNT[7 * j + value]; for
				// value 3 those are entries 3, 10 and 17.
				Upgrade.AddSpec(j, CONST.POWERUP_ADD_COUNT[7 * j + value]);
			}
			if (_callback != null) {
				base.ClickBackButton();
				_callback(true);
			}
			return true;
		}
		return false;
	}

	private void BuyPowerup(int value) 
	{
		if(!_BuyPowerup(value))
		{
			BuyPlantOrPowerup(value, CONST.PRICE_SPEC[value], _BuyPowerup);
		}
	}

	private void BuyPlantOrPowerup(int value, int price, Func<int, bool> buyFunc) 
	{
		int need_coins = price - Upgrade.GetCoins();
		// Offers the first of the five coin packs whose amount covers the shortfall; if none
		// covers it, nothing is shown.
		for (int i = 0; i <= 4; i++) {
			if (need_coins <= CONST.PRICE_COINS[i]) {
				var texts = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), texts[0]+need_coins.ToString()+texts[1]+"\n"+texts[2]+CONST.PRICE_COINS[i].ToString()+texts[3], false, true, true, this, ok => {
					if (ok) {
						waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
						waitMenu.BuyItem ((APvDZ_ITEM)i, (success, value1) => {
							if (success) {
								waitMenu.SetActive(false);
								// value1 is the bought item's index and selects its coin amount;
								// buyFunc then retries the purchase with the new balance.
								int coins = CONST.PRICE_COINS[value1];
								Upgrade.AddCoins(coins);
								buyFunc(value);
							} else {
								waitMenu.Show (LocalizedTexts.GetValue (TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue (TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, result => {
									if (_callback != null) {
										base.ClickBackButton();
										_callback(false);
									}
								});
							}
						});
					} else {
						if (_callback != null) {
							base.ClickBackButton();
							_callback(false);
						}
					}
				});
				break;
			}
		}
	}
}
