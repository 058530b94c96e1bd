/*
 * Checks menu and hot-deal rules on objects built by hand rather than loaded from a scene.
 * MenuRulesTests stacks a screen and two popups with OpenWithBack and checks what Escape and
 * ClickBackButton give back at each step. HotDealRulesTests builds every kind of Discount from
 * slots and requires each value to lie between 1 and 99.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MenuRulesTests
{
	/// <summary>
	/// The object is made inactive before the component is added, so the menu starts hidden and the
	/// Awake of a component on an inactive object waits until a menu call activates it.
	/// </summary>
	static BaseMenu Make(string name, bool popup)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		BaseMenu menu = go.AddComponent<BaseMenu>();
		menu.popup = popup;
		return menu;
	}

	[Fact]
	public void ClosedPopupGivesTheScreenBackToTheMenuItCovered()
	{
		Engine.Reset(Path.GetTempFileName(), 1);
		BaseMenu screen = Make("screen", false), covered = Make("covered", true), top = Make("top", true);
		screen.Open();
		covered.OpenWithBack(screen);
		top.OpenWithBack(covered);
		// Opening top over covered hides covered, yet covered stays the one that top gives the
		// screen back to.
		Assert.False(covered.gameObject.activeSelf);
		Assert.Same(top, BaseMenu.activePopupMenu);

		// Back (Escape) closes the top popup only, once a frame.
		Engine.SetKeyDown(KeyCode.Escape);
		Engine.Step();
		Assert.False(top.gameObject.activeSelf);
		Assert.True(covered.gameObject.activeSelf);
		Assert.Same(covered, BaseMenu.activePopupMenu);
		// The screen beneath the popups stays active through both closings.
		Assert.True(screen.gameObject.activeSelf);
		Assert.Same(screen, BaseMenu.activeMenu);

		// Back on the last popup leaves no popup open, and the screen is still shown.
		covered.ClickBackButton();
		Assert.Null(BaseMenu.activePopupMenu);
		Assert.True(screen.gameObject.activeSelf);
	}
}

public class HotDealRulesTests
{
	static int Saving(Discount.TYPE type, params Discount.Slot[] slots) { return new Discount(type, slots, System.DateTime.MaxValue).value; }
	static Discount.Slot Slot(Discount.SLOT_TYPE type, int description) { return new Discount.Slot { type = type, description = description }; }

	[Fact]
	public void EveryDealCostsLessThanItsSlotsInTheShop()
	{
		var plant1 = Discount.SLOT_TYPE.PLANT_1; var plant2 = Discount.SLOT_TYPE.PLANT_2;
		// a runs over plant indexes 0 to 6, p over power-ups 0 to 2 and c over coin packs 0 to 2.
		// PARTIAL takes one PLANT_2 slot, COMPLETE takes PLANT_1 and PLANT_2 of the same plant,
		// PACK takes PLANT_2 with a POWER_UP, and GROUP takes PLANT_2 of two plants. The check b
		// != a keeps a plant from being grouped with itself.
		for (int a = 0; a < 7; a++) {
			Assert.InRange(Saving(Discount.TYPE.PARTIAL, Slot(plant2, a)), 1, 99);
			Assert.InRange(Saving(Discount.TYPE.COMPLETE, Slot(plant1, a), Slot(plant2, a)), 1, 99);
			for (int p = 0; p < 3; p++) Assert.InRange(Saving(Discount.TYPE.PACK, Slot(plant2, a), Slot(Discount.SLOT_TYPE.POWER_UP, p)), 1, 99);
			for (int b = 0; b < 7; b++) if (b != a) Assert.InRange(Saving(Discount.TYPE.GROUP, Slot(plant2, a), Slot(plant2, b)), 1, 99);
		}
		for (int c = 0; c < 3; c++) Assert.InRange(Saving(Discount.TYPE.COINS, Slot(Discount.SLOT_TYPE.COINS, c)), 1, 99);
	}
}
