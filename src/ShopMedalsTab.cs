/*
 * Each time the tab is enabled, fills slot i with caption, description and price from
 * ShopDesc.list entry 31 + i; each entry's localized text needs at least two lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMedalsTab : MonoBehaviour
{
    //assign in inspector
    public ShopCoinsSlot[] slots;

    public void OnEnable()
	{
        for (int i = 0; i < slots.Length; i++)
        {
            ShopCoinsSlot slot = slots[i];
            string[] description = ShopDesc.list[31 + i].description[(int)Localization_APvDZ.language].Split('\n');
            slot.caption.text = description[0];
            slot.description[0].text = description[1];
            slot.price.text = ShopDesc.list[31 + i].price;
        }
	}
}
