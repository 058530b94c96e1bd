/*
 * Fills the achievement slots each time the menu is opened: slot i takes its caption and two
 * description lines from AchievementDesc.list[i] in the current language, its percent from
 * APvDZ_Progress, and shows the Facebook and Twitter marks where posted. Slots match ACHIEVEMENT
 * values by array position.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Lists the achievements, one slot each by ACHIEVEMENT, with progress and the posted marks.
/// </summary>
public class AchievementsMenu : BaseMenu {
	[Serializable]
	public class Slot
	{
		public Text caption;
		public Text description;
		public Text progress;
		public GameObject facebook;
		public GameObject twitter;
	}

	public Slot[] slots;

	public override void SetActive(bool value)
	{
		base.SetActive(value);
		if (value) {
			for (int i = 0; i < slots.Length; i++) {
				// Each text must have at least three newline-separated parts, and there must be no
				// more slots than entries in AchievementDesc.list, or the indexing throws.
				string[] texts = AchievementDesc.list[i].description[(int)Localization_APvDZ.language].Split('\n');
				slots[i].caption.text = texts[0];
				slots[i].description.text = texts[1] + "\n" + texts[2];
				// Flooring keeps a near-complete value from showing as done: 99.9 shows "99%".
				slots[i].progress.text = Mathf.FloorToInt(APvDZ_Progress.GetAchievementProgress(i)).ToString() + "%";
				slots[i].facebook.SetActive(APvDZ_Progress.WasPostedFacebook((ACHIEVEMENT)i));
				slots[i].twitter.SetActive(APvDZ_Progress.WasPostedTwitter((ACHIEVEMENT)i));
			}
		}
	}
}
