using UnityEngine.UI;

/// <summary>
/// The menus' button.
/// </summary>
public class ButtonOnlyLeft : Button {
}
