/*
 * Tests level-end and sack rules without loading a scene. StartLevel resets the engine and
 * progress, wires a GameLogic to inactive, hand-made menus and sets its private phase and points
 * by reflection. It keeps the logic and the continue menu in statics, so it has to run before each
 * check that reads them. The tests then call GameOver, ForceLose, Fertilizer damage and the
 * continue menu directly. One test checks a segment-circle intersection on its own.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class PlayRulesTests
{
	/// <summary>
	/// Inactive so that the component's Awake does not run; the tests only need its fields.
	/// </summary>
	static T Asleep<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// GetField returns null for an unknown name, so a misspelt field fails with a
	/// NullReferenceException.
	/// </summary>
	static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	}

	static GameLogic logic;
	static AdditionalLifeMenu continueMenu;

	// A level in play at location 0, level 0, with the menus GameOver hands the result to.
	static void StartLevel()
	{
		Engine.Reset(Path.GetTempFileName(), 1);
		APvDZ_Progress.Init();
		// With _wasLoser false, a first loss offers the continue; a test sets it to true so that
		// the loss ends the level at once.
		GameLogic._wasLoser = false;
		GameLogic.SetLevelLocationNumber(0, 0);
		WinLoseMenu winLose = Asleep<WinLoseMenu>("win lose");
		winLose.caption = Asleep<Text>("caption");
		winLose.pointsCount = Asleep<Text>("points");
		winLose.coinsCount = Asleep<Text>("coins");
		winLose.newHighScore = Asleep<Image>("stamp");
		winLose.winOrLose = new GameObject[] { new GameObject("win"), new GameObject("lose") };
		winLose.doubleCoinsAnim = Asleep<Animation>("double");
		GameMenu gameMenu = Asleep<GameMenu>("game menu");
		gameMenu.winLoseMenu = winLose;
		gameMenu.powerupButton = new PowerupButton[0];
		gameMenu.additionalLifeMenu = Asleep<AdditionalLifeMenu>("additional life");
		gameMenu.additionalLifeMenu.popup = true;
		logic = new GameObject("GameLogic").AddComponent<GameLogic>();
		logic.gameMenu = gameMenu;
		logic.plants = Asleep<PlantControl>("plants");
		logic.plants.gameObject.AddComponent<AudioSource>();
		logic.plants.sounds = new AudioClip[2];
		PointText pointText = Asleep<PointText>("point text");
		pointText.text = pointText.gameObject.AddComponent<Text>();
		Prefabs prefabs = new GameObject("prefabs").AddComponent<Prefabs>();
		prefabs._pointText = pointText;
		logic.curentLevel = new GameLevel();
		// GameOver is handed a level already in PLAY with 1000 points.
		Set(logic, "_phase", GAME_PHASE.PLAY);
		Set(logic, "_levelPoints", 1000);
		// Fertilizer.Init takes in these two sacks; with three health units each they give the
		// count of 6 that the tests start from.
		for (int i = 0; i < 2; i++) new GameObject("sack").AddComponent<Fertilizer>();
		Fertilizer.Init();
		continueMenu = gameMenu.additionalLifeMenu;
	}

	[Fact]
	public void GameOverEndsTheLevelOnce()
	{
		StartLevel();
		GameLogic.GameOver(true);
		// Only the first call counts: the repeated win and the later loss change neither the
		// result nor winCount.
		GameLogic.GameOver(true);
		GameLogic.GameOver(false);
		Assert.True(GameLogic.isEnd);
		Assert.False(GameLogic.isLose);
		Assert.Equal(1, WinLoseMenu.winCount);
		// The saved points are the 1000 set in StartLevel plus FIRST_AID_POINTS for each of the 6
		// sack units left.
		Assert.Equal(1000 + 6 * CONST.FIRST_AID_POINTS, APvDZ_Progress.GetLevelPoints(0, 0));
	}

	[Fact]
	public void FirstLossOffersTheContinueButForceLoseDoesNot()
	{
		StartLevel();
		// i / 3 gives sack 0 three hits and then sack 1 three hits, which empties both.
		for (int i = 0; i < 6; i++) Fertilizer.MakeDamage(i / 3);
		// The free ad relife is tried first; the stand-in's activity answers that there is no ad.
		Assert.False(GameLogic.isEnd);
		Assert.True(GameLogic.isPause);
		// The reply handler is called as an answer of "false" from the ad would call it.
		logic.freeReliveResult("false");
		Assert.False(GameLogic.isEnd);
		Assert.True(continueMenu.gameObject.activeSelf);
		// A medal spent on it refills the sacks and play goes on; the next loss ends the level.
		Upgrade.AddMedals(1);
		continueMenu.Continue();
		Assert.False(GameLogic.isPause);
		Assert.Equal(6, Fertilizer.GetCount());
		GameLogic.GameOver(false);
		Assert.True(GameLogic.isLose);

		StartLevel();
		// ForceLose ends the level as lost and does not open the continue menu.
		GameLogic.ForceLose();
		Assert.True(GameLogic.isLose);
		Assert.False(continueMenu.gameObject.activeSelf);
	}

	[Fact]
	public void ASegmentMeetsACircleAwayFromTheOrigin()
	{
		// The horizontal segment at y = 5 from x = 0 to 10 meets the unit circle centred at (5, 5)
		// first at its left edge, x = 4.
		TorreNor.IntersectResult hit = TorreNor.CollisionClass.GetIntersect(new TorreNor.Segment(new Vector2(0, 5), new Vector2(10, 5)), new TorreNor.Circle(new Vector2(5, 5), 1));
		Assert.True(hit.isExist);
		Assert.Equal(4f, hit.position.x, 3);
	}

	[Fact]
	public void SacksLoseHealthAndTheLevelIsLostWhenNoneIsLeft()
	{
		StartLevel();
		// Set to true so that losing the last sack ends the level without a continue.
		GameLogic._wasLoser = true;
		Assert.Equal(6, Fertilizer.GetCount());
		for (int i = 0; i < 3; i++) Fertilizer.MakeDamage(0);
		Assert.False(Fertilizer.CanAttack(0));
		Assert.True(Fertilizer.CanAttack(1));
		Assert.Equal(3, Fertilizer.GetCount());
		Assert.True(APvDZ_Progress.wasFertilizerDamage);
		// RestoreHealth returns the units it gave back: the 3 that sack 0 lost.
		Assert.Equal(3, Fertilizer.RestoreHealth());
		// Sack 0 drops from 3 to 0 and sack 1 from 3 to 1, which leaves a count of 1.
		for (int i = 0; i < 5; i++) Fertilizer.MakeDamage(i < 3 ? 0 : 1);
		Assert.Equal(1, Fertilizer.GetCount());
		Assert.False(GameLogic.isEnd);
		// The loop passes -1 and 2 as well as the two sack indexes; the count still reaches 0, and
		// the level is lost.
		for (int i = -1; i < 3; i++) Fertilizer.MakeDamage(i);
		Assert.Equal(0, Fertilizer.GetCount());
		Assert.True(GameLogic.isLose);
	}
}
