/*
 * Builds the interface scene as a tree of GameObjects and sets every menu field and button
 * listener its menus read, so that Host's typed commands can drive it. Build makes the shared
 * popups first, then each menu, and hands those popups to every menu that opens them. Buttons come
 * from Btn, which names each one "method arg"; Host.Press finds a button by its onClick target
 * and, when an argument is typed, by that name. Once the tree is complete, MenuController gets its
 * menus list and SceneKit.Fill runs over the canvas. Build then registers a per-frame watch and
 * the Show callback with Host, and both read this scene's state after it loads.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 1, "interface", as its scene file holds it: under "Canvas" the main menu, the map (120 level
/// buttons, flags, locks, avatars), the briefing, the shop with its six tabs, achievements, hot deals
/// and the popups; MenuController opens menus[startMenuIndex] (0 main, 2 map). Buttons call the
/// handlers a scene's buttons call; `press Type.Method arg` picks the one wired with that argument.
/// </summary>
public static class InterfaceScene
{
	/// <summary>
	/// Host.Load runs this between Engine.BeginScene and Engine.EndScene each time "interface" (or
	/// scene 1) loads. Every menu is built inactive by Menu, so nothing shows until MenuController
	/// opens one.
	/// </summary>
	public static void Build()
	{
		Obj("Main Camera", null, typeof(Camera));
		// MenuController's menus array is set only near the end of Build, once all three menus it
		// lists exist.
		Transform canvas = UI("Canvas", null, typeof(Canvas), typeof(CanvasScalerAM), typeof(MenuController)).transform;

		// The popups the menus share; each WaitMenu field is wired by hand (there are several).
		WaitMenu wait = Wait<WaitMenu>("WaitMenu", canvas, -1, -1);
		// Rows 76 and 77 give HealthMenu a localized caption and text. The other three popups pass
		// -1, so Label adds no LocalizedUIText and their texts stay empty until a menu fills them.
		WaitMenu health = Wait<WaitMenu>("HealthMenu", canvas, 76, 77);
		WaitMenu openLocation = Wait<WaitMenu>("OpenLocationWindow", canvas, -1, -1);
		SuccessMenu success = Wait<SuccessMenu>("SuccessMenu", canvas, -1, -1);
		// These asset counts differ from the play scene's SuccessMenu, which loads 9 powerups, 8
		// coins and "plant_icon" sprites. Each scene builds its own copy, so changing one count
		// does not change the other.
		success.plantIcons = Images(success.transform, "plant", 3);
		success.powerupsSprites = Assets<Sprite>("powerup", 7);
		success.coinsSprites = Assets<Sprite>("coins", 6);
		success.medalsSprites = Assets<Sprite>("medals", 3);
		success.backPlantIconSprites = Assets<Sprite>("plant_back", 3);
		success.frontPlantIconSprites = Assets<Sprite>("plant_front", 3);
		success.plantIconSprites = Assets<Sprite>("plant", 9);
		// The loading screen is a full menu (popup false), but it is only handed to other menus
		// and is never put in MenuController's list.
		BaseMenu loading = Menu<BaseMenu>("LoadingMenu", canvas, false);
		Label(loading.transform, "Loading", 114);
		BaseMenu info = Menu<BaseMenu>("InfoMenu", canvas, true);
		// ExitMenu is a popup with one button, wired to its own ClickBackButton.
		ExitMenu exit = Menu<ExitMenu>("ExitMenu", canvas, true);
		Label(exit.transform, "caption", 60);
		Label(exit.transform, "description", 61);
		Buttons(exit, "Exit", "ClickBackButton");

		// Main menu.
		MainMenu main = Menu<MainMenu>("MainMenu", canvas, false);
		// `press MainMenu.OpenShop` matches any active button whose onClick targets
		// MainMenu.OpenShop, because Press checks the button's name only when an argument is
		// typed.
		Buttons(main, "Play", "OpenSocial", "OpenShop", "EnterPromoCode", "OpenInfo");
		// The menu keeps the button's GameObject rather than the Button, so it can only show or
		// hide it.
		main.exitButton = Button(main, "ExitPrompt").gameObject;
		main.fbButton = Btn<ButtonOnlyLeft>(main.transform, main, "FacebookLoginLogout");
		main.toggleSoundButton = SceneKit.SoundToggle(main);
		main.shopCount = Badge(main.transform, "ShopBadge");
		// The three social icons are plain objects with no components passed to UI.
		main.socialIcons = new[] { UI("Social 0", main.transform), UI("Social 1", main.transform), UI("Social 2", main.transform) };
		main.loadingMenu = loading;
		main.infoMenu = info;
		main.waitMenu = wait;

		// The map: level buttons laid left to right, bosses, friends, flags and location locks.
		LevelSelectMenu map = Menu<LevelSelectMenu>("LevelSelectMenu", canvas, false);
		Buttons(map, "ClickBackButton");
		// Four shop shortcuts, each opening a different tab. Btn names them "OpenShop 0",
		// "OpenShop 2", "OpenShop 3" and "OpenShop 5", so `press LevelSelectMenu.OpenShop 3` picks
		// the one for the Medals tab (tabs[3] below).
		foreach (int tab in new[] { 0, 2, 3, 5 }) Btn<Button>(map.transform, map, "OpenShop", tab);
		map.shopCount = Badge(map.transform, "ShopBadge");
		map.buttonIcons = new Image[2];
		// Each hot-deal button gets an Image child "icon", which becomes buttonIcons[i]; the
		// button itself calls OpenHotDeal(i).
		for (int i = 0; i < 2; i++) map.buttonIcons[i] = UI<Image>("icon", Btn<Button>(map.transform, map, "OpenHotDeal", i).transform);
		map.buttonIconSprites = Assets<Sprite>("hot_deal", 5);
		map.buttonBackSprites = Assets<Sprite>("level_back", 2);
		map.healthMenu = health;
		map.waitMenu = wait;
		map.openLocationWindow = openLocation;
		HealthBar bar = UI<HealthBar>("HealthBar", map.transform);
		// One heart image per possible life, so the bar's length follows CONST.MAX_LIFE_COUNT.
		bar.hearts = Images(bar.transform, "heart", CONST.MAX_LIFE_COUNT);
		bar.noLifes = new[] { UI("NoLives", bar.transform) };
		bar.isLifes = new[] { UI("Lives", bar.transform) };
		bar.showTimers = new[] { UI("TimerShown", bar.transform) };
		GameObject content = UI("Map", map.transform, typeof(ScrollRect));
		map.mapScroll = content.GetComponent<ScrollRect>();
		// 120 buttons, four locations of 30 levels each. This is the same split the flag loop
		// below uses with i / 30 and i % 30.
		map.buttons = new LevelButtonNew[120];
		for (int i = 0; i < 120; i++) {
			LevelButtonNew b = UI<LevelButtonNew>("Level " + (i + 1), content.transform);
			// The x anchor is (i + 0.5) / 160. Level 1 sits at 0.003125 and level 120 at 0.746875,
			// so the buttons are evenly spaced across the left three quarters of the map and
			// centred vertically.
			Rect(b).anchorMin = Rect(b).anchorMax = new Vector2((i + 0.5f) / 160f, 0.5f);
			b.index = i;
			b.inTangent = Rect(UI("in", b.transform));
			b.outTangent = Rect(UI("out", b.transform));
			// PlayLevel takes the zero-based index, so `press LevelSelectMenu.PlayLevel 0` plays
			// level 1. Show lists a level only while this button is interactable.
			b.back = Btn<ButtonOnlyLeft>(b.transform, map, "PlayLevel", i);
			b.stars = new Image[3];
			// Each star Image sits under its own "star N" holder. Show counts a star when the
			// Image's own object is activeSelf, whatever the holder's state.
			for (int s = 0; s < 3; s++) b.stars[s] = UI<Image>("star", UI("star " + (s + 1), b.transform).transform);
			b.number = UI<Text>("level", b.transform);
			// The label is 1-based while index and PlayLevel stay 0-based.
			b.number.text = (i + 1).ToString();
			map.buttons[i] = b;
		}
		map.bossAvatars = new RectTransform[5];
		// Five boss avatars, all placed inside the scrolling map content.
		for (int i = 0; i < 5; i++) map.bossAvatars[i] = Rect(UI("Boss " + i, content.transform));
		FriendAvatar friend = UI<FriendAvatar>("Friend", UI("Friends", content.transform).transform);
		friend.rectTransform = Rect(friend);
		map.friendAvatars = new[] { friend };
		map.myAvatar = UI<RawImage>("MyAvatar", content.transform);
		// Flags: one child per Briefing icon (the sibling index names it), set on the levels that bring something new.
		map.flags = UI<Flags>("Flags", content.transform);
		// One flag object per Briefing texture name. Levels that share the same desk object share
		// the same flag GameObject.
		GameObject[] flags = new GameObject[Briefing.TEXTURE_NAMES.Length];
		for (int i = 0; i < flags.Length; i++) flags[i] = UI(Briefing.TEXTURE_NAMES[i], map.flags.transform);
		// These are the Flags component's own arrays, not copies, so writing into byLocation fills
		// map.flags. Each array must already hold at least 30 entries.
		GameObject[][] byLocation = { map.flags.location1, map.flags.location2, map.flags.location3, map.flags.location4 };
		// Level index i is location i / 30, slot i % 30; for example, i = 45 is location 1, slot
		// 15. Only briefings with a lecturer of 0 or more get a flag, chosen by the first
		// lecture's deskObject; other slots keep whatever Flags holds.
		for (int i = 0; i < 120; i++)
			if (AllBriefing.list[i / 30, i % 30].lecturer >= 0) byLocation[i / 30][i % 30] = flags[(int)AllBriefing.list[i / 30, i % 30].lectures[0].deskObject];
		// Entry 0 is an empty LocationLock with no balloon, label or button. Only locations 2 to 4
		// (l = 1..3) get lock objects.
		map.locationLocks = new LevelSelectMenu.LocationLock[4];
		map.locationLocks[0] = new LevelSelectMenu.LocationLock();
		for (int l = 1; l < 4; l++) {
			// The balloon carries the lock: its star count and the unlock button.
			Transform t = UI("Location " + (l + 1), content.transform).transform, balloon = UI("Balloon", t).transform;
			// The unlock button calls OpenLocation(l) and is named "OpenLocation l", so `press
			// LevelSelectMenu.OpenLocation 1` targets location 2's balloon.
			map.locationLocks[l] = new LevelSelectMenu.LocationLock {
				starLabels = UI<Text>("Location " + (l + 1) + " stars", balloon),
				unlockButton = Btn<Button>(balloon, map, "OpenLocation", l).gameObject,
				baloon = Rect(balloon),
				dark = UI<RawImage>("Dark", t)
			};
		}
		// The world map is a scene root outside the canvas, tiled from 24 materials.
		LocationMapNew world = Obj("LocationMap", null, typeof(LocationMapNew)).GetComponent<LocationMapNew>();
		world.mapMaterials = new Material[24];
		world.mapTransforms = new Transform[24];
		world.decorTransforms = new Transform[0];
		for (int i = 0; i < 24; i++) {
			world.mapMaterials[i] = (Material)Asset(typeof(Material), "map_" + i.ToString("00"));
			world.mapTransforms[i] = Obj("map_" + i.ToString("00"), world.transform).transform;
			// Tiles are 10.24 apart along x, so map_23 sits at 235.52.
			world.mapTransforms[i].localPosition = new Vector3(i * 10.24f, 0, 0);
		}
		// The map is deactivated after its tiles are attached, so the tiles are inactive along
		// with it.
		world.gameObject.SetActive(false);

		// Briefing, with the friends' table (FBMenu hides itself at its start).
		BriefingMenu briefing = Menu<BriefingMenu>("BriefingMenu", canvas, true);
		// The briefing is a popup and shares the loading, health and wait popups built above.
		Buttons(briefing, "Play", "ClickBackButton");
		briefing.missionLecturers = new[] { UI("Lecturer 0", briefing.transform), UI("Lecturer 1", briefing.transform) };
		briefing.loadingMenu = loading;
		briefing.healthMenu = health;
		briefing.waitMenu = wait;
		// FBMenu is made with UI rather than Menu, so Build neither deactivates it nor sets its
		// popup flag.
		FBMenu fb = UI<FBMenu>("FBMenu", canvas);
		Buttons(fb, "Connect", "Invite");
		fb.slots = new FBMenuSlot[4];
		for (int i = 0; i < 4; i++) fb.slots[i] = UI<FBMenuSlot>("Friend " + i, fb.transform);
		// Three state objects, in this order: offline, connecting, online.
		fb.stateObjects = new[] { UI("Offline", fb.transform), UI("Connecting", fb.transform), UI("Online", fb.transform) };

		// Shop: six tabs (page + its tab button's highlight), page 0 shown as the scene has it.
		ShopMenu shop = Menu<ShopMenu>("ShopMenu", canvas, false);
		// The shop's back button and ResetProgress are both wired with no argument.
		Buttons(shop, "ClickBackButton", "ResetProgress");
		shop.waitMenu = wait;
		shop.successMenu = success;
		shop.upgradeCount = Badge(shop.transform, "PlantsBadge");
		shop.powerupCount = Badge(shop.transform, "PowerupsBadge");
		shop.saleCount = Badge(shop.transform, "SalesBadge");
		// tabs and tabTypes are parallel arrays. FreeCoins (index 4) reuses ShopCoinsTab, so two
		// pages carry the same component type.
		string[] tabs = { "Plants", "Powerups", "Coins", "Medals", "FreeCoins", "Sales" };
		Type[] tabTypes = { typeof(ShopPlantsTab), typeof(ShopPowerupsTab), typeof(ShopCoinsTab), typeof(ShopMedalsTab), typeof(ShopCoinsTab), typeof(ShopSalesTab) };
		shop.tabGameObjects = new ShopMenu.TabList[6];
		shop.tabContainers = new RectTransform[6];
		shop.scrollRects = new ScrollRect[6];
		GameObject[] pages = new GameObject[6];
		for (int t = 0; t < 6; t++) {
			// The Sales tab (t = 5) is the only ButtonOnlyLeft tab, and the conditional also
			// stores it in salesTabButton. Every tab calls OpenTab(t), so `press ShopMenu.OpenTab
			// 5` opens Sales.
			Button tabButton = t == 5 ? shop.salesTabButton = Btn<ButtonOnlyLeft>(shop.transform, shop, "OpenTab", t) : Btn<Button>(shop.transform, shop, "OpenTab", t);
			pages[t] = UI(tabs[t] + "Tab", shop.transform, typeof(ScrollRect), tabTypes[t]);
			GameObject selected = UI("selected", tabButton.transform);
			// Each TabList pairs the page with its tab button's "selected" child, the two objects
			// shown together for that tab.
			shop.tabGameObjects[t] = new ShopMenu.TabList { list = new[] { pages[t], selected } };
			shop.tabContainers[t] = Rect(pages[t]);
			shop.scrollRects[t] = pages[t].GetComponent<ScrollRect>();
			// Only page 0 and its highlight start active; the other five stay hidden until a tab
			// is opened.
			pages[t].SetActive(t == 0);
			selected.SetActive(t == 0);
		}
		ShopPlantsTab plants = pages[0].GetComponent<ShopPlantsTab>();
		plants.slots = new ShopPlantsSlot[9];
		// Nine plant rows, each with three description lines and a buy button that calls
		// shop.BuyPlant(i).
		for (int i = 0; i < 9; i++) plants.slots[i] = Slot<ShopPlantsSlot>(pages[0].transform, "Plant " + (i + 1), i, 3, shop, "BuyPlant", i);
		plants.backSprites = Assets<Sprite>("slot_back", 2);
		plants.backIconSprites = Assets<Sprite>("plant_back", 3);
		plants.frontIconSprites = Assets<Sprite>("plant_front", 3);
		plants.foldoutSprites = Assets<Sprite>("foldout", 2);
		ShopPowerupsTab powerups = pages[1].GetComponent<ShopPowerupsTab>();
		powerups.slots = new ShopPowerupsSlot[7];
		for (int i = 0; i < 7; i++) powerups.slots[i] = Slot<ShopPowerupsSlot>(pages[1].transform, "Powerup " + (i + 1), i, 2, shop, "BuyPowerup", i);
		powerups.backSprites = Assets<Sprite>("slot_back", 2);
		powerups.foldoutSprites = Assets<Sprite>("foldout", 2);
		// The coins tab is also stored on the shop. Its startIndex tells the tab which SHOP_ITEM
		// its first slot stands for.
		ShopCoinsTab coins = shop.shopCoinsTab = pages[2].GetComponent<ShopCoinsTab>();
		coins.startIndex = SHOP_ITEM.COINS_10;
		coins.slots = new ShopCoinsSlot[6];
		for (int i = 0; i < 6; i++) coins.slots[i] = Slot<ShopCoinsSlot>(pages[2].transform, "Coins " + (i + 1), i, 1, shop, "BuyCoins", i);
		// Restore is moved under the coins page, so it shows and hides with that page.
		Button(shop, "Restore").transform.parent = pages[2].transform;
		ShopMedalsTab medals = pages[3].GetComponent<ShopMedalsTab>();
		medals.slots = new ShopCoinsSlot[3];
		for (int i = 0; i < 3; i++) medals.slots[i] = Slot<ShopCoinsSlot>(pages[3].transform, "Medals " + (i + 1), i, 1, shop, "BuyMedals", i);
		ShopCoinsTab free = shop.shopFreeCoinsTab = pages[4].GetComponent<ShopCoinsTab>();
		free.slots = new ShopCoinsSlot[3];
		string[] freeOffers = { "GetFreeCoins", "LikeFB", "FollowTW" };
		// Free offers pass no argument, so each buy button is named after its method alone, such
		// as "LikeFB", the same as its row.
		for (int i = 0; i < 3; i++) free.slots[i] = Slot<ShopCoinsSlot>(pages[4].transform, freeOffers[i], i, 1, shop, freeOffers[i], null);
		ShopSalesTab sales = pages[5].GetComponent<ShopSalesTab>();
		// HotDealMenu is created before the sales rows, because two of those rows call hot.Show.
		HotDealMenu hot = Menu<HotDealMenu>("HotDealMenu", canvas, true);
		sales.slots = new ShopPowerupsSlot[] {
			Slot<ShopPowerupsSlot>(pages[5].transform, "DoubleCoins", 0, 1, shop, "BuyDoubleCoins", null),
			Slot<ShopPowerupsSlot>(pages[5].transform, "Fertilizers", 1, 3, shop, "BuyPlant", 7),
			Slot<ShopPowerupsSlot>(pages[5].transform, "WateringCan", 2, 3, shop, "BuyPowerup", 6),
			Slot<ShopPlantsSlot>(pages[5].transform, "HotDeal 1", 3, 3, hot, "Show", 0),
			Slot<ShopPlantsSlot>(pages[5].transform, "HotDeal 2", 4, 3, hot, "Show", 1)
		};
		// Each hot-deal row's buy button (toDisable[1], from Slot) gets a second persistent
		// listener. `press HotDealMenu.Buy` matches it with no argument, but `press
		// HotDealMenu.Buy 0` does not, because the button is named "Show 0".
		for (int i = 3; i < 5; i++) sales.slots[i].toDisable[1].GetComponent<Button>().onClick.AddPersistentListener(hot, "Buy");
		sales.backSprites = Assets<Sprite>("slot_back", 2);
		sales.backIconSprites = Assets<Sprite>("plant_back", 3);
		sales.frontIconSprites = Assets<Sprite>("plant_front", 3);
		sales.powerupsSprites = Assets<Sprite>("powerup", 3);
		sales.coinsSprites = Assets<Sprite>("coins", 4);
		sales.backPlantIconSprites = Assets<Sprite>("plant_back", 3);
		sales.frontPlantIconSprites = Assets<Sprite>("plant_front", 3);
		sales.plantIconSprites = Assets<Sprite>("plant", 7);
		sales.foldoutSprites = Assets<Sprite>("foldout", 2);

		// Hot deals: the popup for one offer.
		Buttons(hot, "Buy", "ClickBackButton");
		// Five deal slots, each with three plant images, one coin-or-powerup icon and a text.
		hot.slots = new HotDealMenu.Slot[5];
		for (int i = 0; i < 5; i++) {
			GameObject s = UI("Slot " + i, hot.transform);
			hot.slots[i] = new HotDealMenu.Slot { gameObject = s, plantIcons = Images(s.transform, "plant", 3), coinOrPowerupIcon = UI<Image>("icon", s.transform), description = UI<Text>("Slot " + i + " text", s.transform) };
		}
		hot.waitMenu = wait;
		hot.successMenu = success;
		hot.powerupsSprites = Assets<Sprite>("powerup", 3);
		hot.coinsSprites = Assets<Sprite>("coins", 4);
		hot.backPlantIconSprites = Assets<Sprite>("plant_back", 3);
		hot.frontPlantIconSprites = Assets<Sprite>("plant_front", 3);
		hot.plantIconSprites = Assets<Sprite>("plant", 7);
		hot.bannerSprites = Assets<Sprite>("banner", 5);

		// Achievements: one slot per ACHIEVEMENT.
		AchievementsMenu achievements = Menu<AchievementsMenu>("AchievementsMenu", canvas, false);
		Buttons(achievements, "ClickBackButton");
		// One slot per AchievementDesc entry, so the slot count follows that list's length.
		achievements.slots = new AchievementsMenu.Slot[AchievementDesc.list.Length];
		for (int i = 0; i < achievements.slots.Length; i++) {
			Transform s = UI("Achievement " + (i + 1), achievements.transform).transform;
			// The caption Text has the same name as its slot holder, "Achievement N".
			achievements.slots[i] = new AchievementsMenu.Slot {
				caption = UI<Text>("Achievement " + (i + 1), s), description = UI<Text>("about", s), progress = UI<Text>("progress", s),
				facebook = UI("posted on Facebook", s), twitter = UI("posted on Twitter", s)
			};
		}

		// The order is fixed: index 0 main, 1 shop, 2 map.
		canvas.GetComponent<MenuController>().menus = new BaseMenu[] { main, shop, map };
		// Fill runs once over the finished canvas tree, after every field above is set.
		Fill(canvas.gameObject);

		// The lambda captures shown, so it keeps the last line written across frames and writes
		// again only when the active menu or popup changes.
		string shown = null;
		Host.Watch(() => {
			string now = (BaseMenu.activeMenu != null ? "menu " + BaseMenu.activeMenu.GetType().Name : "no menu")
				+ (BaseMenu.activePopupMenu != null ? ", popup " + BaseMenu.activePopupMenu.name : "");
			if (now != shown) Engine.Write(shown = now);
		});
		// The map built here is passed in, so Show can read its buttons and locks.
		Host.OnShow(() => Show(map));
	}

	/// <summary>What `show` adds: the saved counters, and on the map the levels with their stars and the locks.</summary>
	static void Show(LevelSelectMenu map)
	{
		// Seconds until the next life, printed as mm:ss; for example, 125 prints "02:05". The time
		// is added only while lives are below the maximum.
		int next = Upgrade.GetNextSeconds();
		Engine.Write("  coins " + Upgrade.GetCoins() + ", medals " + Upgrade.GetMedals() + ", lives " + Upgrade.GetLifes() + "/" + CONST.MAX_LIFE_COUNT
			+ (Upgrade.GetLifes() < CONST.MAX_LIFE_COUNT ? " (next in " + (next / 60).ToString("00") + ":" + (next % 60).ToString("00") + ")" : "")
			+ ", stars " + APvDZ_Progress.GetStarCount() + ", " + SceneKit.Sound());
		StringBuilder upgrades = new StringBuilder("  plant levels");
		// Casts 0..6 to UPGRADE_ENTITY and prints each name in lower case with its level.
		for (int i = 0; i < 7; i++) upgrades.Append(" " + ((UPGRADE_ENTITY)i).ToString().ToLower() + " " + Upgrade.GetValue((UPGRADE_ENTITY)i));
		Engine.Write(upgrades + "; charges airstrike " + Upgrade.GetSpec(0) + ", untouchable " + Upgrade.GetSpec(1) + ", first aid " + Upgrade.GetSpec(2)
			+ (Upgrade.IsAddDamage() ? "; artifact" : "") + (Upgrade.doubleCoins ? "; double coins" : ""));
		// Map lines appear only while the map menu is active in the hierarchy.
		if (map != null && map.gameObject.activeInHierarchy) {
			StringBuilder levels = new StringBuilder("  map: levels");
			foreach (LevelButtonNew b in map.buttons) {
				// Levels whose play button is not interactable are skipped. A listed level shows
				// one '*' per active star, such as "12**".
				if (!b.back.interactable) continue;
				int stars = 0;
				foreach (Image s in b.stars) if (s.gameObject.activeSelf) stars++;
				levels.Append(" " + (b.index + 1) + new string('*', stars));
			}
			Engine.Write(levels + "; current " + (GameLogic.levelLocationNumber + 1));
			// l runs 1..2, so this prints the lock state of locations 2 and 3.
			for (int l = 1; l < 3; l++)
				Engine.Write("  location " + (l + 1) + (Upgrade.WasLocationUnlocked(l) ? " open" : " locked") + (map.locationLocks[l].unlockButton.activeInHierarchy ? ", unlock button shown" : ""));
		}
		if (AMAlerts.open != null) Engine.Write("  alert: " + string.Join(" / ", AMAlerts.open));
		if (EtceteraAndroid.OpenPrompt != null) Engine.Write("  prompt: " + EtceteraAndroid.OpenPrompt[0] + " / " + EtceteraAndroid.OpenPrompt[1]);
	}

	/// <summary>
	/// Every menu starts inactive with its popup flag set, and is opened later by MenuController or
	/// by another menu.
	/// </summary>
	static T Menu<T>(string name, Transform parent, bool popup) where T : BaseMenu
	{
		T menu = UI<T>(name, parent);
		menu.popup = popup;
		menu.gameObject.SetActive(false);
		return menu;
	}

	/// <summary>A WaitMenu popup: caption and text (a texts row, or empty), close, accept and extra (answers as close).</summary>
	static T Wait<T>(string name, Transform parent, int caption, int text) where T : WaitMenu
	{
		// Label gets a row of -1 for every WaitMenu built here except HealthMenu.
		T w = Menu<T>(name, parent, true);
		w.caption = Label(w.transform, name + " caption", caption);
		w.description = Label(w.transform, name + " text", text);
		w.closeButton = Button(w, "ClickClose").gameObject;
		w.acceptButton = Button(w, "ClickAccept").gameObject;
		// The extra button also calls ClickClose, so `press WaitMenu.ClickClose` can match either
		// of the two buttons.
		w.extraButton = Button(w, "ClickClose").gameObject;
		return w;
	}

	/// <summary>A Text, localized from a row of LocalizedTexts as the scene's LocalizedUIText does (row -1: none).</summary>
	static Text Label(Transform parent, string name, int row)
	{
		GameObject go = UI(name, parent, typeof(Text));
		// The row number is cast straight to TEXT_ID; a negative row leaves the Text without
		// localization.
		if (row >= 0) go.AddComponent<LocalizedUIText>().textId = (TEXT_ID)row;
		return go.GetComponent<Text>();
	}

	/// <summary>A count shown on a badge that hides with it.</summary>
	static Text Badge(Transform parent, string name)
	{
		// The returned Text is the child of a same-named holder, so hiding the holder also hides
		// the count.
		return UI<Text>(name, UI(name, parent).transform);
	}

	/// <summary>A button of type T under parent whose onClick calls target.method (with arg), named "method arg".</summary>
	static T Btn<T>(Transform parent, Component target, string method, object arg = null) where T : Button
	{
		// For example, Btn(map, "PlayLevel", 4) is named "PlayLevel 4", while a null arg gives
		// just "PlayLevel".
		T b = UI<T>(method + (arg != null ? " " + arg : ""), parent);
		b.onClick.AddPersistentListener(target, method, arg);
		return b;
	}

	/// <summary>
	/// A shop row: caption, description lines and price; a folding row also has its own button (fold out)
	/// and toDisable = { details, buy button }, so a locked row hides its buy button.
	/// </summary>
	static T Slot<T>(Transform parent, string name, int index, int lines, Component target, string buy, object arg) where T : ShopCoinsSlot
	{
		T slot = UI<T>(name, parent);
		slot.caption = UI<Text>(name, slot.transform);
		slot.description = new Text[lines];
		for (int i = 0; i < lines; i++) slot.description[i] = UI<Text>("line " + (i + 1), slot.transform);
		slot.price = UI<Text>("price", slot.transform);
		Button buyButton = Btn<Button>(slot.transform, target, buy, arg);
		// Slot<ShopPlantsSlot> also passes this check, since the sales rows place ShopPlantsSlot
		// in a ShopPowerupsSlot array. Plain coin rows skip folding.
		ShopPowerupsSlot row = slot as ShopPowerupsSlot;
		if (row != null) {
			row.index = index;
			// The row itself becomes a left-click button that calls ClickFoldout, separate from
			// its buy button.
			slot.gameObject.AddComponent<ButtonOnlyLeft>().onClick.AddPersistentListener(row, "ClickFoldout");
			// The order matters: index 0 is the details and index 1 the buy button, which the
			// hot-deal loop above reads as toDisable[1].
			row.toDisable = new[] { UI("details", slot.transform), buyButton.gameObject };
		}
		ShopPlantsSlot plant = slot as ShopPlantsSlot;
		// Plant rows also get eight icon images.
		if (plant != null) plant.icons = Images(slot.transform, "icon", 8);
		return slot;
	}

	static Image[] Images(Transform parent, string name, int n)
	{
		Image[] images = new Image[n];
		// Names are zero-based with a space, such as "plant 0".
		for (int i = 0; i < n; i++) images[i] = UI<Image>(name + " " + i, parent);
		return images;
	}

	static RectTransform Rect(Component c) { return c.GetComponent<RectTransform>(); }
	static RectTransform Rect(GameObject go) { return go.GetComponent<RectTransform>(); }
}
