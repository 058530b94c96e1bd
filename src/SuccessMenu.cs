/*
 * Opens the success popup through the base menu's Show, then picks the icon from the success type
 * and value. Plant upgrades below 7 use a three-layer plant icon; everything else uses a single
 * icon from the array matching the type.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SuccessMenu : WaitMenu
{
    public enum SUCCESS_TYPE
    {
        UNKNOWN = -1,
        PLANTS = 0,
        POWERUPS,
        COINS,
		MEDALS,
    }

	public Image coinsIcon;
	public Image[] plantIcons;

	public Sprite[] powerupsSprites;
  	public Sprite[] coinsSprites;
	public Sprite[] medalsSprites;
	public Sprite[] backPlantIconSprites;
	public Sprite[] frontPlantIconSprites;
	public Sprite[] plantIconSprites;

	public void Show(string caption, string description, BaseMenu backMenu, SUCCESS_TYPE type, int value, Action<bool> callback = null)
	{
		Show(caption, description, false, true, false, backMenu, callback);

		// UNKNOWN has no case, so the icons keep whatever state the previous call left.
		switch(type) 
		{
		case SUCCESS_TYPE.PLANTS:
			if(value < 7) { 
				foreach(var image in plantIcons) { 
					image.gameObject.SetActive(true);
				}
				
				coinsIcon.gameObject.SetActive(false);

				// Reads the current level through the shop tab's adapter; it indexes sprite arrays
				// directly, so it must be 0 or more here.
				var upgradeValue = Upgrade.GetValue(ShopPlantsTab.adapter[value]);
				plantIcons[0].sprite = backPlantIconSprites[upgradeValue];
				plantIcons[1].sprite = plantIconSprites[value];
				plantIcons[2].sprite = frontPlantIconSprites[upgradeValue];
			} else { 
				foreach(var image in plantIcons) {
					image.gameObject.SetActive(false);
				}

				coinsIcon.gameObject.SetActive(true);

				// Values of 7 and above still index plantIconSprites, so that array needs entries
				// past the seven plants.
				coinsIcon.sprite = plantIconSprites[value];
			}
			break;
		case SUCCESS_TYPE.POWERUPS:
			foreach(var image in plantIcons) { 
				image.gameObject.SetActive(false);
			}
			
			coinsIcon.gameObject.SetActive(true);

			coinsIcon.sprite = powerupsSprites[value];
			break;
		case SUCCESS_TYPE.COINS:
			foreach (var image in plantIcons)
			{
				image.gameObject.SetActive(false);
			}

			coinsIcon.gameObject.SetActive(true);

			coinsIcon.sprite = coinsSprites[value];
			break;		
		case SUCCESS_TYPE.MEDALS:
			foreach (var image in plantIcons)
			{
				image.gameObject.SetActive(false);
			}

			coinsIcon.gameObject.SetActive(true);

			coinsIcon.sprite = medalsSprites[value];
			break;
		}
	}
}
