using UnityEngine;

/// <summary>
/// A menu screen. One full-screen menu and at most one popup over it are shown at a time; a popup
/// closed gives the screen back to the popup it covered (its back menu).
/// </summary>
public class BaseMenu : MonoBehaviour {
	public bool popup;
	protected BaseMenu _backMenu;

	protected static BaseMenu _activeMenu;
	protected static BaseMenu _activePopupMenu;
	private static int _backFrame = -1;

	public static BaseMenu activeMenu {
		get { return _activeMenu; }
	}

	public static BaseMenu activePopupMenu {
		get { return _activePopupMenu; }
	}

	/// <summary>
	/// World units per screen pixel: the camera shows 10.24 units of the screen height.
	/// </summary>
	public static float pixelSize {
		get { return 10.24f / Screen.height; }
	}

	public virtual void Awake() {
		// A new scene's menus start with no Back taken yet; one the scene starts with shown counts
		// as the open one.
		_backFrame = -1;
		if (gameObject.activeSelf) {
			if (popup) {
				_activePopupMenu = this;
			} else {
				_activeMenu = this;
			}
		}
	}

	public virtual void Update() {
		// Back (Escape) goes to the top menu only, once a frame.
		if (Input.GetKeyDown(KeyCode.Escape) && _backFrame != Time.frameCount && (popup ? _activePopupMenu == this : _activePopupMenu == null && _activeMenu == this)) {
			_backFrame = Time.frameCount;
			ClickBackButton();
		}
	}

	public void Open() {
		SetActive(true);
	}

	public void OpenWithBack(BaseMenu back) {
		_backMenu = back;
		Open();
	}

	public virtual void SetActive(bool value) {
		if (value) {
			if (popup) {
				// A popup is shown over its full-screen back menu, and hides the popup it covers.
				if (_backMenu != null && !_backMenu.popup && _activeMenu != _backMenu) {
					_backMenu.SetActive(true);
				}
				if (_activePopupMenu != null && _activePopupMenu != this) {
					_activePopupMenu.gameObject.SetActive(false);
				}
				_activePopupMenu = this;
			} else {
				if (_activePopupMenu != null) {
					_activePopupMenu.gameObject.SetActive(false);
					_activePopupMenu = null;
				}
				if (_activeMenu != null && _activeMenu != this) {
					_activeMenu.SetActive(false);
				}
				_activeMenu = this;
			}
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
			if (popup) {
				if (_activePopupMenu == this) {
					_activePopupMenu = null;
					if (_backMenu != null && _backMenu.popup) {
						_backMenu.SetActive(true);
					}
				}
			} else if (_activeMenu == this) {
				_activeMenu = null;
			}
		}
	}

	public virtual void ClickBackButton() {
		if (popup && _activePopupMenu == this) {
			SetActive(false);
		} else if (!popup && _activePopupMenu == null && _activeMenu == this && _backMenu != null) {
			if (_backMenu.popup) {
				SetActive(false);
			}
			_backMenu.Open();
		}
	}

	public static void CloseOpened() {
		if (_activePopupMenu != null) {
			_activePopupMenu.gameObject.SetActive(false);
			_activePopupMenu = null;
		}
		if (_activeMenu != null) {
			_activeMenu.gameObject.SetActive(false);
			_activeMenu = null;
		}
	}
}
