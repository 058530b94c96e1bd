using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MenuRulesTests
{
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
		Assert.False(covered.gameObject.activeSelf);
		Assert.Same(top, BaseMenu.activePopupMenu);

		// Back (Escape) closes the top popup only, once a frame.
		Engine.SetKeyDown(KeyCode.Escape);
		Engine.Step();
		Assert.False(top.gameObject.activeSelf);
		Assert.True(covered.gameObject.activeSelf);
		Assert.Same(covered, BaseMenu.activePopupMenu);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Same(screen, BaseMenu.activeMenu);

		covered.ClickBackButton();
		Assert.Null(BaseMenu.activePopupMenu);
		Assert.True(screen.gameObject.activeSelf);
	}
}
