/*
 * Shows a two-button rating prompt through AMAlerts when MustShow approves the number and counts
 * each showing in a step kept in PlayerPrefs. ReviewCallback opens APvDZ_Platform.review_link on
 * the second button and sets the step to 0.
 */
using System;
using UnityEngine;

public static class Review_APvDZ {
	static string _KEY_REVIEW = "APvDZ_Reviw";
	/// <summary>
	/// Reads 1 when nothing is stored, and each write is saved at once.
	/// </summary>
	static int _step
	{
		get{
			return PlayerPrefs.GetInt(_KEY_REVIEW, 1);
		}
		set{
			PlayerPrefs.SetInt(_KEY_REVIEW, value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool MustShow(int number)
	{
		return false;
	}
	
	public static void Leave(int number = 0)
	{
		Debug.Log("Review_APvDZ "+number);
		if (MustShow(number))
		{
			Debug.LogWarning("Review_APvDZ SHOW");
			_step ++;
			string[] s = LocalizedTexts.GetValue(TEXT_ID.RATE_US).Split('\n');
			Debug.Log(AMAlerts.Show(s[0],s[1], 
					new string[]{ LocalizedTexts.GetValue(TEXT_ID.LATER), LocalizedTexts.GetValue(TEXT_ID.RATE) } , 
					ReviewCallback));
		}
	}

	public static void ReviewCallback(int index)
	{
		Debug.Log("Review_APvDZ ClickedButtonAtIndex "+index);
		if (index == 1)
		{
			Application.OpenURL(APvDZ_Platform.review_link);
			_step = 0;
		}
	}

}
