/*
 * When the object wakes, sets the sibling Text to the localized string for textId. If textId is NO
 * or there is no Text, the text is left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedUIText : MonoBehaviour {
	[EnumAlphabeticalSorted(Type = typeof( TEXT_ID ), ShowDelimitter = false)]
	[CallMethodInEditor]
	public TEXT_ID textId = TEXT_ID.NO;

	public void Awake() {
		SetText(this);
	}

	public static void SetText(LocalizedUIText localizedUIText) {
		var text = localizedUIText.GetComponent<Text>();
		if( text != null && localizedUIText.textId != TEXT_ID.NO ) {
			text.text = LocalizedTexts.GetValue(localizedUIText.textId);
		}
	}
}
