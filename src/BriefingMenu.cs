/*
 * Fills a mission briefing screen for one level and starts that level's scene, or, when the player
 * has no lives left, offers a refill for medals first. Setup must run before Play, because it
 * stores the location and level in GameLogic, and the scene load reads the location back from
 * there. The mission icon texture is loaded for each briefing and released when the menu is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BriefingMenu : BaseMenu {
	public Text caption;
	public Text missionCaption;
	public Text missionDescription;
	public RawImage missionIcon;
	public GameObject[] missionLecturers;
	private int _number = -1;
	private Briefing _briefing;

	public BaseMenu loadingMenu;
	public WaitMenu healthMenu;
	public WaitMenu waitMenu;

	public void Setup(int number) {
		_number = number;
		// The level number packs location and level as location*30+level. For example, 47 gives
		// row 1, column 17 of the briefing table, and the same split is passed to GameLogic below
		// with the level first.
		_briefing = AllBriefing.list[_number / 30, _number % 30];

		// Takes only the first line of the localized header and appends the one-based number, so
		// level 0 shows as 1.
		caption.text = LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER).Split('\n')[0] + (_number + 1);
		missionCaption.text = _briefing.lectures[0].caption;
		missionDescription.text = _briefing.lectures[0].text;

		// Hides every lecturer first so that only the one chosen below stays visible; a negative
		// lecturer leaves all of them hidden.
		foreach (var item in missionLecturers) {
			item.SetActive(false);
		}

		if (_briefing.lecturer >= 0) {
			missionLecturers[(int)_briefing.lecturer].SetActive(true);
		}
		// The icon is chosen by the first lecture's desk object, which indexes the texture name
		// table.
		missionIcon.texture = Resources.Load("novelty_on_map/icons/" + Briefing.TEXTURE_NAMES[(int)_briefing.lectures[0].deskObject], typeof(Texture)) as Texture;
		GameLogic.SetLevelLocationNumber(number % 30, number / 30);
	}

	//! Удаляем текстуру, потому что если делать Resources.UnloadUnusedAssets(), то она удаляется.
	public void OnDestroy() {
		if (missionIcon != null) {
			if (missionIcon.texture != null) {
				missionIcon.texture = null;
				Resources.UnloadUnusedAssets();
			}
		}
	}

	private void _Play() {
		if (Upgrade.GetLifes() > 0) {
			loadingMenu.Open();
			Application.LoadLevelAsync("02_back_" + GameLogic.locationNumber);

		} else {
			
			// The dialog's confirm result spends 2 medals; if that succeeds, lives are set to
			// maximum and _Play runs again, which now takes the loading branch.
			healthMenu.Show(string.Empty, string.Empty, false, false, true, this, (bool result) => {
				if (result) {
					if (Upgrade.SpendMedals(2)) {
						Upgrade.SetMaxLifes();
						_Play();
					} else {
						print("-------1111111--------------");
					}
				}
			});
		}
	}

	public void Play() {
		_Play();
	}

	private void OnBuyLifesChoice(int index) {
		if (index == 1) {
			//! купить жизни.
			Action<bool, int> callback = (bool success, int value1) => {
				if (success) {
					//! докупим жизней которые установятся в MaxLife, ведь уже потратили 2 медали.
					int medals = CONST.MEDAL_PRICE[value1 - (int)APvDZ_ITEM.MEDAL_1];
					Upgrade.AddMedals(medals - 2);
					Upgrade.SetMaxLifes();
					_Play();

				} else {
					waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, (bool result1) => {
						_Play();
					});
				}
			};

			waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this);
			waitMenu.BuyItem(APvDZ_ITEM.STACK, callback);

		} else {
			_Play();
		}
	}
}
