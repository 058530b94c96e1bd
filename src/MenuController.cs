using UnityEngine;

/// <summary>
/// The "interface" scene's controller: it opens the menu that startMenuIndex names (0 main menu, 2
/// level select), set before the scene is loaded.
/// </summary>
public class MenuController : MonoBehaviour {
	public static int startMenuIndex = 0;

	public BaseMenu[] menus;

	public void Start() {
		menus[startMenuIndex].Open();
	}

	/// <summary>
	/// The first menu of type T under the scene's Canvas, shown or hidden.
	/// </summary>
	public static T GetMenu<T>() where T : BaseMenu {
		T[] list = GameObject.Find("Canvas").transform.GetComponentsInChildren<T>(true);
		return list.Length > 0 ? list[0] : null;
	}
}
