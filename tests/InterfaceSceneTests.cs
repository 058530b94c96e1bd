using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The "interface" scene driven by typed lines through the host (logo, tap, then scene 1) and the
/// scripts' own handlers. Upgrade and APvDZ_Progress keep their state in statics, so each test resets them.
/// </summary>
public class InterfaceSceneTests : IDisposable
{
	readonly List<string> _lines = new List<string>();
	readonly string _prefs = Path.GetTempFileName();

	public InterfaceSceneTests() { Engine.Output += _lines.Add; }

	/// <summary>The promo-code stand-in keeps used codes between runs; each run of the tests keeps its own.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void KeepUsedPromoCodesApart() { Environment.SetEnvironmentVariable("APVDZ_PROMO_USED", Path.GetTempFileName()); }

	public void Dispose()
	{
		Engine.Output -= _lines.Add;
		MenuController.startMenuIndex = 0;
		LevelSelectMenu.needMove = false;
	}

	/// <summary>A fresh player (setup adds saved progress) who has passed the logos to the main menu.</summary>
	void Start(Action setup = null)
	{
		Host.Start(_prefs, 1);
		// Hot deals are kept in a static list that earlier tests' levels may have filled (using one pays it).
		Discount.StartNext();
		while (Discount.list.Length > 0) Discount.Use(0);
		Discount.isNew = false;
		// So is the map's walk that a first win elsewhere leaves pending.
		LevelSelectMenu.needMove = false;
		Upgrade.Reset();
		Upgrade.SetMaxLifes();
		APvDZ_Progress.Reset();
		APvDZ_Progress.newAchievements.Clear();
		CameraHorFOV.needAnim = false;
		AMAlerts.open = null;
		if (setup != null) setup();
		Do("frames 10", "tap 300 300", "frames 250");
		Assert.Equal("interface", Host.Scene);
		Assert.IsType<MainMenu>(BaseMenu.activeMenu);
	}

	static void Do(params string[] lines) { foreach (string line in lines) Host.Command(line); }

