/*
 * Fills the powerup slots from shop descriptions starting at entry 14, locks each pair of slots
 * until a given level has points or is the current location, then lays them out as a collapsible
 * list. Unlike the plant tab there is no sold-out state, each slot has two description lines, and
 * list order comes from a table in Foldout, not array order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopPowerupsTab : MonoBehaviour
{
	//									PT_THUNDERSTORM, PT_SHARM, PT_HOUSE, PT_ICE, PT_FRIENDS, PT_ROCKALNCHIK, PT_SPRINGS, 
	//									14,				 15,		16,	 	17,		18,			19,			  20
	public ShopPowerupsSlot[] slots;
	public Sprite[] backSprites;

	public RectTransform content;
	public Sprite[] foldoutSprites;

	private int _selectedSlot = -1;

	public void OnEnable()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPowerupsSlot slot = slots[i];
			// Each description needs at least three lines: caption and two description texts.
			string[] text = ShopDesc.list[14 + i].description[(int)Localization_APvDZ.language].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			slot.description[1].text = text[2];
			slot.price.text = ShopDesc.list[14 + i].price;

			bool isNewItemInGroup = false;
			switch (i)
			{
				case 0:
				case 1:
					// The displayed level is one above the checked index, e.g. index 16 shows as
					// 17.
					if (APvDZ_Progress.GetLevelPoints(0, 16) <= 0 && GameLogic.levelLocationNumber != 16)
					{
						isNewItemInGroup = true;
						slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace("#", "17");
					}
					break;
				case 2:
				case 3:
					if (APvDZ_Progress.GetLevelPoints(0, 12) <= 0 && GameLogic.levelLocationNumber != 12)
					{
						isNewItemInGroup = true;
						slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace("#", "13");
					}
					break;
				case 4:
				case 5:
					if (APvDZ_Progress.GetLevelPoints(0, 23) <= 0 && GameLogic.levelLocationNumber != 23)
					{
						isNewItemInGroup = true;
						slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace("#", "24");
					}
					break;
				// The last slot stays locked until all three groups above are open, and keeps its
				// normal description text.
				case 6:
					if (((APvDZ_Progress.GetLevelPoints(0, 16) <= 0 && GameLogic.levelLocationNumber != 16)
						|| (APvDZ_Progress.GetLevelPoints(0, 12) <= 0 && GameLogic.levelLocationNumber != 12)
						|| (APvDZ_Progress.GetLevelPoints(0, 23) <= 0 && GameLogic.levelLocationNumber != 23)))
					{
						isNewItemInGroup = true;
					}
					break;
			}

			foreach (var game_object in slot.toDisable)
			{
				game_object.SetActive(!isNewItemInGroup);
			}

			slot.back.sprite = backSprites[isNewItemInGroup ? 1 : 0];

			slot.GetComponent<ButtonOnlyLeft>().interactable = !isNewItemInGroup;
			slot.foldout.gameObject.SetActive(!isNewItemInGroup);

		}
		Foldout(-1);
	}

	public void Awake()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].foldoutCallbak = Foldout;
		}
	}

	public void Foldout(int index)
	{
		if (_selectedSlot == index)
		{
			_selectedSlot = -1;
		}
		else
		{
			_selectedSlot = index;
		}

		// Draws slots 2 and 3 above 0 and 1; the table has seven entries, so slots must hold no
		// more than seven.
		int[] indexes = { 2, 3, 0, 1, 4, 5, 6};

		float y = 0.0f;
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPowerupsSlot slot = slots[indexes[i]];
			if (slot.gameObject.activeInHierarchy)
			{
				slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -y);

				float heightSlot = 0.0f;
				Vector2 vec = slot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _selectedSlot == slot.index ? 332 : 188);

				heightSlot += vec.y + 8;
				y += heightSlot;

				// Only one extra description line toggles here, against two in the plant tab.
				for (int j = 1; j < 2; j++)
				{
					slot.description[j].gameObject.SetActive(_selectedSlot == slot.index);
				}

				slot.toDisable[0].SetActive(_selectedSlot == slot.index);
				slot.foldout.sprite = foldoutSprites[(_selectedSlot != slot.index ? 0 : 1)];
			}
		}

		content.sizeDelta = new Vector2(0, y + 8);
	}
}
