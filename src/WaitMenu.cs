using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Message popup with three buttons: extra and close answer false, accept answers true; Back
/// answers false. It also waits for the store while a purchase runs.
/// </summary>
public class WaitMenu : BaseMenu {
	public Text caption;
	public Text description;
	public Image camoline;
	public GameObject extraButton;
	public GameObject closeButton;
	public GameObject acceptButton;

	private Action<bool> _callback;

	/// <summary>
	/// Null or empty texts keep the ones the dialog has.
	/// </summary>
	public void Show(string caption, string text, bool extra, bool close, bool accept, BaseMenu back, Action<bool> callback = null) {
		if (!string.IsNullOrEmpty(caption)) {
			this.caption.text = caption;
		}
		if (!string.IsNullOrEmpty(text)) {
			description.text = text;
		}
		extraButton.SetActive(extra);
		closeButton.SetActive(close);
		acceptButton.SetActive(accept);
		_callback = callback;
		OpenWithBack(back);
	}

	public void ClickClose() {
		Answer(false);
	}

	public void ClickAccept() {
		Answer(true);
	}

	public override void ClickBackButton() {
		if (popup && _activePopupMenu == this || (_activePopupMenu == null && !popup && _activeMenu == this)) {
			Answer(false);
		}
	}

	/// <summary>
	/// Hides the dialog before the callback, so the callback may show it again.
	/// </summary>
	private void Answer(bool result) {
		Action<bool> callback = _callback;
		_callback = null;
		SetActive(false);
		if (callback != null) {
			callback(result);
		}
	}

	/// <summary>
	/// The store answers (success, item index) through the callback.
	/// </summary>
	public void BuyItem(APvDZ_ITEM item, Action<bool, int> callback) {
		APvDZ_Purchase.BuyItem(item, callback);
	}

	/// <summary>
	/// A store that can't restore answers false at once.
	/// </summary>
	public void Restore(Action<bool> callback) {
		if (APvDZ_Purchase.Restore(callback) != AM_BUY_ERROR.OK) {
			callback(false);
		}
	}
}
