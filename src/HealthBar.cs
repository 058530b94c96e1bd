/*
 * Each frame redraws the five hearts, the countdown to the next life, and the objects meant for
 * having or lacking lives.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
	public Image[] hearts;
	public Text timer;
	public GameObject[] noLifes;
	public GameObject[] isLifes;
	public GameObject[] showTimers;

	public void Update() {
		var availableLifes = Upgrade.GetLifes() - 1;

		for( int i = 0; i < CONST.MAX_LIFE_COUNT; i++ ) {
			// Heart i is lit when i is less than the life count. For example, 3 lives lights
			// hearts 0 to 2 and dims hearts 3 and 4.
			hearts[i].color = i > availableLifes
				? new Color32(47, 94, 121, 255)
				: new Color32(255, 59, 59, 255);
		}

		if( Upgrade.GetLifes() < CONST.MAX_LIFE_COUNT ) {
			// The +1 rounds the display up. For example, 119 seconds left gives 120 and shows
			// 02:00.
			var nextSeconds = Upgrade.GetNextSeconds() + 1;
			timer.text = ( nextSeconds / 60 ).ToString("00") + ":" + ( nextSeconds % 60 ).ToString("00");

			foreach( var o in showTimers ) {
				o.SetActive(true);
			}
		}
		else {
			timer.text = "MAX";

			foreach( var o in showTimers ) {
				o.SetActive(false);
			}
		}

		foreach( var o in noLifes ) {
			o.SetActive(Upgrade.GetLifes() <= 0);
		}

		foreach( var o in isLifes ) {
			o.SetActive(Upgrade.GetLifes() > 0);
		}
	}
}
