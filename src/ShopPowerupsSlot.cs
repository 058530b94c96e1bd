using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// A shop row that folds out; its fold button hands the slot index to the tab.
/// </summary>
public class ShopPowerupsSlot : ShopCoinsSlot {
	public Image back;
	public GameObject[] toDisable;
	public Image foldout;
	public int index;
	public Action<int> foldoutCallbak;

	public void ClickFoldout() {
		// ShopSalesTab sets no callback.
		if (foldoutCallbak != null) {
			foldoutCallbak(index);
		}
	}
}
