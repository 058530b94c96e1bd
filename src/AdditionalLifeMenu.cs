/*
 * Offers a continue after game over against a countdown that ends the game as a loss when it runs
 * out. Continue spends one medal to resume and otherwise loses.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdditionalLifeMenu : BaseMenu {
	public override void SetActive (bool value)
	{
		base.SetActive (value);
		if (value) {
			// Opening the menu restarts the countdown at 1.
			_time = 1f;
		}
	}

	public Image timer;
	float _time;

	public WaitMenu waitMenu;

	public void Continue()
	{
		SetActive (false);
		if (Upgrade.SpendMedals (1)) {
			GameLogic.ContinueAfterGameOver();
		}
		else 
		{
			Lose ();
			print ("------AdditionalLifeMenu::Continue---------");
		}
	}

	private void BuyContinue (int index)
	{
		if (index == 1) {
			waitMenu.Show (LocalizedTexts.GetValue (TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue (TEXT_ID.PROC_REQUEST), true, false, false, this, null);
			waitMenu.BuyItem (APvDZ_ITEM.STACK, (success, value1) => {
				if (success) {
					waitMenu.SetActive (false);
					// The bought item's index, minus MEDAL_1, selects the MEDAL_PRICE entry; those
					// medals are added, and one is spent at once for the continue.
					int medals = CONST.MEDAL_PRICE [value1 - (int)APvDZ_ITEM.MEDAL_1];
					Upgrade.AddMedals (medals);
					Upgrade.SpendMedals (1);
					ApplicationStatistics.BoughtContinue ("Shop", GameLogic.levelLocationNumber);
					GameLogic.UnPause ();
					GameLogic.ContinueAfterGameOver ();
				} else {
					waitMenu.Show (LocalizedTexts.GetValue (TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue (TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, result => {
						Lose ();
					});
				}
			});
		} else {
			GameLogic.UnPause ();
			Lose ();
		}
	}

	private void Lose()
	{
		SetActive (false);
		GameLogic.UnPause ();
		GameLogic.GameOver (false);
	}

	public override void Update ()
	{
		base.Update ();
		if (_time > 0f)
		{
			// _time drops from 1 to 0 over CONST.ADDITIONAL_LIFE_TIME seconds, so at 10 seconds
			// one second takes off 0.1 and fills the timer by the same amount.
			_time -= Time.deltaTime / CONST.ADDITIONAL_LIFE_TIME;
			if (_time <= 0f)
			{
				Lose();
			}
			timer.fillAmount = 1 - _time;
		}
	}

	/// <summary>
	/// Left empty so the back button cannot dismiss this menu.
	/// </summary>
	public override void ClickBackButton()
	{
		
	}
}
