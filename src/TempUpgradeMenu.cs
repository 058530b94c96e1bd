/*
 * A WaitMenu variant that shows a plant sprite in three slots and passes price as the message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TempUpgradeMenu : WaitMenu {

	public Image[] plantIcon;
	public Sprite[] plantSprites;

	public void Show(int index, int value, string price, BaseMenu backMenu, Action<bool> callback = null)
	{
		for (int i = 0; i < 3; i++) {
			plantIcon[i].sprite = plantSprites[index];
			// Equality binds tighter than ^, so value 0 shows slots 1 and 2 while any other value
			// shows only slot 0.
			plantIcon[i].transform.parent.gameObject.SetActive(i == 0^ value == 0);
		}
		Show(string.Empty, price, !string.IsNullOrEmpty(price), string.IsNullOrEmpty(price), !string.IsNullOrEmpty(price), backMenu, callback);
	}
}
