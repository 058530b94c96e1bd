/*
 * Presents one discount offer. Show fills the banner, percentage, caption, price and item slots
 * for the offer's type, Update counts down to expiry, and Buy runs the store purchase for that
 * type behind the wait dialog. On success the discount is used and the success menu opens; on
 * failure a message appears and the menu goes back to its back menu or closes. The optional
 * callback given to Show fires when the back button closes this menu, and each analytics event is
 * sent only when a key is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HotDealMenu : BaseMenu {
	private Discount _discount;
	/// <summary>
	/// Set to true in Show and passed with every analytics event for this offer.
	/// </summary>
	private bool _fromClick;

	public Slot[] slots;
	public RectTransform window;
	public Text price;
	public Text timer;
	public Image banner;
	public Text caption;
	public Text discountValue;

	public Sprite[] powerupsSprites;
	public Sprite[] coinsSprites;
	public Sprite[] backPlantIconSprites;
	public Sprite[] frontPlantIconSprites;
	public Sprite[] plantIconSprites;
	public Sprite[] bannerSprites;

	private Action _callback;

	public WaitMenu waitMenu;
	public BaseMenu successMenu;

	public void Show(int index) {
		Show(index, null, null);
	}

	/// <summary>
	/// Slots 0 and 1 form the large preview and slots 2 to 4 the compact list. Single-item offers
	/// (PARTIAL, COINS) hide slot 1 and use the 908-high window, and two-item offers show slots 3
	/// and 4 at height 1120.
	/// </summary>
	public void Show(int index, BaseMenu backMenu, Action callback) {
		_callback = callback;

		// index must be a valid position in Discount.list; the banner sprite is picked by the
		// numeric value of the discount type.
		_discount = Discount.list[index];
		banner.sprite = bannerSprites[(int)_discount.type];
		discountValue.text = "-" + _discount.value + "%";

		switch (_discount.type) {
			case Discount.TYPE.PARTIAL: {
					slots[1].gameObject.SetActive(false);
					window.sizeDelta = new Vector2(1300, 908);
					// Plant slots pass the slot description as plantIndex and a PLANTS value as
					// plantValue, which selects the back and front icon layers; -1 turns off the
					// coin and powerup parts.
					slots[0].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
					caption.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_PARTIAL);
					price.text = Discount.prices[0];
					slots[2].gameObject.SetActive(true);
					slots[3].gameObject.SetActive(false);
					slots[4].gameObject.SetActive(false);
					slots[2].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, "x1");
					break;
				}


			case Discount.TYPE.COMPLETE: {
					slots[1].gameObject.SetActive(true);
					window.sizeDelta = new Vector2(1300, 1120);
					slots[0].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_2, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_2));
					slots[1].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
					caption.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_COMPLETE);
					price.text = Discount.prices[1];
					slots[2].gameObject.SetActive(false);
					slots[3].gameObject.SetActive(true);
					slots[4].gameObject.SetActive(true);
					slots[3].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_2, this, "x1");
					slots[4].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, "x1");
					break;
				}

			case Discount.TYPE.GROUP: {
					slots[1].gameObject.SetActive(true);
					window.sizeDelta = new Vector2(1300, 1120);
					slots[0].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
					slots[1].Setup(-1, -1, _discount.slots[1].description, (int)PLANTS.GREEN_1, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
					caption.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_GROUP);
					price.text = Discount.prices[2];
					slots[2].gameObject.SetActive(false);
					slots[3].gameObject.SetActive(true);
					slots[4].gameObject.SetActive(true);
					slots[3].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, "x1");
					slots[4].Setup(-1, -1, _discount.slots[1].description, (int)PLANTS.GREEN_1, this, "x1");
					break;
				}

			case Discount.TYPE.PACK: {
					slots[1].gameObject.SetActive(true);
					window.sizeDelta = new Vector2(1300, 1120);
					slots[0].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
					// A powerup slot passes its description as powerupIndex and -1 for the plant.
					// Its label ID counts down from DISCOUNT_POWERUP_I by that same index.
					slots[1].Setup(-1, _discount.slots[1].description, -1, -1, this, LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_POWERUP_I - _discount.slots[1].description));
					caption.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_PACK);
					price.text = Discount.prices[3];
					slots[2].gameObject.SetActive(false);
					slots[3].gameObject.SetActive(true);
					slots[4].gameObject.SetActive(true);
					slots[3].Setup(-1, -1, _discount.slots[0].description, (int)PLANTS.GREEN_1, this, "x1");
					slots[4].Setup(-1, _discount.slots[1].description, -1, -1, this, "x" + CONST.DISCOUNT_PACK_POWERUP_COUNT[_discount.slots[1].description]);
					break;
				}

			case Discount.TYPE.COINS: {
					slots[1].gameObject.SetActive(false);
					window.sizeDelta = new Vector2(1300, 908);
					// Coin offers use description+1 as the coin sprite index,
					// COIN_1000+description as the label and 4+description as the price entry. For
					// example, description 0 shows coinsSprites[1] with Discount.prices[4].
					slots[0].Setup(_discount.slots[0].description + 1, -1, -1, -1, this, LocalizedTexts.GetValue(TEXT_ID.COIN_1000 + _discount.slots[0].description));
					caption.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_COINS);
					price.text = Discount.prices[4 + _discount.slots[0].description];
					slots[2].gameObject.SetActive(true);
					slots[3].gameObject.SetActive(false);
					slots[4].gameObject.SetActive(false);
					slots[2].Setup(_discount.slots[0].description + 1, -1, -1, -1, this, "x" + CONST.PRICE_COINS[_discount.slots[0].description + 1]);
					break;
				}
		}

		caption.text = LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_CAPTION);

		if (!string.IsNullOrEmpty(APvDZ.APvDZ_Platform.flurry_key)) {
			FlurryBinding.LogEvent("HotDeals_Create", _discount.GetParameters(_fromClick = true));
		}

		// The one-argument overload passes no back menu, so it only fills the content and leaves
		// opening to the caller.
		if(backMenu != null)
			OpenWithBack(backMenu);
	}

	public override void Update() {
		base.Update();

		if (_discount != null) {
			// Minutes left; below 60 the value is turned into seconds, so the text reads
			// hours:minutes above an hour and minutes:seconds below it. For example, 90 minutes
			// shows 01:30, 2.5 minutes becomes 150 and shows 02:30, and a past expiry clamps to
			// 00:00.
			float secondTimer = (float)(_discount.expired - DateTime.UtcNow).TotalMinutes;
			if (secondTimer < 60) secondTimer *= 60;
			if (secondTimer < 0) secondTimer = 0;
			timer.text = ((int)secondTimer / 60).ToString("00") + ":" + ((int)secondTimer % 60).ToString("00");
		}
	}

	public void Buy() {
		// The purchase flow calls this with the result; the click event is logged for any result,
		// then the bought event on success.
		Action<bool, int> callback = (bool success, int value) => {
			if (_discount != null && !string.IsNullOrEmpty(APvDZ.APvDZ_Platform.flurry_key)) {
				FlurryBinding.LogEvent("HotDeals_ClickToBuy", _discount.GetParameters(_fromClick));
			}

			if (success) {
				if (!string.IsNullOrEmpty(APvDZ.APvDZ_Platform.flurry_key)) {
					FlurryBinding.LogEvent("HotDeals_Bought", _discount.GetParameters(_fromClick));
				}

				if (_discount != null) {
					// Opens the success screen over the same back menu and consumes the discount;
					// with no back menu, the shop's sales tab and its button are refreshed as
					// well.
					successMenu.OpenWithBack(_backMenu);
					_discount.Use();

					if (_backMenu == null) {
						MenuController.GetMenu<ShopMenu>().shopSalesTab.OnEnable();
						MenuController.GetMenu<ShopMenu>().SetupSalesTabButton();
					}

					GameLogic.AfterUpgrade();
				}

			} else {
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, (bool result) => {
					if (_backMenu != null)
						OpenWithBack(_backMenu);
					else
						SetActive(false);
				});
			}
		};

		// The wait dialog is shown before the store request, so it stays up until the callback
		// replaces it.
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this);

		switch (_discount.type) {
			case Discount.TYPE.PARTIAL:
				waitMenu.BuyItem(APvDZ_ITEM.DISCOUNT_PARTIAL, callback);
				break;
			case Discount.TYPE.COMPLETE:
				waitMenu.BuyItem(APvDZ_ITEM.DISCOUNT_COMPLETE, callback);
				break;
			case Discount.TYPE.GROUP:
				waitMenu.BuyItem(APvDZ_ITEM.DISCOUNT_GROUP, callback);
				break;
			case Discount.TYPE.PACK:
				waitMenu.BuyItem(APvDZ_ITEM.DISCOUNT_PACK, callback);
				break;
			case Discount.TYPE.COINS:
				// Coin offers map to consecutive store items starting at DISCOUNT_COINS_1000,
				// offset by the slot description.
				waitMenu.BuyItem(APvDZ_ITEM.DISCOUNT_COINS_1000 + (int)_discount.slots[0].description, callback);
				break;
		}
	}

	public override void ClickBackButton() {
		// The callback runs only when this menu is the one the back button closes: the active
		// popup if this is a popup, otherwise the active menu while no popup is open.
		if (popup && _activePopupMenu == this || (_activePopupMenu == null && !popup && _activeMenu == this)) {
			if (_callback != null)
				_callback();
		}

		base.ClickBackButton();
	}

	[Serializable]
	public class Slot {
		public GameObject gameObject;
		public Image[] plantIcons;
		public Image coinOrPowerupIcon;
		public Text description;

		/// <summary>
		/// An index below zero skips that part. A non-negative plantIndex shows the plant stack,
		/// with the back and front layers from plantValue and the middle from plantIndex, and hides
		/// the coin or powerup icon. Otherwise that icon is shown and set from coinIndex or
		/// powerupIndex, and powerupIndex wins if both are given. A null or empty description keeps
		/// the current text.
		/// </summary>
		public void Setup(int coinIndex, int powerupIndex, int plantIndex, int plantValue, HotDealMenu hotDealMenu, string description = null) {
			if (plantIndex >= 0) {
				plantIcons[0].sprite = hotDealMenu.backPlantIconSprites[plantValue];
				plantIcons[1].sprite = hotDealMenu.plantIconSprites[plantIndex];
				plantIcons[2].sprite = hotDealMenu.frontPlantIconSprites[plantValue];
				plantIcons[0].gameObject.SetActive(true);
				coinOrPowerupIcon.gameObject.SetActive(false);

			} else {
				plantIcons[0].gameObject.SetActive(false);
				coinOrPowerupIcon.gameObject.SetActive(true);
			}

			if (coinIndex >= 0)
				coinOrPowerupIcon.sprite = hotDealMenu.coinsSprites[coinIndex];

			if (powerupIndex >= 0)
				coinOrPowerupIcon.sprite = hotDealMenu.powerupsSprites[powerupIndex];

			if (!string.IsNullOrEmpty(description))
				this.description.text = description;
		}
	}
}