	/// <summary>Frames until the condition holds (a server's answer comes in real time).</summary>
	static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++) { Host.Command("frames 1"); Thread.Sleep(10); }
		Assert.True(condition());
	}

	static string Popup { get { return BaseMenu.activePopupMenu != null ? BaseMenu.activePopupMenu.name : null; } }
	static T Menu<T>() where T : BaseMenu { return MenuController.GetMenu<T>(); }
	static string Caption(WaitMenu w) { return w.caption.text; }
	static void Scores(int location, int from, int to, int points) { for (int i = from; i < to; i++) PlayerPrefs.SetInt("points_" + location + "_" + i, points); }

	[Fact]
	public void MainMenuPlaysSoundShopAchievementsFacebookAndPromoCodes()
	{
		Start();
		Do("press MainMenu.ToggleSound false");
		Assert.False(SoundMusic.isOnSound);
		Assert.Equal(0f, AudioListener.volume);
		// The choice stands in the next run.
		PlayerPrefs.Save();
		Host.Start(_prefs, 1);
		Do("frames 10", "tap 300 300", "frames 250");
		Assert.False(Menu<MainMenu>().toggleSoundButton.isOn);
		Assert.Equal(0f, AudioListener.volume);
		Do("press MainMenu.ToggleSound true");
		Assert.True(SoundMusic.isOnSound);
		Assert.Equal(1f, AudioListener.volume);
		Do("press MainMenu.OpenShop");
		Assert.IsType<ShopMenu>(BaseMenu.activeMenu);
		Do("key Escape", "press MainMenu.OpenSocial");
		Assert.IsType<AchievementsMenu>(BaseMenu.activeMenu);
		Do("key Escape");

		// Facebook: the sign-in stand-in refuses, the menu goes back offline.
		Do("press MainMenu.FacebookLoginLogout", "frames 5");
		Assert.Contains("OnFBChangeState CONNECTING", _lines);
		Assert.Equal(RequestsServer.STATE.OFFLINE, RequestsServer.Instance.state);
		Assert.True(Menu<MainMenu>().fbButton.interactable);

		// A good promo code adds its coins once; an empty one only shows the alert.
		int coins = Upgrade.GetCoins();
		Do("press MainMenu.EnterPromoCode");
		Assert.Equal("WaitMenu", Popup);
		Do("prompt ZOMBIE500");
		Until(() => AMAlerts.open != null);
		Assert.Contains("500 coins richer", AMAlerts.open[1]);
		Assert.Equal(coins + 500, Upgrade.GetCoins());
		Assert.Equal(coins + 500, PlayerPrefs.GetInt("coins"));
		Do("alert 1");
		Assert.Null(Popup);
		// The server keeps the used codes: in a later run too.
		PromoServer.Start();
		Do("press MainMenu.EnterPromoCode", "prompt ZOMBIE500");
		Until(() => AMAlerts.open != null);
		Do("alert 1", "press MainMenu.EnterPromoCode", "prompt");
		Assert.Equal("Didn't you forget to enter something?", AMAlerts.open[1]);
		Do("alert 1");
		Assert.Equal(coins + 500, Upgrade.GetCoins());

		// Later runs of Play open the map; the first one the intro level.
		PlayerPrefs.SetInt("was_intro", 1);
		Do("press MainMenu.Play");
		Assert.IsType<LevelSelectMenu>(BaseMenu.activeMenu);
		Do("key Escape");
		PlayerPrefs.DeleteKey("was_intro");
		Do("press MainMenu.Play", "frames 2");
		Assert.Contains("load scene 02_back_3", _lines);
	}

	[Fact]
	public void MainMenuStartedTwiceLeavesNoHandlerOnceItsSceneIsLeft()
	{
		Start();
		MainMenu first = Menu<MainMenu>();
		// A process's first main menu runs Start from its Awake, and the engine runs it again.
		first.Start();
		Do("load interface", "frames 2");
		Assert.DoesNotContain(Upgrade.onChangeCoins.GetInvocationList(), d => ReferenceEquals(d.Target, first));
		Assert.DoesNotContain(RequestsServer.Instance.onChangeState.GetInvocationList(), d => ReferenceEquals(d.Target, first));
	}

	/// <summary>The level in play is won (as its last enemy would end it), then the result's NextLevel brings the map.</summary>
	void WinAndGoOn()
	{
		Do("frames 2");
		GameLogic.GameOver(true);
		Do("frames 200");
		if (BaseMenu.activePopupMenu is AchievementsNewWindow) Do("press AchievementsNewWindow.ClickBackButton", "frames 100");
		Do("press WinLoseMenu.NextLevel");
		// A shop offer may come first; closing it goes on.
		if (Popup == "ProposalMenu") Do("press WaitMenu.ClickClose");
		Do("frames 300");
	}

	[Fact]
	public void MapShowsProgressLivesUnlocksLocationsAndStartsALevel()
	{
		Start(() => {
			PlayerPrefs.SetInt("was_intro", 1);
			PlayerPrefs.SetInt("points_0_0", 30000);
			PlayerPrefs.SetInt("points_0_1", 18400);
			PlayerPrefs.SetInt("points_0_2", 18200);
			PlayerPrefs.SetInt("points_0_3", 100);
		});
		Do("press MainMenu.Play", "frames 2");
		LevelSelectMenu map = Menu<LevelSelectMenu>();
		Assert.Same(map, BaseMenu.activeMenu);
		int[] stars = new int[6];
		for (int i = 0; i < 6; i++) foreach (Image s in map.buttons[i].stars) if (s.gameObject.activeInHierarchy) stars[i]++;
		Assert.Equal(new[] { 3, 2, 1, 0, 0, 0 }, stars);
		Assert.True(map.buttons[4].back.interactable);
		Assert.False(map.buttons[5].back.interactable);
		Assert.Equal(4, GameLogic.levelLocationNumber);

		// Lives and the refill timer.
		HealthBar bar = map.GetComponentInChildren<HealthBar>();
		Assert.Equal("MAX", bar.timer.text);
		Upgrade.SpendLife();
		Do("frames 1");
		Assert.Equal(CONST.MAX_LIFE_COUNT - 1, Upgrade.GetLifes());
		Assert.Matches("^(29:5[0-9]|30:00)$", bar.timer.text);

		// A level button opens its briefing; with no lives its Play offers a refill for 2 medals.
		Do("press LevelSelectMenu.PlayLevel 3");
		Assert.Equal("BriefingMenu", Popup);
		Assert.Equal("Mission 4", Menu<BriefingMenu>().caption.text);
		for (int i = 0; i < CONST.MAX_LIFE_COUNT; i++) Upgrade.SpendLife();
		Upgrade.AddMedals(2);
		Do("press BriefingMenu.Play");
		Assert.Equal("HealthMenu", Popup);
		Do("press WaitMenu.ClickAccept", "frames 1");
		Assert.Equal(0, Upgrade.GetMedals());
		Assert.Equal(CONST.MAX_LIFE_COUNT, Upgrade.GetLifes());
		Assert.Contains("load scene 02_back_0", _lines);

		// A replayed win goes back to the map as it was; a level's first win walks the marker on and opens the next briefing.
		WinAndGoOn();
		Assert.Same(Menu<LevelSelectMenu>(), BaseMenu.activeMenu);
		Assert.Null(Popup);
		Do("press LevelSelectMenu.PlayLevel 4", "press BriefingMenu.Play");
		WinAndGoOn();
		Assert.Equal("BriefingMenu", Popup);
		Assert.Equal("Mission 6", Menu<BriefingMenu>().caption.text);

		// Location 2 opens by stars (all of location 1 at 3 stars); location 3 is bought for coins.
		Scores(0, 0, 30, 30000);
		Scores(1, 0, 30, 100);
		MenuController.startMenuIndex = 2;
		Do("load interface", "frames 2");
		map = Menu<LevelSelectMenu>();
		Assert.Same(map, BaseMenu.activeMenu);
		Assert.True(Upgrade.WasLocationUnlocked(1));
		Assert.False(Upgrade.WasLocationUnlocked(2));
		Assert.True(map.locationLocks[2].unlockButton.activeInHierarchy);
		Do("press LevelSelectMenu.OpenLocation 2");
		Assert.Equal("OpenLocationWindow", Popup);
		Do("press WaitMenu.ClickAccept");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), Caption(Menu<LevelSelectMenu>().waitMenu));
		Do("press WaitMenu.ClickClose");
		int coins = Upgrade.GetCoins();
		Upgrade.AddCoins(CONST.PRICE_SPEC[8]);
		Do("press LevelSelectMenu.OpenLocation 2", "press WaitMenu.ClickAccept");
		Assert.True(Upgrade.WasLocationUnlocked(2));
		Assert.Equal(coins, Upgrade.GetCoins());

		// Mission 90's first win ends the story: the final scene.
		Scores(1, 0, 30, 30000);
		Scores(2, 0, 29, 30000);
		// The opened location's walk ends in the briefing of the first level not won.
		Do("load interface", "frames 200");
		Assert.Equal("Mission 90", Menu<BriefingMenu>().caption.text);
		Do("press BriefingMenu.Play");
		WinAndGoOn();
		Assert.Contains("load scene 05_final", _lines);

		// A location-4 level's first win brings the final scene itself; the map then opens as it was.
		MenuController.startMenuIndex = 2;
		Do("load interface", "frames 2", "press LevelSelectMenu.PlayLevel 90", "press BriefingMenu.Play", "frames 2");
		GameLogic.GameOver(true);
		Do("frames 700", "press MainMenu.Play", "frames 300");
		Assert.Null(Popup);
		Assert.Same(Menu<LevelSelectMenu>(), BaseMenu.activeMenu);
	}

	[Fact]
	public void ShopSellsForCoinsAndRealMoneyStaysUnpaid()
	{
		Start(() => Scores(0, 0, 24, 30000));
		ShopMenu shop = Menu<ShopMenu>();
		// Enough for the sunflower's first upgrade and the cheapest power-up, and 200 left.
		Upgrade.AddCoins(CONST.PRICE_PLANT[0] + CONST.PRICE_SPEC[0] + 200);
		Do("press MainMenu.OpenShop");
		Assert.True(shop.shopPlantsTab.gameObject.activeInHierarchy);
		Assert.Equal("2", shop.upgradeCount.text);

		// A plant upgrade and a power-up pack for coins, saved; too few coins shows the offer.
		Do("press ShopMenu.BuyPlant 0");
		Assert.Equal(1, Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER));
		Assert.Equal(1, PlayerPrefs.GetInt("upgrade_SUNFLOWER"));
		Assert.Equal("SuccessMenu", Popup);
		Assert.Equal((CONST.PRICE_SPEC[0] + 200).ToString(), shop.coinsCount.text);
		Do("press SuccessMenu.ClickClose", "press ShopMenu.OpenTab 1", "press ShopMenu.BuyPowerup 0");
		Assert.Equal(200, PlayerPrefs.GetInt("coins"));
		Assert.Equal("200", shop.coinsCount.text);
		Assert.False(shop.upgradeCount.transform.parent.gameObject.activeSelf);
		Assert.Equal(CONST.POWERUP_ADD_COUNT[2 * 7], Upgrade.GetSpec(2));
		Do("press SuccessMenu.ClickClose", "press ShopMenu.BuyPowerup 1");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), Caption(shop.waitMenu));
		// Its Accept buys the coin pack it names through the billing stand-in: unpaid, and closing goes back to the tab.
		Do("press WaitMenu.ClickAccept", "frames 2");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), Caption(shop.waitMenu));
		Do("press WaitMenu.ClickClose");
		Assert.Null(Popup);
		Assert.True(shop.shopPowerupsTab.gameObject.activeInHierarchy);
		Assert.Equal(200, Upgrade.GetCoins());

		// Coins, medals, double coins and restore through the billing stand-in: unpaid, nothing granted.
		Do("press ShopMenu.OpenTab 2", "press ShopMenu.BuyCoins 1", "frames 2");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), Caption(shop.waitMenu));
		Do("press WaitMenu.ClickClose", "press ShopMenu.OpenTab 3", "press ShopMenu.BuyMedals 0", "frames 2");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), shop.waitMenu.description.text);
		Do("press WaitMenu.ClickClose");
		shop.OpenTab(5);
		Do("press ShopMenu.BuyDoubleCoins", "frames 2", "press WaitMenu.ClickClose", "press ShopMenu.OpenTab 2", "press ShopMenu.Restore");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), Caption(shop.waitMenu));
		Do("press WaitMenu.ClickClose");
		Assert.Null(Popup);
		Assert.Equal(200, Upgrade.GetCoins());
		Assert.Equal(0, Upgrade.GetMedals());
		Assert.False(Upgrade.doubleCoins);

		// Free coins: no ad, no Facebook like, no Twitter follow.
		Do("press ShopMenu.OpenTab 4", "press ShopMenu.GetFreeCoins");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.ADS_NO_DATA), shop.waitMenu.description.text);
		Do("press WaitMenu.ClickClose", "press ShopMenu.LikeFB", "frames 5", "press ShopMenu.FollowTW", "frames 5");
		Assert.Equal(200, Upgrade.GetCoins());
		Assert.False(PlayerPrefs.HasKey("apvdz_fb_like"));

		// A pack the store grants (the stand-in's test call) adds its coins and completes the upgrade.
		int price = CONST.PRICE_PLANT[8 + (int)UPGRADE_ENTITY.SUNFLOWER], coins = Math.Max(0, price - CONST.PRICE_COINS[0]);
		Upgrade.SpendCoins(Upgrade.GetCoins());
		Upgrade.AddCoins(coins);
		com.amazon.device.iap.cpt.AmazonIapV2Impl.TestSucceedNext(APvDZ_Platform.prefix + ".gorstkamonet");
		Do("press ShopMenu.OpenTab 0", "press ShopMenu.BuyPlant 0", "press WaitMenu.ClickAccept", "frames 2");
		Assert.Equal(2, Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER));
		Assert.Equal(coins + CONST.PRICE_COINS[0] - price, Upgrade.GetCoins());
		Assert.Equal("SuccessMenu", Popup);
		Do("press SuccessMenu.ClickClose");

		Do("press ShopMenu.ResetProgress");
		Assert.Equal(0, Upgrade.GetCoins());
		Assert.False(PlayerPrefs.HasKey("points_0_0"));
	}

	[Fact]
	public void SalesTabOffersTheFertilizersOnceTheGasStationLevelHasPoints()
	{
		Start();
		ShopMenu shop = Menu<ShopMenu>();
		ShopPowerupsSlot fertilizers = shop.shopSalesTab.slots[1];
		Do("press MainMenu.OpenShop");
		shop.OpenTab(5);
		Assert.False(fertilizers.gameObject.activeSelf);
		PlayerPrefs.SetInt("points_0_2", 100);
		Do("key Escape", "press MainMenu.OpenShop");
		shop.OpenTab(5);
		Assert.True(fertilizers.gameObject.activeInHierarchy && fertilizers.toDisable[1].activeInHierarchy);
		Assert.True(fertilizers.GetComponent<ButtonOnlyLeft>().interactable);
		Assert.Same(shop.shopSalesTab.backSprites[0], fertilizers.back.sprite);
	}

	[Fact]
	public void HotDealsComeAfterWinsAndLossesAndBuyingThemStaysUnpaid()
	{
		Start(() => PlayerPrefs.SetInt("was_intro", 1));
		PlayerPrefs.SetInt("points_0_0", 30000);

		// A loss makes one; after a won level the map's walk ends in it, and Back goes on to the briefing.
		Assert.True(Discount.Add(false, 0));
		LevelSelectMenu.needMove = true;
		Do("press MainMenu.Play", "frames 100");
		Assert.Equal("HotDealMenu", Popup);
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_CAPTION), Menu<HotDealMenu>().caption.text);
		Do("key Escape");
		Assert.Equal("BriefingMenu", Popup);
		Do("key Escape", "key Escape");

		// Every 14th win makes one; the map opens it at once.
		for (int i = 1; i < 14; i++) Assert.False(Discount.Add(true, 0));
		Assert.True(Discount.Add(true, 0));
		Do("press MainMenu.Play", "frames 1");
		Assert.Equal("HotDealMenu", Popup);
		int coins = Upgrade.GetCoins();
		Do("press HotDealMenu.Buy", "frames 2");
		Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), Caption(Menu<HotDealMenu>().waitMenu));
		Do("press WaitMenu.ClickClose");
		Assert.Equal("HotDealMenu", Popup);
		Assert.Equal(2, Discount.list.Length);
		Assert.Equal(coins, Upgrade.GetCoins());
		Do("key Escape", "press LevelSelectMenu.OpenHotDeal 0");
		Assert.Equal("HotDealMenu", Popup);
	}

	[Fact]
	public void AchievementsListProgressPayOnceAndPostsAreRefused()
	{
		Start();
		int coins = Upgrade.GetCoins();
		Assert.True(APvDZ_Progress.UnlockAchievement(ACHIEVEMENT.POLKAN, 50f));
		Assert.True(APvDZ_Progress.UnlockAchievement(ACHIEVEMENT.TOMATO));
		Assert.False(APvDZ_Progress.UnlockAchievement(ACHIEVEMENT.TOMATO));
		Assert.Equal(coins + CONST.COINS_ACHIEVEMENT[(int)ACHIEVEMENT.TOMATO], Upgrade.GetCoins());
		Assert.Equal(new List<int> { (int)ACHIEVEMENT.TOMATO }, APvDZ_Progress.newAchievements);

		// The post buttons' requests: the social stand-ins refuse them.
		bool? facebook = null, twitter = null;
		RequestsServer.Instance.FaceBookWallPost("done", "a.png", "link", r => facebook = r);
		RequestsServer.Instance.TwitterWallPost("done", "a.png", "link", r => twitter = r);
		Until(() => facebook != null && twitter != null);
		Assert.False(facebook.Value || twitter.Value);

		Do("press MainMenu.OpenSocial");
		AchievementsMenu list = Menu<AchievementsMenu>();
		Assert.Equal("100%", list.slots[(int)ACHIEVEMENT.TOMATO].progress.text);
		Assert.Equal("50%", list.slots[(int)ACHIEVEMENT.POLKAN].progress.text);
		Assert.Equal("0%", list.slots[(int)ACHIEVEMENT.LAST_HERO].progress.text);
		Assert.False(list.slots[(int)ACHIEVEMENT.TOMATO].facebook.activeSelf);
	}

	[Fact]
	public void TwitterLoginForAFollowGoesOnWithTheFollowNotAPost()
	{
		Start();
		List<string> urls = new List<string>();
		Func<string, string> rewrite = WWW.UrlRewrite;
		WWW.UrlRewrite = u => { urls.Add(u); return rewrite(u); };
		bool? followed = null;
		RequestsServer.Instance.CheckTwitterFollow(r => followed = r);
		// The player logs in through the dialog (the stand-in's dialog never does): a post would fetch its picture first.
		((Action<string>)typeof(TwitterManager).GetField("loginSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))("player");
		WWW.UrlRewrite = rewrite;
		Until(() => followed != null);
		Assert.Empty(urls);
	}

	[Fact]
	public void BackClosesTheTopPopupOrGoesBackAMenu()
	{
		Start(() => { PlayerPrefs.SetInt("was_intro", 1); PlayerPrefs.SetInt("points_0_0", 30000); });
		Do("key Escape");
		Assert.IsType<MainMenu>(BaseMenu.activeMenu);
		// The device's prompt takes Back: it is cancelled, and the alert closes the wait popup.
		Do("press MainMenu.EnterPromoCode", "key Escape");
		Assert.NotNull(AMAlerts.open);
		Do("alert 1");
		Assert.Null(Popup);
		Do("press MainMenu.OpenSocial", "key Escape");
		Assert.IsType<MainMenu>(BaseMenu.activeMenu);

		Do("press MainMenu.Play", "press LevelSelectMenu.PlayLevel 1", "key Escape");
		Assert.Null(Popup);
		Assert.IsType<LevelSelectMenu>(BaseMenu.activeMenu);
		Do("press LevelSelectMenu.OpenShop 2", "press ShopMenu.BuyCoins 0", "frames 2", "key Escape");
		Assert.Null(Popup);
		Assert.IsType<ShopMenu>(BaseMenu.activeMenu);
		Do("press ShopMenu.OpenTab 0", "press ShopMenu.BuyPlant 0", "key Escape");
		Assert.Null(Popup);
		Do("key Escape");
		Assert.IsType<LevelSelectMenu>(BaseMenu.activeMenu);
		Do("key Escape");
		Assert.IsType<MainMenu>(BaseMenu.activeMenu);
		Do("press MainMenu.OpenShop", "key Escape");
		Assert.IsType<MainMenu>(BaseMenu.activeMenu);
	}
}
