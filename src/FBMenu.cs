/*
 * Drives the Facebook leaderboard panel for the current level. It listens to RequestsServer state
 * changes and shows the object for the offline, connecting or online state. It fills up to four
 * score slots from the server's scores for GameLogic's location and level, beside the player's own
 * saved points. When the network is unreachable, Connect shows a failure popup instead of logging
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBMenu : MonoBehaviour {
	public FBMenuSlot[] slots;
	public Text defaultScore;
	public GameObject[] stateObjects;

	public void Connect() {
		if( Application.internetReachability == NetworkReachability.NotReachable ) {
			MenuController.GetMenu<ShopMenu>().waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE),
				false,
				true,
				false,
				BaseMenu.activePopupMenu != null ? BaseMenu.activePopupMenu : BaseMenu.activeMenu,
				delegate(bool result) {
					return;
				});
			return;
		}
		Singleton<RequestsServer>.Instance.Login(true, true);
	}

	public void Invite() {
		Singleton<RequestsServer>.Instance.FacebookInviteFriends();
	}

	public void Start() {
		// The panel starts hidden. The handler is subscribed here and removed in OnDestroy, so it
		// stays attached while the panel is hidden, and OnEnable refreshes the panel each time it
		// is shown.
		gameObject.SetActive(false);
		Singleton<RequestsServer>.Instance.onChangeState += OnFBChangeState;
		OnFBChangeState(Singleton<RequestsServer>.Instance.state);
	}

	public void OnEnable() {
		OnFBChangeState(Singleton<RequestsServer>.Instance.state);
	}

	public void OnDestroy() {
		if( Singleton<RequestsServer>.Instance != null ) {
			Singleton<RequestsServer>.Instance.onChangeState -= OnFBChangeState;
		}
	}

	private void OnFBChangeState(RequestsServer.STATE state) {
		// stateObjects needs at least three entries: one each for offline, connecting and online.
		stateObjects[0].SetActive(state == RequestsServer.STATE.OFFLINE);
		stateObjects[1].SetActive(state == RequestsServer.STATE.CONNECTING);
		stateObjects[2].SetActive(state == RequestsServer.STATE.ONLINE);

		defaultScore.text = APvDZ_Progress.GetLevelPoints(GameLogic.locationNumber, GameLogic.levelNumber).ToString();

		RequestsServer.ScoreItem[] scores = Singleton<RequestsServer>.Instance.GetScores(GameLogic.locationNumber, GameLogic.levelNumber);

		// Slots 0 to 3 are always filled or cleared, so slots needs at least four entries. The
		// scores array may be shorter or contain nulls.
		for( int i = 0; i < 4; i++ ) {
			if( i < scores.Length && scores[i] != null ) {
				slots[i].position.gameObject.SetActive(true);
				slots[i].position.text = scores[i].place.ToString();
				slots[i].avatar.gameObject.SetActive(true);
				slots[i].avatar.texture = scores[i].avatar;
				slots[i].playerName.gameObject.SetActive(true);
				slots[i].playerName.text = scores[i].name;
				slots[i].score.gameObject.SetActive(true);
				slots[i].score.text = scores[i].score.ToString();

				// Slot 0's invite button is never toggled here. In the other slots, the invite
				// button shows only when that slot has no score.
				if( i > 0) {
					slots[i].inviteButton.SetActive(false);
				}
			} else {
				slots[i].position.gameObject.SetActive(false);
				slots[i].avatar.gameObject.SetActive(false);
				slots[i].playerName.gameObject.SetActive(false);
				slots[i].score.gameObject.SetActive(false);

				if( i > 0) {
					slots[i].inviteButton.SetActive(true);
				}
			}
		}
	}
}
