/*
 * Fills the plant shop's first nine slots from localized shop descriptions and upgrade state
 * whenever the tab is enabled, then stacks the visible slots as a collapsible list. The first
 * seven map through the adapter to upgrade entities and can be locked, upgradeable or sold out;
 * slots seven and eight follow their own rules. Each slot's fold-out callback goes to Foldout,
 * which keeps at most one slot expanded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopPlantsTab : MonoBehaviour
{
	/// <summary>
	/// Maps slot position to upgrade entity; SuccessMenu also indexes it, so its order must match
	/// the plant slots.
	/// </summary>
	public static UPGRADE_ENTITY[] adapter = new UPGRADE_ENTITY[] { UPGRADE_ENTITY.SUNFLOWER, UPGRADE_ENTITY.TOMATO, UPGRADE_ENTITY.PUMPKIN, UPGRADE_ENTITY.PEAS, UPGRADE_ENTITY.CUCUMBER, UPGRADE_ENTITY.CORN, UPGRADE_ENTITY.PEPPER };
	//									U_SUNFLOWER, U_TOMATO, U_PUMPKIN, U_PEA, U_CUCUMBER, U_CORN, U_PEPPER, 
	public ShopPlantsSlot[] slots;
	public Sprite[] backSprites;
	public Sprite[] backIconSprites;
	public Sprite[] frontIconSprites;

	public RectTransform content;
	public Sprite[] foldoutSprites;

	private int _selectedSlot = -1;

	public void Awake()
	{
		for(int i = 0; i < slots.Length; i++) { 
			slots[i].foldoutCallbak = Foldout;
		}
	}

	public void OnEnable()
	{
		for (int i = 0; i < 7; i++)
		{
			int val = Upgrade.GetValue(adapter[i]);
			// Two description entries per plant: the first while the level is 0 or below, the
			// second from level 1 up; e.g. plant 3 at level 2 gives 3*2+1 = 7.
			int index = 0 + i * 2 + Mathf.Min(Mathf.Max(val, 0), 1);
			ShopPlantsSlot slot = slots[i];
			// Each description must hold at least four newline-separated lines: caption, then
			// three description texts.
			string[] text = ShopDesc.list[index].description[(int)Localization_APvDZ.language].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			if (val < 0)
			{
				slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace("#", new string[] { "1", "3", "7", "32", "36", "39", "62" }[i]);
			}
			slot.description[1].text = text[2];
			slot.description[2].text = text[3];
			slot.price.text = ShopDesc.list[index].price;

			// A negative level uses sprite 0, so the icon arrays need one entry per level from 0
			// to the highest.
			slot.icons[0].sprite = backIconSprites[Mathf.Max(val, 0)];
			slot.icons[1].sprite = frontIconSprites[Mathf.Max(val, 0)];
			// Locked (negative) and fully upgraded (2 or more) plants share the second background
			// and lose button and fold-out; only fully upgraded ones show sold out.
			bool isNewItemInGroup = (val < 0) || val >= 2;
			slot.back.sprite = backSprites[isNewItemInGroup ? 1 : 0];

			foreach (var game_object in slot.toDisable)
			{
				game_object.SetActive(!isNewItemInGroup);
			}
			slot.soldOut.gameObject.SetActive(val >= 2);

			slot.GetComponent<ButtonOnlyLeft>().interactable = !isNewItemInGroup;
			slot.foldout.gameObject.SetActive(!isNewItemInGroup);
		}

		for (int i = 7; i < 9; i++)
		{
			int index = (int)SHOP_ITEM.UPGRADE_PLANT_LEVEL + i - 7;
			ShopPlantsSlot slot = slots[i];
			string[] text = ShopDesc.list[index].description[(int)Localization_APvDZ.language].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			slot.description[1].text = text[2];
			slot.description[2].text = text[3];
			slot.price.text = ShopDesc.list[index].price;

			if (i == 7)
			{
				if (APvDZ_Progress.GetLevelPoints(0, 2) <= 0)
				{
					slot.back.sprite = backSprites[1];

					foreach (var game_object in slot.toDisable)
					{
						game_object.SetActive(false);
					}
					slot.soldOut.gameObject.SetActive(false);

					slot.GetComponent<ButtonOnlyLeft>().interactable = false;
					slot.foldout.gameObject.SetActive(false);
				}
				else
				{
					bool condition = false;
					// Checks enum values 0 to 6 directly, not through the adapter; the slot stays
					// buyable while any is below 2.
					for (int check = 0; check < 7; check++)
					{
						if (Upgrade.GetValue((UPGRADE_ENTITY)check) < 2)
						{
							condition = true;
							break;
						}
					}

					slot.back.sprite = backSprites[condition ? 0 : 1];

					foreach (var game_object in slot.toDisable)
					{
						game_object.SetActive(condition);
					}
					slot.soldOut.gameObject.SetActive(!condition);

					slot.GetComponent<ButtonOnlyLeft>().interactable = condition;
					slot.foldout.gameObject.SetActive(condition);
				}
			}
			else if(i == 8) 
			{			
				bool condition = !Upgrade.IsAddDamage();

				slot.back.sprite = backSprites[condition ? 0 : 1];

				foreach (var game_object in slot.toDisable)
				{
					game_object.SetActive(condition);
				}
				slot.soldOut.gameObject.SetActive(!condition);

				slot.GetComponent<ButtonOnlyLeft>().interactable = condition;
				slot.foldout.gameObject.SetActive(condition);
			}
		}

		// Always collapses every slot: -1 either replaces a previous selection or matches -1 and
		// resets to -1.
		Foldout(-1);
	}

	/// <summary>
	/// Toggles: passing the expanded slot's index collapses it, any other index expands that slot
	/// instead.
	/// </summary>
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

		float y = 0.0f;
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPlantsSlot slot = slots[i];
			if (slot.gameObject.activeInHierarchy)
			{
				slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -y);

				float heightSlot = 0.0f;
				// Compared with each slot's own index field, not its array position.
				Vector2 vec = slot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _selectedSlot == slot.index ? 332 : 188);

				// Each visible slot takes 188 collapsed or 332 expanded, plus an 8 gap; nine
				// collapsed slots give y = 1764 and content height 1772.
				heightSlot += vec.y +  8;
				y += heightSlot;

				for (int j = 1; j < 3; j++)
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
