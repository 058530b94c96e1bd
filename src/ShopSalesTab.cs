/*
 * Builds the hot-deals tab each time it is enabled. The first three slots are fixed offers for
 * double coins, a plant-level upgrade and a watering can, and every later slot shows one entry of
 * Discount.list. OnEnable decides each slot's text, icons, height and visibility, and Setup fills
 * one sub-entry of a discount slot. Foldout then stacks the visible slots and sizes the scroll
 * content. _selectedSlot is the only state kept between calls: Foldout toggles it and OnEnable
 * resets it through Foldout(-1).
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSalesTab : MonoBehaviour
{
    public ShopPowerupsSlot[] slots;

    public Sprite[] backSprites;
    public Sprite[] backIconSprites;
    public Sprite[] frontIconSprites;
    public Sprite[] powerupsSprites;
    public Sprite[] coinsSprites;
    public Sprite[] backPlantIconSprites;
    public Sprite[] frontPlantIconSprites;
    public Sprite[] plantIconSprites;
    public RectTransform content;
    public Sprite[] foldoutSprites;

    public static UPGRADE_ENTITY[] adapter = new UPGRADE_ENTITY[]
    { UPGRADE_ENTITY.SUNFLOWER, UPGRADE_ENTITY.TOMATO, UPGRADE_ENTITY.PUMPKIN,
        UPGRADE_ENTITY.PEAS, UPGRADE_ENTITY.CUCUMBER, UPGRADE_ENTITY.CORN,
        UPGRADE_ENTITY.PEPPER
    };

    /// <summary>
    /// Index of the unfolded slot, or -1 when none is; a second Foldout call with the same index
    /// clears it.
    /// </summary>
    private int _selectedSlot = -1;

    /// <summary>
    /// Fills sub-entry index of a discount slot, which owns icons index*4 to index*4+3. Icon 0 is
    /// the single coin or powerup picture, and icons 1 to 3 are the back frame, the plant and the
    /// front frame. A non-negative plantIndex shows the plant layers and hides icon 0, otherwise
    /// the reverse, and plantValue picks the frame sprites. When both coinIndex and powerupIndex
    /// are set, the powerup sprite wins because it is assigned last. Example: index 1 uses icons 4
    /// to 7.
    /// </summary>
    private void Setup(ShopPlantsSlot plantsSlot, int index, int coinIndex, int powerupIndex, int plantIndex, int plantValue, string description = null)
    {
        if(plantIndex >= 0)
        {
            plantsSlot.icons[1 + index * 4].sprite = backPlantIconSprites[plantValue];
            plantsSlot.icons[2 + index * 4].sprite = plantIconSprites[plantIndex];
            plantsSlot.icons[3 + index * 4].sprite = frontPlantIconSprites[plantValue];
            plantsSlot.icons[1 + index * 4].gameObject.SetActive(true);
            plantsSlot.icons[0 + index * 4].gameObject.SetActive(false);
        }
        else
        {
            plantsSlot.icons[1 + index * 4].gameObject.SetActive(false);
            plantsSlot.icons[0 + index * 4].gameObject.SetActive(true);
        }

        if(coinIndex >= 0)
        {
            plantsSlot.icons[0 + index * 4].sprite = coinsSprites[coinIndex];
        }

        if(powerupIndex >= 0)
        {
            plantsSlot.icons[0 + index * 4].sprite = powerupsSprites[powerupIndex];
        }

        // A null or empty description leaves the previous text in place; otherwise its newlines
        // are replaced by spaces so it becomes one line.
        if (!string.IsNullOrEmpty(description))
        {
            plantsSlot.description[index].text = description.Replace("\n", " ");
        }
    }

    public void OnEnable()
	{
        for (int i = 0; i < slots.Length; i++)
        {
            ShopPowerupsSlot slot = slots[i];
            string[] description = null;
            bool setActive = false;

            switch(i)
            {
                case 0:
                    description = ShopDesc.list[(int)SHOP_ITEM.DOUBLE].description[(int)Localization_APvDZ.language].Split('\n');
                    slot.price.text = ShopDesc.list[(int)SHOP_ITEM.DOUBLE].price;
                    // Shown only until the double-coins upgrade is owned.
                    setActive = !Upgrade.doubleCoins;
                    break;
                case 1:
                    description = ShopDesc.list[(int)SHOP_ITEM.UPGRADE_PLANT_LEVEL].description[(int)Localization_APvDZ.language].Split('\n');
                    slot.price.text = ShopDesc.list[(int)SHOP_ITEM.UPGRADE_PLANT_LEVEL].price;

                    // With no points on level 0 of GAS_STATION, the slot gets the locked look and
                    // an inert button, and setActive stays false, so the slot is also hidden.
                    if (APvDZ_Progress.GetLevelPoints(0, (int)LOCATIONS.GAS_STATION) <= 0)
                    {
                        slot.back.sprite = backSprites[1];

                        foreach (GameObject go in slot.toDisable)
                        {
                            go.SetActive(false);
                        }
                        slot.GetComponent<ButtonOnlyLeft>().interactable = false;
                        slot.foldout.gameObject.SetActive(false);
                    }
                    else
                    {
                        slot.back.sprite = backSprites[0];

                        foreach (GameObject go in slot.toDisable)
                        {
                            go.SetActive(true);
                        }
                        slot.GetComponent<ButtonOnlyLeft>().interactable = true;
                        slot.foldout.gameObject.SetActive(true);

                        // Once unlocked, the offer is shown only while at least one of the first
                        // seven UPGRADE_ENTITY values is below 2; once all reach 2 the slot hides.
                        for (int j = 0; j < 7; j++)
                        {
                            if (Upgrade.GetValue((UPGRADE_ENTITY)j) < 2)
                            {
                                setActive = true;
                                break;
                            }
                        }
                    }
                    break;
                case 2:
                    description = ShopDesc.list[(int)SHOP_ITEM.WATERING_CAN].description[(int)Localization_APvDZ.language].Split('\n');
                    slot.price.text = ShopDesc.list[(int)SHOP_ITEM.WATERING_CAN].price;
                    setActive = true;

                    // Starts visible, then hides when any of TAIGA, NEW_YORK or DEMOHOUSE has no
                    // level-0 points and is not the location currently loaded in GameLogic.
                    if( (APvDZ_Progress.GetLevelPoints(0, (int)LOCATIONS.TAIGA) <= 0 && 
                         GameLogic.levelLocationNumber != (int)LOCATIONS.TAIGA) ||
                        (APvDZ_Progress.GetLevelPoints(0, (int)LOCATIONS.NEW_YORK) <= 0 &&
                         GameLogic.levelLocationNumber != (int)LOCATIONS.NEW_YORK)  ||
                        (APvDZ_Progress.GetLevelPoints(0, (int)LOCATIONS.DEMOHOUSE) <= 0 &&
                         GameLogic.levelLocationNumber != (int)LOCATIONS.DEMOHOUSE))
                    {
                        setActive = false;
                    }
                    break;
                default:

                    // Slots from index 3 on must be ShopPlantsSlot components, since slotPlants is
                    // used below without a null check.
                    ShopPlantsSlot slotPlants = slot as ShopPlantsSlot;

                    // Slot i shows Discount.list[i - 3]. Example: slot 4 needs at least two
                    // discounts, otherwise it is hidden. A null list hides every discount slot.
                    if (Discount.list != null && Discount.list.Length > i - 3)
                    {
                        Discount discount = Discount.list[i - 3];
                        slot.description[2].text = "-" + discount.value + "%";

                        switch(discount.type)
                        {
                            case Discount.TYPE.PARTIAL:
                                // Single-item deals use the short 188 height and hide the second
                                // sub-entry (icons 4 and 5, description 1); the two-item deals
                                // below use 344 and show it.
                                slotPlants.GetComponent<RectTransform>().sizeDelta = new Vector2(slotPlants.GetComponent<RectTransform>().sizeDelta.x, 188);
                                slotPlants.icons[4].gameObject.SetActive(false);
                                slotPlants.icons[5].gameObject.SetActive(false);
                                slotPlants.description[1].gameObject.SetActive(false);

                                // The discount slot's description number is used as the plant
                                // sprite index, with 2 as the frame sprite index.
                                Setup(slotPlants, 0, -1, -1, discount.slots[0].description, 2, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
                                slotPlants.price.text = Discount.prices[0];
                                break;
                            case Discount.TYPE.COMPLETE:
                                slotPlants.GetComponent<RectTransform>().sizeDelta = new Vector2(slotPlants.GetComponent<RectTransform>().sizeDelta.x, 344);
                                slotPlants.icons[4].gameObject.SetActive(true);
                                slotPlants.icons[5].gameObject.SetActive(true);
                                slotPlants.description[1].gameObject.SetActive(true);

                                Setup(slotPlants, 0, -1, -1, discount.slots[0].description, 1, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_2));
                                Setup(slotPlants, 1, -1, -1, discount.slots[0].description, 2, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
                                slotPlants.price.text = Discount.prices[1];
                                break;
                            case Discount.TYPE.GROUP:
                                slotPlants.GetComponent<RectTransform>().sizeDelta = new Vector2(slotPlants.GetComponent<RectTransform>().sizeDelta.x, 344);
                                slotPlants.icons[4].gameObject.SetActive(true);
                                slotPlants.icons[5].gameObject.SetActive(true);
                                slotPlants.description[1].gameObject.SetActive(true);

                                Setup(slotPlants, 0, -1, -1, discount.slots[0].description, 2, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
                                Setup(slotPlants, 1, -1, -1, discount.slots[1].description, 2, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
                                slotPlants.price.text = Discount.prices[2];
                                break;
                            case Discount.TYPE.PACK:
                                slotPlants.GetComponent<RectTransform>().sizeDelta = new Vector2(slotPlants.GetComponent<RectTransform>().sizeDelta.x, 344);
                                slotPlants.icons[4].gameObject.SetActive(true);
                                slotPlants.icons[5].gameObject.SetActive(true);
                                slotPlants.description[1].gameObject.SetActive(true);

                                Setup(slotPlants, 0, -1, -1, discount.slots[0].description, 2, LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3));
                                // The second sub-entry shows a powerup: its number picks the
                                // powerup sprite and is subtracted from DISCOUNT_POWERUP_I to get
                                // the text ID.
                                Setup(slotPlants, 1, -1, discount.slots[1].description, -1, -1, LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_POWERUP_I - discount.slots[1].description));
                                slotPlants.price.text = Discount.prices[3];
                                break;
                            case Discount.TYPE.COINS:
                                slotPlants.GetComponent<RectTransform>().sizeDelta = new Vector2(slotPlants.GetComponent<RectTransform>().sizeDelta.x, 188);
                                slotPlants.icons[4].gameObject.SetActive(false);
                                slotPlants.icons[5].gameObject.SetActive(false);
                                slotPlants.description[1].gameObject.SetActive(false);

                                // Coin deals shift the number by one for the sprite and by four
                                // for the price. Example: 0 gives coinsSprites[1], the COIN_1000
                                // text and Discount.prices[4].
                                Setup(slotPlants, 0, discount.slots[0].description + 1, -1, -1, -1, LocalizedTexts.GetValue(TEXT_ID.COIN_1000 + discount.slots[0].description));
                                slotPlants.price.text = Discount.prices[4 + discount.slots[0].description];
                                break;
                        }
                        setActive = true;
                    }
                    else
                    {
                        setActive = false;
                    }

                    break;
            }

            // Only the three fixed offers set description; discount slots get their texts from
            // Setup. The localized text needs a caption line plus one line per description field,
            // or the indexing below fails.
            if (description != null)
            {
                slot.caption.text = description[0];

                for ( int descrIndex = 0; descrIndex < slot.description.Length; descrIndex++ )
                {
                    slot.description[descrIndex].text = description[descrIndex + 1];
                }
            }

            // Visibility is set before Foldout runs, because Foldout lays out the slots by
            // activeInHierarchy.
            slot.gameObject.SetActive(setActive);
        }

        // Whatever slot was unfolded, this call leaves _selectedSlot at -1: a current -1 matches
        // and is cleared to -1, and any other value is replaced by -1.
        Foldout(-1);
    }

    public void Foldout(int index)
    {
        // Passing the same index twice folds the slot back. Example: Foldout(2) then Foldout(2)
        // ends at -1, while Foldout(2) then Foldout(4) ends at 4.
        if(_selectedSlot == index)
        {
            _selectedSlot = -1;
        }
        else
        {
            _selectedSlot = index;
        }

        float pos = 0;

        // Visible slots are stacked downward with an 8-unit gap, and the content gets 8 more at
        // the bottom; _selectedSlot does not affect the positions here.
        for (int i = 0; i < slots.Length; i++)
        {
            ShopPowerupsSlot slot = slots[i];
            if (slot.gameObject.activeInHierarchy)
            {
                slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -pos);
                pos += slot.GetComponent<RectTransform>().sizeDelta.y + 8f;
            }
        }

        content.sizeDelta = new Vector2(0f, pos + 8f);
    }
}
