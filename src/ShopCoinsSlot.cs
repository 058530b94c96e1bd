using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a shop tab: caption, description lines and price.
/// </summary>
public class ShopCoinsSlot : MonoBehaviour {
	public Text caption;
	public Text[] description;
	public Text price;
}
