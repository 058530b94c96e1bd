/*
 * On enable, fills slot i from ShopDesc row COINS_10 + i (21, 22, and so on), splitting the
 * description into caption and text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopFreeCoinsTab : MonoBehaviour {
	public ShopCoinsSlot[] slots;

	public void OnEnable() {
		for( int i = 0; i < slots.Length; i++ ) {
			var slot = slots[i];
			// Each description needs at least two lines; otherwise description[1] is out of range.
			var description = ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].description[(int) Localization_APvDZ.language].Split(new[] { '\n' });
			slot.caption.text = description[0];
			slot.description[0].text = description[1];
			slot.price.text = ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].price;
		}
	}
}
