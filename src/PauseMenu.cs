/*
 * Pause screen. Start fills the mission title, sets the sound toggle, shows the shop badge and
 * hides the Tab_05 and Tab_06 buttons. Restart and OpenLevelSelect both open restartExitMenu with
 * a confirmation and act only when the result is true. A restart needs a life; if none is left,
 * healthMenu offers a refill for 2 medals. The coin-change subscription made in Start is removed
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using TorreNor;

public class PauseMenu : BaseMenu {
	public WaitMenu healthMenu;
	public WaitMenu waitMenu;
	public ShopMenu shopMenu;
	public Text mission;
	public Toggle toggleSoundButton;
	public BaseMenu loadingMenu;
    public WaitMenu restartExitMenu;

	public Text shopCount;

	public void Resume() {
		ClickBackButton();
	}

	public override void ClickBackButton() {
		// Unpauses only when this menu is the one currently shown, either as the active popup or
		// as the active non-popup menu with no popup open.
		if(popup && _activePopupMenu == this || (_activePopupMenu == null && !popup && _activeMenu == this)) {
			GameLogic.UnPause();
		}
		base.ClickBackButton();
		print("ddd");
	}

	void _Restart() {
		// With lives left, the level starts again and the menu closes. Without lives, a successful
		// 2-medal purchase refills the lives and calls _Restart again, which then takes the first
		// branch.
		if(Upgrade.GetLifes() > 0) {
			GameLogic.PreStartLevel(false);
			ClickBackButton();
		} else {
			healthMenu.Show(string.Empty, string.Empty, false, false, true, this, delegate(bool result) {
				if(result) {
					if(Upgrade.SpendMedals(2)) {
						Upgrade.SetMaxLifes();
						_Restart();
					} else {
						print("-------1111111--------------");
					}
				}
			});
		}
    }

    public void Restart()
    {
        // Both the confirmation text and its alignment depend on GameLogic.lifeSpent.
        restartExitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.POPUP_RESTART_HEADER), LocalizedTexts.values[GameLogic.lifeSpent ? 79 : 26].values[(int)Localization_APvDZ.language], GameLogic.lifeSpent, true, true, this, delegate(bool result) {
            if (result)
            {
                _Restart();
            }
        });
        restartExitMenu.description.alignment = GameLogic.lifeSpent ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
    }

	public void OpenShop() {
		shopMenu.OpenWithBack(this);
	}

	public void Start() {
		toggleSoundButton.isOn = SoundMusic.isOnSound;
		if(GameLogic.levelLocationNumber >= 0) {
			// The mission title is the first line of the win/lose header followed by the location
			// number counted from 1. For example, location 0 shows "…1".
			mission.text = LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER).Split('\n')[0] + (GameLogic.levelLocationNumber + 1).ToString();
		} else {
			mission.text = LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER).Split('\n')[0];
		}
		OnChangeCoins(Upgrade.GetCoins());
		// Subscribes to coin changes so the shop badge follows the coin total. OnDestroy
		// unsubscribes.
		Upgrade.onChangeCoins += OnChangeCoins;
		hidButton ();

	}

    public void OnEnable()
    {
        GameLogic.showad(2);
    }
	void hidButton(){
		// Walks every transform under the object named "Canvas" and deactivates buttons named
		// Tab_05 or Tab_06, but only those that have at least one persistent onClick listener.
		Transform[] t = GameObject.Find ("Canvas").transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < t.Length; i++) {
			if(t[i].GetComponent<Button>()){
				print (t[i].name);
				Button tb = t[i].GetComponent<Button>();
				if(tb.onClick.GetPersistentEventCount() > 0){
					for(int j = 0;j<tb.onClick.GetPersistentEventCount();j++){
						if(t[i].name == "Tab_05"){
							print ("jjjj:" + j);
							print ("hide btn--" + tb.onClick.GetPersistentMethodName(j));
							tb.gameObject.SetActive(false);
						}
						if(t[i].name == "Tab_06"){
							print ("jjjj:" + j);
							print ("hide btn--" + tb.onClick.GetPersistentMethodName(j));
							tb.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	public void ToggleSound(bool value) {
		if(value != SoundMusic.isOnSound) {
			SoundMusic.isOnSound = value;
		}
	}

	public void OpenLevelSelect() {
        restartExitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.POPUP_EXIT2MAIN_HEADER), LocalizedTexts.values[GameLogic.lifeSpent ? 80 : 28].values[(int)Localization_APvDZ.language], GameLogic.lifeSpent, true, true, this, delegate(bool result) {
            print("hello1111111");
			if(result) {
                print("hello1111111");
				loadingMenu.Open();
				// On confirmation, shows the loading menu and loads the "interface" scene
				// asynchronously. The menu to open there is 2, or 0 when levelLocationNumber is
				// -31.
				MenuController.startMenuIndex = GameLogic.levelLocationNumber != -31 ? 2 : 0;
				Application.LoadLevelAsync("interface");
			}
		});
        restartExitMenu.description.alignment = GameLogic.lifeSpent ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
	}

	public void OnDestroy() {
		Upgrade.onChangeCoins -= OnChangeCoins;
	}

	protected void OnChangeCoins(int value) {
		// The badge shows the sum of the two shop counts for the current coin value and is hidden
		// when the sum is 0.
		int count =  Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
		shopCount.transform.parent.gameObject.SetActive(count > 0);
		shopCount.text = count.ToString();
	}

	void OnBuyLifesChoice(int index) {
		if(index == 1) {
			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
			System.Action<bool, int> callback = delegate(bool success, int value1) {
				if(success) {
                    // The medal price is looked up by the purchased item's offset from MEDAL_1.
                    // Two fewer medals are added because the lives are set directly here rather
                    // than paid for.
                    int price = CONST.MEDAL_PRICE[value1 - (int)APvDZ_ITEM.MEDAL_1];
                    Upgrade.AddMedals(price - 2);
					Upgrade.SetMaxLifes();
					_Restart();
				} else {
					// If the purchase fails, closing the failure popup calls _Restart, which
					// brings the life check back.
					waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate(bool result1) {
						_Restart();	
					});
				}
			};
			waitMenu.BuyItem(APvDZ_ITEM.STACK, callback);
		} else {
			_Restart();
		}
    }
}
