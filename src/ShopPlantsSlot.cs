using UnityEngine.UI;

/// <summary>
/// A plant row: layered icons and a sold-out mark.
/// </summary>
public class ShopPlantsSlot : ShopPowerupsSlot {
	public Image[] icons;
	public Image soldOut;
}
