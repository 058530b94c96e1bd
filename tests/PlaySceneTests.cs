/*
 * Plays whole levels in their loaded scenes by typing lines to Host.Command and reading the lines
 * the engine writes to Output, which each test instance gathers in _lines. Start resets the static
 * game state, sets the level, loads its background scene and closes the opening hints. Fight,
 * Shoot and Tap then play by tapping screen pixels worked out from world positions. WaitFor and
 * WaitForResult step frames until a condition holds. Private fields are read through Field and
 * scene objects are found through Find and All, both from the static import of PlayScene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static PlayScene;

/// <summary>
/// The play scenes driven through the host: typed lines (Host.Command) and the scripts' own handlers.
/// A level is started the way the map does it: GameLogic.SetLevelLocationNumber, then its scene.
/// </summary>
public class PlaySceneTests : IDisposable
{
	/// <summary>
	/// Filled by the handler that the constructor adds and Dispose removes; tests search it for
	/// lines such as "DeathEnemy ..." and for the dump that show writes.
	/// </summary>
	readonly List<string> _lines = new List<string>();

	public PlaySceneTests() { Engine.Output += _lines.Add; }

	public void Dispose()
	{
		Engine.Output -= _lines.Add;
		// The exit to the map leaves the interface to open on the map; the next test's start opens the main menu.
		MenuController.startMenuIndex = 0;
	}

	/// <summary>A player with 5 lives and nothing else (setup adds what the test needs) starting a level, its start hint closed.</summary>
	void Start(int location, int level, Action setup = null)
	{
		// A new prefs file for each start, so saved progress from other tests does not carry over;
		// the statics below are reset by hand.
		Host.Start(Path.GetTempFileName(), 1);
		// Hot deals are kept in a static list that earlier tests' levels may have filled (using one pays it).
		Discount.StartNext();
		while (Discount.list.Length > 0) Discount.Use(0);
		Discount.isNew = false;
		Upgrade.Reset();
		// Win and lose counts are statics that GameOver adds to, so they are zeroed for each test.
		WinLoseMenu.winCount = WinLoseMenu.loseCount = 0;
		// False, so that the level's first loss offers the continue.
		GameLogic._wasLoser = false;
		APvDZ_Progress.newAchievements.Clear();
		if (setup != null) setup();
		// Level comes first and location second in this call.
		GameLogic.SetLevelLocationNumber(level, location);
		// The scene is 02_back_ followed by the location number, or 3 for a negative location such
		// as the intro's.
		Host.Command("load 02_back_" + (location < 0 ? 3 : location));
		// 60 frames, two seconds at the 30 frames a second the tests count with, let the level
		// start before its hint is closed.
		Frames(60);
		CloseHint();
	}

	void Frames(int n) { Host.Command("frames " + n); }

	/// <summary>
	/// Looks only at the first object of type T that Find returns; a missing object counts as
	/// inactive.
	/// </summary>
	static bool Active<T>() where T : Component
	{
		T c = Find<T>();
		return c != null && c.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// GameLogic's private score for the level in play.
	/// </summary>
	static int Points { get { return (int)Field(Find<GameLogic>(), "_levelPoints"); } }

	/// <summary>Closes what a level shows on its way: a hint, a trial upgrade, a power-up hint (by using the power-up).</summary>
	void CloseHint()
	{
		if (Active<HintMenu>()) Host.Command("press HintMenu.ClickAccept");
		if (Active<TempUpgradeMenu>()) Host.Command("press TempUpgradeMenu.ClickClose");
		GameMenu menu = Find<GameMenu>();
		// The check is on the activeSelf of the hint's back object, so the press is sent only
		// while that hint is up.
		if (menu != null && menu.powerupHintBack.activeSelf) Host.Command("press GameMenu.SetPowerupHint -1");
	}

	static string Pixel(Vector2 p)
	{
		// Inverse of the screen-to-world mapping: world units divided by BaseMenu.pixelSize give
		// pixels from the screen centre, and half the screen size moves the origin to the corner.
		// For example, with pixelSize 0.01 and an 800 by 600 screen, world (1, -1) becomes pixel
		// 500 200.
		return Mathf.RoundToInt(p.x / BaseMenu.pixelSize + Screen.width * 0.5f) + " " + Mathf.RoundToInt(p.y / BaseMenu.pixelSize + Screen.height * 0.5f);
	}

	void Tap(Vector2 world) { Host.Command("tap " + Pixel(world)); }

	/// <summary>A tap at the nearest enemy in reach (no carrot); a falling box is shot by the plant its ammo matches.</summary>
	bool Shoot()
	{
		BaseEnemy target = null;
		foreach (BaseEnemy e in BaseEnemy.all) {
			Vector2 c = e.GetCollider().center;
			// An enemy qualifies when it is alive, can collide, has a collider centre other than
			// zero, is not a carrot, carrot box or carrot bomb, lies between the cell centres at x
			// 2.5 and 11.5, and is below the cell centre at y -0.5. Of those, the one with the
			// smallest x, the leftmost, is chosen.
			if (e.health > 0 && e.CanCollide() && c != Vector2.zero && !(e is Carrot) && !(e is CarrotBox) && !(e is CarrotBombNew) && c.x > PathClass.XToCellCenterX(2.5f) && c.x < PathClass.XToCellCenterX(11.5f) && c.y < PathClass.YToCellCenterY(-0.5f)
				&& (target == null || c.x < target.GetCollider().center.x)) target = e;
		}
		if (target == null) return false;
		// The plant array and the active index are private to PlantControl, so they are read by
		// reflection.
		BasePlant[] plants = (BasePlant[])Field(Find<PlantControl>(), "_plants");
		int active = (int)Field(Find<PlantControl>(), "_activePlant");
		// When the selected plant is busy, the first idle plant is chosen with its number key; the
		// keys count from 1, so slot 0 is Alpha1.
		if (active >= 0 && plants[active].phase != PLANT_PHASE.IDLE) {
			int idle = Array.FindIndex(plants, p => p != null && p.phase == PLANT_PHASE.IDLE);
			if (idle >= 0) Host.Command("key Alpha" + (idle + 1));
		}
		if (target is AeroEnemy) {
			// byBox is indexed by an AeroEnemy's _id and gives the plant whose ammo that box
			// takes, for example id 2 gives TOMATO. Looking the plant up in the level's list gives
			// its key; if the level lacks that plant, no key is pressed and the current plant
			// fires.
			PLANT_TYPE[] byBox = { PLANT_TYPE.PEPPER, PLANT_TYPE.CUCUMBER, PLANT_TYPE.TOMATO, PLANT_TYPE.SUNFLOWER, PLANT_TYPE.PEAS, PLANT_TYPE.CORN };
			int slot = Array.IndexOf(GameLogic.GetLevel(GameLogic.locationNumber, GameLogic.levelNumber).plants, byBox[((AeroEnemy)target)._id]);
			if (slot >= 0) Host.Command("key Alpha" + (slot + 1));
		}
		// Falling loads are aimed at where they will be when the shot arrives.
		Tap(target.GetCollider().center - (target is AeroCargo ? 2.5f : target is AeroEnemy ? 1.2f : 0) * Vector2.up);
		return true;
	}

	/// <summary>Plays on (taps the bonuses lying on shelves, shoots four times a second, closes hints) until the level ends.</summary>
	void Fight(int frames)
	{
		// i rises by 8 for each pass while 7 frames are stepped here, so frames caps the number of
		// passes rather than counting exact frames; the loop stops as soon as GameLogic.isEnd is
		// set.
		for (int i = 0; i < frames && !GameLogic.isEnd; i += 8) {
			CloseHint();
			// Only the first bonus whose private _fall is false is tapped on each pass.
			foreach (Bonus b in Bonus.all) if (!(bool)Field(b, "_fall")) { Tap(b.transform.position); break; }
			Shoot();
			Frames(7);
		}
	}

	/// <summary>Waits for the win/lose menu, closing the new-achievement windows before it.</summary>
	void WaitForResult()
	{
		// At most 30 passes of 10 frames; each pass first closes any new-achievement window that
		// is up.
		for (int i = 0; i < 300 && !Active<WinLoseMenu>(); i += 10) {
			if (Active<AchievementsNewWindow>()) Host.Command("press AchievementsNewWindow.ClickBackButton");
			Frames(10);
		}
		Frames(120);
		// show writes the scene's state to the output, where the tests look for the caption,
		// points, stars and coins lines.
		Host.Command("show");
	}

	void WaitFor(Func<bool> done, int frames)
	{
		// Checks every 10 frames, so frames is a cap in steps of 10; the final assert fails the
		// test if done never held.
		for (int i = 0; i < frames && !done(); i += 10) Frames(10);
		Assert.True(done());
	}

	[Fact]
	public void LevelIsPlayedToAWinAndSaved()
	{
		Start(0, 0);
		Assert.Equal(GAME_PHASE.PLAY, Field(Find<GameLogic>(), "_phase"));
		Assert.Equal(6, Fertilizer.GetCount());
		// Waits for an enemy with a non-zero collider centre left of cell 11, inside Shoot's
		// reach.
		WaitFor(() => BaseEnemy.all.Exists(e => e.GetCollider().center.x < PathClass.XToCellCenterX(11) && e.GetCollider().center != Vector2.zero), 300);
		Assert.True(Shoot());
		Frames(15);
		Assert.Equal(18000 - 15, Points);
		Frames(30);
		Assert.Equal(18000, Points);
		Assert.Contains(BaseEnemy.all, e => e.health < e.healthMax);
		Fight(3000);
		Assert.Contains(_lines, l => l.StartsWith("DeathEnemy Infantry"));
		Assert.True(GameLogic.isEnd && !GameLogic.isLose);
		WaitForResult();
		Assert.Contains(_lines, l => l.StartsWith("GameOver win True"));
		// Lines from show are indented: two spaces for an object's own line and four for its
		// fields.
		Assert.Contains("    caption: Mission 1", _lines);
		Assert.Contains(_lines, l => l.StartsWith("    pointsCount: " + APvDZ_Progress.GetLevelPoints(0, 0)));
		Assert.Contains(_lines, l => l.StartsWith("  stars 1.00"));
		Assert.True(APvDZ_Progress.GetLevelStars(0, 0) >= 1);
		Assert.True(Upgrade.GetCoins() > 0);
		Assert.Contains(_lines, l => l == "    coinsCount: " + Upgrade.GetCoins());
		Assert.True(APvDZ_Progress.GetLevelPoints(0, 0) > 0, "the next level opens on the map");
	}

	[Fact]
	public void LevelIsLostWhenBothSacksAreGone()
	{
		// Nothing is shot in this level, so the enemies reach the sacks.
		Start(0, 4);
		Frames(9 * 30);
		Assert.Equal(5, Upgrade.GetLifes());
		// In all, FREE_ROUND_TIME seconds plus one more are stepped: the life is still there at 9
		// seconds and gone just after the free time.
		Frames((int)(CONST.FREE_ROUND_TIME - 9) * 30 + 30);
		Assert.Equal(4, Upgrade.GetLifes());
		WaitFor(() => Active<AdditionalLifeMenu>(), 6000);
		Assert.Equal(0, Fertilizer.GetCount());
		Assert.True(GameLogic.isPause);
		// Letting ADDITIONAL_LIFE_TIME pass with no answer closes the offer, and the loss stands.
		Frames((int)(CONST.ADDITIONAL_LIFE_TIME * 30) + 10);
		Assert.False(Active<AdditionalLifeMenu>());
		WaitForResult();
		Assert.Contains(_lines, l => l.StartsWith("GameOver win False"));
		Assert.Contains("    lose: Defeat", _lines);
		Assert.Equal(0, APvDZ_Progress.GetLevelPoints(0, 4));
		// The loss itself costs no life beyond the one taken when the free time ran out.
		Assert.Equal(4, Upgrade.GetLifes());
	}

	[Fact]
	public void ContinueForAMedalIsOfferedOnce()
	{
		// One medal pays for the one continue.
		Start(0, 4, () => Upgrade.AddMedals(1));
		WaitFor(() => Active<AdditionalLifeMenu>(), 6000);
		Host.Command("press AdditionalLifeMenu.Continue");
		Assert.Equal(0, Upgrade.GetMedals());
		Assert.Equal(6, Fertilizer.GetCount());
		Assert.False(GameLogic.isPause || GameLogic.isEnd);
		// The second loss ends the level without a new offer.
		WaitFor(() => GameLogic.isEnd, 6000);
		Assert.False(Active<AdditionalLifeMenu>());
		WaitForResult();
		Assert.Contains("    lose: Defeat", _lines);
	}

	[Fact]
	public void PauseResumeRestartAndExitToTheMap()
	{
		Start(0, 0, () => SoundMusic.isOnSound = false);
		Host.Command("key Escape");
		Assert.True(Active<PauseMenu>() && GameLogic.isPause);
		// The sound switched off in the main menu: the pause menu's toggle shows it off and turns it on again (an argument typed in either case).
		Assert.False(Find<PauseMenu>().toggleSoundButton.isOn || AudioListener.volume > 0);
		Host.Command("press PauseMenu.ToggleSound True");
		Assert.Equal(1f, AudioListener.volume);
		Host.Command("press PauseMenu.Resume");
		Assert.True(Active<GameMenu>() && !GameLogic.isPause);
		Host.Command("press GameMenu.Pause");
		Host.Command("press PauseMenu.Restart");
		// A restart before the free time has passed shows a confirm with its extraButton hidden
		// and costs no life, so the count stays at 5.
		Assert.False(All<WaitMenu>().Find(m => m.gameObject.activeSelf).extraButton.activeSelf);
		Host.Command("press WaitMenu.ClickAccept");
		Frames(60);
		CloseHint();
		Assert.Equal(5, Upgrade.GetLifes());
		Assert.False(GameLogic.isPause || GameLogic.isEnd);
		Frames((int)CONST.FREE_ROUND_TIME * 30 + 30);
		Assert.Equal(4, Upgrade.GetLifes());
		Host.Command("press GameMenu.Pause");
		Host.Command("press PauseMenu.Restart");
		Host.Command("show");
		Assert.Contains("    text: (a life is spent)", _lines);
		Host.Command("press WaitMenu.ClickAccept");
		Frames(60);
		CloseHint();
		// Once a life has gone with the free time, the restart confirm says a life is spent, yet
		// the count stays at 4 after the restart.
		Assert.Equal(4, Upgrade.GetLifes());
		// The restarted level's score is back at 18000.
		Assert.Equal(18000, Points);
		Host.Command("press GameMenu.Pause");
		Host.Command("press PauseMenu.OpenLevelSelect");
		Host.Command("press WaitMenu.ClickAccept");
		Frames(2);
		Assert.Equal("interface", Host.Scene);
		Assert.Equal(2, MenuController.startMenuIndex);
	}

	[Fact]
	public void ARestartTappedDuringTheDropStartsAndFreesAPowerUpWonMeanwhile()
	{
		Start(0, 4);
		PowerupButton untouchable = Find<GameMenu>().powerupButton[PowerupButton.UNTOUCHABLE];
		Assert.False(untouchable.button.interactable);
		// Its level won meanwhile, then a restart with a tap while the plants drop in.
		PlayerPrefs.SetInt("points_0_12", 20000);
		Host.Command("press GameMenu.Pause");
		Host.Command("press PauseMenu.Restart");
		Host.Command("press WaitMenu.ClickAccept");
		Frames(5);
		// The tap comes 5 frames after the restart begins, while the plants are still dropping in.
		Host.Command("tap 600 400");
		Frames(60);
		// The level start still finishes despite the tap.
		Assert.False(GameLogic.isStartingLevel);
		CloseHint();
		Frames(2);
		Assert.True(untouchable.button.interactable);
	}

	[Fact]
	public void CaptionsKeepTheirPlaceSizeAndTurn()
	{
		Start(0, 0);
		// A CLINK in the frame of an UNKNOWN takes its place.
		ComicsText.Appearance(new Vector2(1, 2), COMICS_TEXT.UNKNOWN);
		ComicsText.Appearance(new Vector2(1, 2), COMICS_TEXT.CLINK, 30f);
		Frames(1);
		// The CLINK caption is found by its sprite.
		ComicsText clink = All<ComicsText>().Find(c => c.spriteRenderer.sprite == c.sprites[(int)COMICS_TEXT.CLINK]);
		Vector3 scale = clink.transform.localScale;
		Frames(10);
		// Ten frames later its scale is unchanged, and its position and 30 degree turn are the
		// ones passed in.
		Assert.Equal(scale, clink.transform.localScale);
		Assert.Equal(1f, clink.transform.position.x, 3);
		Assert.Equal(2f, clink.transform.position.y, 3);
		Assert.Equal(30f, clink.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void CornTurnsTheShortWayAndThePumpkinFliesAClipPerCellWidth()
	{
		Start(1, 14);
		// The corn's head turns toward an aim ahead without going round the back.
		Corn corn = Find<Corn>();
		Host.Command("key Alpha2");
		// down keeps the press held on cell (8, 4) so that the corn aims while frames pass; up
		// releases it.
		Host.Command("down " + Pixel(PathClass.XYToCellCenter(8, 4)));
		float most = 0;
		// The largest yaw seen over 10 frames must stay below 180 degrees.
		for (int i = 0; i < 10; i++, Frames(1)) most = Mathf.Max(most, corn.head_.localRotation.eulerAngles.y);
		Assert.True(most < 180, "yaw " + most);
		Host.Command("up " + Pixel(PathClass.XYToCellCenter(8, 4)));
		// The pumpkin lands after its take-off and one flight clip per two cell radii of the jump.
		Pumpkin pumpkin = Find<Pumpkin>();
		Host.Command("key Alpha1");
		Tap(PathClass.XYToCellCenter(7, 2.5f));
		// Expected flight time in seconds is aim_loop's length times the jump length over two cell
		// radii; for example, a 1 second clip and a jump of four radii give 2 seconds.
		float flight = pumpkin.anim["aim_loop"].length * ((Vector3)Field(pumpkin, "_targetPosition") - (Vector3)Field(pumpkin, "_startPosition")).magnitude / (2 * CONST.CELL_RADIUS);
		int frames = 0;
		// Frames are counted until the phase passes AIM_LOOP, up to 300; frames / 30 gives
		// seconds, and the take-off clip plus 0.1 s is allowed on top.
		for (; frames < 300 && pumpkin.phase <= PLANT_PHASE.AIM_LOOP; frames++) Frames(1);
		Assert.InRange(frames / 30f, flight, flight + pumpkin.anim["at_start"].length + 0.1f);
	}

	[Fact]
	public void PowerUpsUseStoredOrBoughtCharges()
	{
		Start(0, 4, () => {
			// Points on levels 12, 16 and 23, one stored charge of each power-up, and coins for
			// PRICE_SPEC[4] plus 200.
			foreach (int level in new[] { 12, 16, 23 }) PlayerPrefs.SetInt("points_0_" + level, 20000);
			for (int i = 0; i < 3; i++) Upgrade.AddSpec(i, 1);
			Upgrade.AddCoins(CONST.PRICE_SPEC[4] + 200);
		});
		// Two enemies left of cell 8 give the air strike something to kill.
		WaitFor(() => BaseEnemy.all.FindAll(e => e.GetCollider().center.x < PathClass.XToCellCenterX(8)).Count >= 2, 3000);
		Host.Command("press GameMenu.UsePowerup 0");
		Assert.Equal(0, Upgrade.GetSpec(0));
		Assert.False(Find<PlantControl>().CanAnnihilation());
		int deaths = _lines.FindAll(l => l.StartsWith("DeathEnemy")).Count;
		Frames(150);
		Assert.True(_lines.FindAll(l => l.StartsWith("DeathEnemy")).Count > deaths, "the air strike kills");
		Host.Command("press GameMenu.UsePowerup 1");
		Assert.Equal(0, Upgrade.GetSpec(1));
		Assert.Contains(BaseEnemy.all, e => (float)Field(e, "_freezeTime") > 0);
		WaitFor(() => Fertilizer.GetCount() < 6, 3000);
		Host.Command("press GameMenu.UsePowerup 2");
		Assert.Equal(6, Fertilizer.GetCount());
		Frames(30);
		// With no charge left, the press opens the buy menu and pauses the level. Buy 0 takes
		// PRICE_SPEC[4], leaving 200 coins, and the bought charge is used at once, so the stored
		// count stays 0.
		Host.Command("press GameMenu.UsePowerup 0");
		Assert.True(Active<BuyPowerupMenu>() && GameLogic.isPause);
		Host.Command("press BuyPowerupMenu.Buy 0");
		Assert.Equal(200, Upgrade.GetCoins());
		Assert.Equal(0, Upgrade.GetSpec(0));
		Assert.False(Active<BuyPowerupMenu>() || GameLogic.isPause);
		Assert.False(Find<PlantControl>().CanAnnihilation());
	}

	[Fact]
	public void BonusesAreDroppedAndPickedByATapAndTheEarthquake()
	{
		Start(2, 3);
		Host.Command("key Alpha2");
		WaitFor(() => AeroBase.all.Count > 0, 300);
		int coins = 0;
		// Plays 8 frames at a time until GameLogic's private _coinsCoins shows a coin bonus taken,
		// up to 1200 frames.
		for (int i = 0; i < 1200 && coins == 0; i += 8) {
			Fight(8);
			coins = (int)Field(Find<GameLogic>(), "_coinsCoins");
		}
		Assert.True(coins > 0, "a picked coin bonus is taken");

		// A second Start loads another level with fresh state within the same test.
		Start(0, 4);
		WaitFor(() => BaseEnemy.all.Count >= 3, 3000);
		// Taking EARTHQUAKE shows its button; pressing it clears Bonuses.canShake, and RockAmmo
		// objects exist 10 frames later.
		GameLogic.TakeBonus(BONUS_TYPE.EARTHQUAKE);
		Assert.True(GameLogic.inGame && Find<GameMenu>().earthQuakeButton.gameObject.activeSelf);
		Host.Command("press GameMenu.EarthQuake");
		Assert.False(Bonuses.canShake);
		Frames(10);
		Assert.NotEmpty(All<RockAmmo>());
	}

	[Fact]
	public void BossLevelPlaysToItsEnd()
	{
		Start(0, 9);
		Captain captain = Find<Captain>();
		// The captain starts with the boss health for BOSS_TYPE.DEFAULT.
		Assert.Equal(GameLogic.GetBossHealth(BOSS_TYPE.DEFAULT), captain.health);
		Fight(9000);
		Assert.True(GameLogic.isEnd && !GameLogic.isLose);
		Assert.True(captain.health <= 0);
		// The level at location 0, level 9 is one where the boss must retire, and the retire clip
		// has begun.
		Assert.True(CONST.MUST_BOSS_RETIRE(BOSS_TYPE.DEFAULT, 0, 9) && captain.anim["retire"].time > 0, "the captain retires");
		// Exactly one death line shows that the captain died only once.
		Assert.Single(_lines.FindAll(l => l == "DeathEnemy Captain"));
		WaitForResult();
		Assert.Contains("    win: Victory", _lines);
	}

	[Fact]
	public void EachQueuedNewAchievementCanBePosted()
	{
		Start(0, 0);
		APvDZ_Progress.newAchievements.AddRange(new[] { (int)ACHIEVEMENT.TOMATO, (int)ACHIEVEMENT.PUMPKIN });
		Find<GameMenu>().ShowGotAchievement();
		AchievementsNewWindow got = Find<AchievementsNewWindow>();
		Host.Command("press AchievementsNewWindow.PostTwitter");
		Frames(2);
		// Just after a Twitter post, its button is disabled.
		Assert.False(got.postButtons[1].interactable);
		Host.Command("press AchievementsNewWindow.ClickBackButton");
		// Back moves to the next queued achievement, whose caption reads Group, and both post
		// buttons work again.
		Assert.Equal("Group", got.caption.text);
		Assert.True(got.postButtons[0].interactable && got.postButtons[1].interactable);
	}

	[Fact]
	public void ALostLevelKeepsNoFreeChargesAfterItsNewAchievement()
	{
		Start(0, 12);
		// The level's power-up hint gives two free uses for this level only.
		Find<GameMenu>().SetPowerupHint(1);
		Host.Command("press GameMenu.SetPowerupHint -1");
		// The charge count is read right after the hint closes, and the count at the end is
		// compared with it.
		int charges = Upgrade.GetSpec(1);
		APvDZ_Progress.newAchievements.Add((int)ACHIEVEMENT.BONUS);
		// Set to true so that GameOver(false) goes straight to the result without a continue.
		GameLogic._wasLoser = true;
		GameLogic.GameOver(false);
		WaitFor(() => Active<AchievementsNewWindow>(), 300);
		Host.Command("press AchievementsNewWindow.ClickBackButton");
		Assert.True(Active<WinLoseMenu>());
		Assert.Equal(charges, Upgrade.GetSpec(1));
	}

	[Theory]
	[InlineData("carrots", 0, 3)]
	[InlineData("boxes", 2, 13)]
	[InlineData("bonus only", 2, 3)]
	[InlineData("frogs", 2, 15)]
	[InlineData("good pilots", 0, 7)]
	public void LevelKindsPlayToTheirEnd(string kind, int location, int level)
	{
		Start(location, level);
		// On the bonus-only level the plant on key 2 is chosen first.
		if (kind == "bonus only") Host.Command("key Alpha2");
		if (kind == "frogs") {
			Frog frog = null;
			// Fights 8 frames at a time, up to 3000, until an enabled frog is in one of the phases
			// IDLE_1 to IDLE_3.
			for (int i = 0; i < 3000 && (frog = All<Frog>().Find(f => f.enabled && (int)Field(f, "_phase") >= (int)FROG_PHASE.IDLE_1 && (int)Field(f, "_phase") <= (int)FROG_PHASE.IDLE_3)) == null; i += 8) Fight(8);
			int deaths = _lines.FindAll(l => l.StartsWith("DeathEnemy")).Count;
			// The tap lands half a cell above the frog's position.
			Tap(frog.transform.position + 0.5f * CONST.CELL_SIZE.y * Vector3.up);
			Assert.Equal(FROG_PHASE.SPECIAL_START, Field(frog, "_phase"));
			WaitFor(() => Bonus.all.Count > 0, 300);
			Assert.True(_lines.FindAll(l => l.StartsWith("DeathEnemy")).Count > deaths, "the frog ate an enemy");
		}
		if (kind == "good pilots") {
			GoodPilotBase pilot = null;
			WaitFor(() => (pilot = Find<GoodPilotBase>()) != null && pilot.transform.position.x > PathClass.XToCellCenterX(3), 600);
			Tap(pilot.GetCollider().center);
			Assert.Equal(GOOD_PILOT_PHASE.ATTACK, Field(pilot, "_phase"));
			Frames(15);
			// Ammo flagged isPilot shows that the pilot is firing.
			Assert.NotEmpty(All<PilotAmmoBase>().FindAll(b => b.isPilot));
		}
		if (kind == "boxes") {
			// show gives the plant whose ammo a falling box takes.
			WaitFor(() => BaseEnemy.all.Exists(e => e is AeroEnemy), 600);
			Host.Command("show");
			Assert.Contains(_lines, l => l.StartsWith("  enemy AeroEnemy") && (l.EndsWith("takes Tomato") || l.EndsWith("takes Pepper") || l.EndsWith("takes Cucumber")));
		}
		Fight(12000);
		Assert.True(GameLogic.isEnd && !GameLogic.isLose, kind + " won");
		if (kind == "carrots") Assert.True((int)Field(Find<GameMenu>(), "_killCarrotNumber") > 0);
		// For boxes, the box points have reached the level's boxPoints; for bonus only, every
		// planned bonus has dropped and some coins were taken.
		if (kind == "boxes") Assert.True(GameLogic.currentBoxPoints >= GameLogic.boxPoints);
		if (kind == "bonus only") Assert.True(Bonuses.count >= GameLogic.bonusChanses.totalCount && (int)Field(Find<GameLogic>(), "_coinsCoins") > 0);
	}

	[Fact]
	public void KamikazeIsDetonatedByATapOnItsLitWickWhereShowGivesIt()
	{
		// In a language that writes decimals with a comma, show's numbers read the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Start(0, 11);
			Match wick = Match.Empty;
			for (int i = 0; i < 3000 && !wick.Success; i += 10) {
				CloseHint();
				Frames(10);
				// Cleared before each show, so the match runs only on the newest dump.
				_lines.Clear();
				Host.Command("show");
				// The pattern needs a dot in the cell numbers, which would not match if show wrote
				// them with de-DE's comma; groups 1 and 2 are the wick's pixel x and y.
				wick = Regex.Match(string.Join("\n", _lines), @"enemy Kamikaze .* cell \d+\.\d,\d+\.\d .*, wick lit px (\d+) (\d+)");
			}
			Host.Command("tap " + wick.Groups[1] + " " + wick.Groups[2]);
			Assert.Contains("DeathEnemy Kamikaze", _lines);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void LitWickGrowsToHalfAgainItsSizeAndNoMore()
	{
		Start(0, 11);
		Kamikaze k = null;
		// Waits for a kamikaze whose wick's private _time has fallen below -0.75, then 10 frames
		// more.
		for (int i = 0; i < 3000 && (k = All<Kamikaze>().Find(e => (float)Field(e.wick, "_time") < -0.75f)) == null; i += 10) {
			CloseHint();
			Frames(10);
		}
		CloseHint();
		Frames(10);
		// Half again its size means a scale x of at most 1.5, and no less than 1.
		Assert.InRange(k.wick.transform.localScale.x, 1f, 1.5f);
	}

	[Fact]
	public void PauseAndResumeWithAnEnemyThatHasPlayedNoClip()
	{
		Start(0, 0);
		// A PlateEnemy with an empty Animation that has played no clip, which pause and resume
		// then have to handle.
		PlateEnemy stone = new GameObject("stone").AddComponent<PlateEnemy>();
		stone.anim = stone.gameObject.AddComponent<Animation>();
		Host.Command("key Escape");
		Frames(2);
		Host.Command("press PauseMenu.Resume");
		Frames(2);
		// Any line starting with Exception in the output fails the test.
		Assert.DoesNotContain(_lines, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void BonusLevelIsWonWhenItsLastParachuteIsGoneUnshot()
	{
		Start(2, 3);
		// Every aero object and bonus is removed, so only the one parachute made below is left.
		foreach (AeroBase a in AeroBase.all.ToArray()) UnityEngine.Object.DestroyImmediate(a.gameObject);
		foreach (Bonus b in Bonus.all.ToArray()) UnityEngine.Object.DestroyImmediate(b.gameObject);
		Parachute last = (Parachute)UnityEngine.Object.Instantiate(Prefabs.aeroPrafab[1]);
		// The count is set as if every bonus had dropped; the level still waits while the
		// parachute exists and ends won the frame after it is destroyed.
		Bonuses.count = GameLogic.bonusChanses.totalCount;
		Frames(2);
		Assert.False(GameLogic.isEnd);
		UnityEngine.Object.Destroy(last.gameObject);
		Frames(1);
		Assert.True(GameLogic.isEnd && !GameLogic.isLose);
	}

	[Fact]
	public void IntroFromAFirstPlayShowsItsHintsAndLeadsToTheIntroScene()
	{
		// A fresh prefs file has no was_intro key, so Play starts the intro rather than opening
		// the map.
		Host.Start(Path.GetTempFileName(), 1);
		Upgrade.Reset();
		WaitFor(() => Host.Scene == "interface", 400);
		Host.Command("press MainMenu.Play");
		Frames(70);
		Assert.Equal("02_back_3", Host.Scene);
		Assert.Equal(-31, GameLogic.levelLocationNumber);
		Host.Command("show");
		Assert.Contains("    name: hint: sunflower zero", _lines);
		CloseHint();
		// Taps the middle of the world every 6 frames until the next hint appears, up to 600.
		for (int i = 0; i < 600 && !Active<HintMenu>(); i += 6) {
			Tap(new Vector2(0, 0));
			Frames(5);
		}
		Host.Command("show");
		Assert.Contains("    name: hint: tomato zero", _lines);
		CloseHint();
		WaitFor(() => Host.Scene == "04_intro", 20000);
		// was_intro is saved once the intro has been played, so a later Play opens the map.
		Assert.Equal(1, PlayerPrefs.GetInt("was_intro", 0));
	}
}
