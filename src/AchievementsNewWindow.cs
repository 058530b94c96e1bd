/*
 * Shows queued achievements one at a time and lets the player post the current one to Facebook or
 * Twitter. Show takes and removes the head of APvDZ_Progress.newAchievements and fills the icon
 * and texts from its localized description. The back button shows the next queued achievement with
 * the same back menu. When the queue is empty it closes and calls GameOver on that back menu,
 * which must be a GameMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsNewWindow : BaseMenu {
	public Sprite[] achievementSprites;
	public Image icon;
	public Text caption;
	public Text description;

	public ButtonOnlyLeft[] postButtons;
	/// <summary>
	/// Index of the shown achievement, read by both post methods.
	/// </summary>
	private int _achievement = -1;

	public WaitMenu waitMenu;

	public void Show(BaseMenu backMenu)
	{
		// The queue must be non-empty when Show is called.
		_achievement = APvDZ_Progress.newAchievements [0];
		APvDZ_Progress.newAchievements.RemoveAt (0);

		var achievementInfo = AchievementDesc.list [_achievement];
		var texts = achievementInfo.description [(int)Localization_APvDZ.language].Split ('\n');
		caption.text = texts [0];
		// Descriptions with five lines or more take their body from lines 4 and 5 instead of
		// lines 2 and 3.
		if (texts.Length > 4) 
		{
			description.text = texts [3] + "\n" + texts [4];
		} 
		else
		{
			description.text = texts [1] + "\n" + texts [2];
		}
		icon.sprite = achievementSprites [_achievement];

		OpenWithBack (backMenu);
		// Both buttons are re-enabled for each achievement; an accepted post request disables its
		// own button.
		postButtons [0].interactable = true;
		postButtons [1].interactable = true;

		// Without social links both post buttons are hidden; they are never shown again here.
		if (APvDZ_Platform.social_link == null) {
			postButtons [0].gameObject.SetActive (false);
			postButtons [1].gameObject.SetActive (false);
		}
	}

	public override void ClickBackButton()
	{
		if (APvDZ_Progress.newAchievements.Count > 0) {
			Show (_backMenu);
		} else {
			SetActive (false);
			(_backMenu as GameMenu).GameOver (!GameLogic.isLose);
		}
	}

	public void PostFacebook()
	{
		if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable) {
			waitMenu.Show (LocalizedTexts.GetValue (TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue (TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, this, result => {});
			return;
		}
		var achievementId = (ACHIEVEMENT)_achievement;

		var descr = AchievementDesc.list [_achievement].description[(int)Localization_APvDZ.language].Split ('\n');
		string message = LocalizedTexts.GetValue (TEXT_ID.SOCIAL_DONE);
		message = message +" "+ descr [1];
		if (!string.IsNullOrEmpty (descr [2])) {
			message = message +" "+ descr [2];
		}
		message = message + "\nin \"Zombie Harvest\"\n#zombieharvest";
		if (Singleton<RequestsServer>.Instance.FaceBookWallPost (message, APvDZ_Platform.social_link[2] + APvDZ_Progress.GetAchievementFileName(achievementId) + ".png", APvDZ_Platform.social_link[1],
			               res => {
			if (res) {
				APvDZ_Progress.PostFacebook (achievementId);
			}
		})) {
			// The button is disabled once the request is accepted; the post is recorded in
			// progress only when the callback reports true.
			postButtons [0].interactable = false;
		}
	}

	public void PostTwitter()
	{
		if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable) {
			waitMenu.Show (LocalizedTexts.GetValue (TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue (TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, this, result => {});
			return;
		}
		var achievementId = (ACHIEVEMENT)_achievement;

		var descr = AchievementDesc.list [_achievement].description[(int)Localization_APvDZ.language].Split ('\n');
		string message = LocalizedTexts.GetValue (TEXT_ID.SOCIAL_DONE);
		message = message +" "+ descr [1];
		if (!string.IsNullOrEmpty (descr [2])) {
			message = message +" "+ descr [2];
		}
		message = message + "\n#ZombieHarvest";
		// Follows the same message rules as the Facebook post, with the bare image file name and
		// social_link[0].
		if (Singleton<RequestsServer>.Instance.TwitterWallPost (message, APvDZ_Progress.GetAchievementFileName(achievementId) + ".png", APvDZ_Platform.social_link[0], 
			res => {
			if (res) {
				APvDZ_Progress.PostTwitter (achievementId);
			}
		})) {
			postButtons [1].interactable = false;
		}
	}
}
