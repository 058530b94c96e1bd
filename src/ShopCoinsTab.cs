/*
 * Fills a column of coin-shop slots from ShopDesc.list, starting at startIndex, each time the tab
 * is enabled. It decides for each slot whether it is visible, then stacks the visible slots top to
 * bottom and sizes the scroll content to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCoinsTab : MonoBehaviour
{
    //assign in inspector
	public ShopCoinsSlot[] slots;
    public RectTransform content;
    public SHOP_ITEM startIndex = SHOP_ITEM.COINS_FREE;

    public void OnEnable()
	{
        for (int i = 0; i < slots.Length; i++)
        {
            ShopCoinsSlot slot = slots[i];
            string[] description = ShopDesc.list[((int)startIndex) + i].description[(int)Localization_APvDZ.language].Split('\n');
            slot.caption.text = description[0];
            slot.description[0].text = description[1];

            // Only the tab starting at COINS_10 sets prices. It shows slots 0 to 4 and hides every
            // slot from 5 on, including slot 5, which gets the COINS_NO_ADS text.
            if (startIndex == SHOP_ITEM.COINS_10)
            {
                if (i != 5)
                {
                    slot.price.text = ShopDesc.list[((int)startIndex) + i].price;
                }
                else
                {
                    description = ShopDesc.list[(int)SHOP_ITEM.COINS_NO_ADS].description[(int)Localization_APvDZ.language].Split('\n');
                    slot.caption.text = description[0];
                    slot.description[0].text = description[1];
                    slot.price.text = "OK";
                }
                slot.gameObject.SetActive(i < 5);
            }
            else
            {
                // Other tabs only hide slots here: slot 0 on VK, and slots 1 and 2 once their
                // PlayerPrefs key exists. This method never re-activates them.
                if (i == 0)
                {
                    if(APvDZ_Platform.current == PLATFORM.VK)
                    {
                        slot.gameObject.SetActive(false);
                    }
                }
                else if(i == 1)
                {
                    slot.gameObject.SetActive(!PlayerPrefs.HasKey("apvdz_fb_like"));
                }
                else if (i == 2)
                {
                    slot.gameObject.SetActive(!PlayerPrefs.HasKey("apvdz_tw_follow"));
                }
            }
        }

        float pos = 0;

        for (int i = 0; i < slots.Length; i++)
        {
            ShopCoinsSlot slot = slots[i];
            if (slot.gameObject.activeInHierarchy)
            {
                // Example: three active slots of height 150 land at y 0, -158 and -316, which
                // leaves pos at 474 and the content height at 482.
                slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -pos);
                pos += slot.GetComponent<RectTransform>().sizeDelta.y + 8f;
            }
        }

        content.sizeDelta = new Vector2(0f, pos + 8f);
	}
}
