/*
 * References for one leaderboard row, which FBMenu fills and toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBMenuSlot : MonoBehaviour {
	public Text position;
	public RawImage avatar;
	public Text playerName;
	public Text score;
	public GameObject inviteButton;
}
