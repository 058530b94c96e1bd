/*
 * Runs the in-game HUD. It draws wave markers and a two-slider progress bar, sets the progress
 * icon and the carrot tally for each boss, sends powerup taps either to a game effect or to a
 * purchase dialog, and opens the pause, hint, win/lose, life and upgrade menus. InitWaves and
 * SetBoss rebuild their cloned markers, so they must run before SetProgress and SetCarrotKillCount
 * feed them. The hint, buy and temp-upgrade dialogs pause GameLogic, and their callbacks unpause
 * it. The powerup hint pauses when shown and unpauses when hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameMenu : BaseMenu
{
	public PauseMenu pauseMenu;
	public WinLoseMenu winLoseMenu;
	
	public RectTransform toolbarWave;
	public Slider[] sliders;
	public Image[] progressIcons;
	public Sprite[] progressIconSprites;
	/// <summary>
	/// Clones of toolbarWave made by InitWaves; each call destroys and rebuilds them.
	/// </summary>
	RectTransform[] _waves;
	
	public Image carrotCheck;
	public Sprite[] carrotCheckSprites;
	/// <summary>
	/// Clones of carrotCheck's parent, one per carrot enemy, filled in order by SetCarrotKillCount.
	/// </summary>
	Image[] _carrotChecks;
	/// <summary>
	/// Index of the next carrot slot to fill; SetBoss resets it to zero.
	/// </summary>
	int _killCarrotNumber;
	
	public HintMenu hintMenu;
	
	public PowerupButton[] powerupButton;
	
	public GameObject powerupHintBack;
	
	public BuyPowerupMenu buyPowerupMenu;
	
	public AdditionalLifeMenu additionalLifeMenu;
	
	public AchievementsNewWindow achievementsNewWindow;
	
	public TempUpgradeMenu tempUpgradeMenu;
	
	public Button earthQuakeButton;
	
	/// <summary>
	/// Progress is stored inverted, so 1 means nothing done; Update moves _progressCurrent toward
	/// _progressTarget.
	/// </summary>
	float _progressTarget = 1.0f;
	float _progressCurrent = 1.0f;
	
	public void Pause()
	{
		// Pausing is refused while any powerup hint is shown, so the pause menu never opens over
		// the hint overlay.
		bool allow = true;
		foreach (PowerupButton powerup in powerupButton)
		{
			if (powerup.hint.activeSelf)
			{
				allow = false;
				break;
			}
		}
		if (allow)
		{
			GameLogic.Pause();
			pauseMenu.OpenWithBack(this);
		}
	}
	
	public void PrepareGameOver(int points, int coins, bool newHighScore)
	{
		winLoseMenu.Setup(points, coins, newHighScore);
	}
	
	public void GameOver(bool win)
	{
		Debug.Log(win);
		winLoseMenu.OpenWithBack(this);
		if (win)
		{
			foreach (PowerupButton powerup in powerupButton)
			{
				powerup.WinLevel();
			}
		}
	}
	
	public override void ClickBackButton()
	{
		// Back pauses only when this menu is the top popup, or when it is the active non-popup
		// menu with no popup over it.
		if ((popup && _activePopupMenu == this) || (!popup && _activePopupMenu == null && _activeMenu == this))
			Pause();
	}
	
	public void InitWaves(float[] waves)
	{
		toolbarWave.gameObject.SetActive(true);
		if (_waves != null)
		{
			foreach (RectTransform item in _waves)
				Destroy(item.gameObject);
			_waves = null;
		}
		List<RectTransform> list = new List<RectTransform>();
		// Makes one marker for each wave except the last, whose value is the total used for
		// scaling. For example, waves {10,20,40} put markers at anchor x 0.75 and 0.5, because the
		// bar fills from right to left.
		for (int i = 0; i < waves.Length - 1; i++)
		{
			RectTransform t = (RectTransform)Instantiate(toolbarWave);
			t.parent = toolbarWave.parent;
			t.localScale = Vector3.one;
			t.anchorMax = t.anchorMin = new Vector2(1.0f - waves[i] / waves[waves.Length - 1], 1.0f);
			t.anchoredPosition = Vector2.zero;
			list.Add(t);
		}
		_waves = list.ToArray();
		// The template was activated first so its clones start active; hiding it now leaves only
		// the clones visible.
		toolbarWave.gameObject.SetActive(false);
		
		_progressTarget = 1.0f;
		_progressCurrent = 1.0f;
		
		foreach (PowerupButton powerup in powerupButton)
		{
			powerup.Reset();
		}
	}
	
	public void SetProgress(float value)
	{
		// Stores the inverted, clamped value, so 0.3 becomes a target of 0.7.
		value = 1.0f - Mathf.Clamp(value, 0.0f, 1.0f);
		_progressTarget = value;
	}
	
	public override void Update()
	{
		base.Update();
		
		float delta = _progressCurrent - _progressTarget;
		// Limits the change to 0.1 per second of frame time, so a jump from 1 to 0 takes ten
		// seconds to animate.
		delta = Mathf.Clamp(delta, -0.1f * Time.deltaTime, 0.1f * Time.deltaTime);
		_progressCurrent -= delta;
		sliders[0].value = _progressCurrent;
		// The two sliders show complementary fills of the same progress.
		sliders[1].value = 1.0f - _progressCurrent;
	}
	
	public void Start()
	{
		// Scans every Transform under the object named "Canvas" and replaces any Text that reads
		// exactly "Reloading!" with a fixed string. If no "Canvas" exists, Find returns null and
		// this line throws.
		var allTextKidsOfThis = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<allTextKidsOfThis.Length;i++)
		{
			if(allTextKidsOfThis[i].GetComponent<Text>())
			{
				print(allTextKidsOfThis[i].GetComponent<Text>().text);
				if(allTextKidsOfThis[i].GetComponent<Text>().text == "Reloading!")
				{
					allTextKidsOfThis[i].GetComponent<Text>().text = "装载中";
				}
			}
		}
		
		print(" GameMenu::Start");
	}
	void OnEnable()
	{
		print("===GameMenu==OnEnable======");
		// Calls static methods on the Android player activity class when the menu is shown and
		// hidden; the show call passes this object's name.
		AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
		c.CallStatic("showGameMenuGiftButton",transform.name);
	}
	void OnDisable()
	{
		AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
		c.CallStatic("hideGameMenuGiftButton");
		print("===GameMenu==OnDisable======");
	}
	void addMedals(string num){
		// int.Parse throws on text that is not an integer.
		Upgrade.AddMedals (int.Parse (num));
	}
	
	public void SetBoss(BOSS_TYPE value)
	{
		// The index picks a sprite from progressIconSprites, so that array needs at least 17
		// entries for PEAS. Boss types not listed keep index 0.
		int index = 0;
		sliders[0].gameObject.SetActive(false);
		sliders[1].gameObject.SetActive(false);
		switch (value)
		{
		case BOSS_TYPE.NONE:
			index = 13;
			// With no boss, positive boxPoints show slider 0 with icon 7; otherwise slider 1 shows
			// with icon 13.
			if (GameLogic.boxPoints > 0.0f)
			{
				index = 7;
				sliders[0].gameObject.SetActive(true);
			}
			else
				sliders[1].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.DEFAULT:
			index = 14;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.TOMATO:
			index = 12;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.CORN:
			index = 11;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.EGGPLANT:
			index = 10;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.ZOMBOPOLEON:
			index = 1;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.DYSON:
			index = 8;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.KING:
			index = 6;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.PUMPKIN:
			index = 3;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.CUCUMBER:
			index = 2;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.PEPPER:
			index = 4;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.PEAS:
			index = 16;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.FROGGY:
			index = 5;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.DRACULA:
			index = 9;
			sliders[0].gameObject.SetActive(true);
			break;
		case BOSS_TYPE.SECRET:
			index = 13;
			sliders[0].gameObject.SetActive(true);
			break;
		}
		foreach (Image item in progressIcons)
			item.sprite = progressIconSprites[index];
		if (_carrotChecks != null)
		{
			foreach (Image item in _carrotChecks)
				Destroy(item.transform.parent.gameObject);
			_carrotChecks = null;
		}
		// The template row is activated so its clones start active, and it is hidden again after
		// cloning.
		carrotCheck.transform.parent.gameObject.SetActive(true);
		_killCarrotNumber = 0;
		// Adds one check slot for each CARROT appearance, spaced 160 units to the left and 36
		// units down, so three carrots sit at x 0, -160 and -320. Slider 1 is hidden while this
		// tally is shown.
		if (GameLogic.carrotKillCount > 0)
		{
			sliders[1].gameObject.SetActive(false);
			List<Image> list = new List<Image>();
			int count = 0;
			foreach (EnemyAppearance item in GameLogic.enemyAppearances)
				if (item.enemyType == ENEMY_TYPE.CARROT)
					++count;
			for (int i = 0; i < count; i++)
			{
				RectTransform t = (RectTransform)Instantiate(carrotCheck.transform.parent);
				t.parent = carrotCheck.transform.parent.parent;
				t.localScale = Vector3.one;
				t.anchoredPosition = -Vector2.right * 160 * i - Vector2.up * 36;
				Image image = t.GetChild(0).GetComponent<Image>();
				list.Add(image);
				image.gameObject.SetActive(false);
			}
			_carrotChecks = list.ToArray();
		}
		carrotCheck.transform.parent.gameObject.SetActive(false);
		
		// This location number hides both sliders whatever the boss type.
		if (GameLogic.levelLocationNumber == -31)
		{
			sliders[0].gameObject.SetActive(false);
			sliders[1].gameObject.SetActive(false);
		}
	}
	
	public void SetCarrotKillCount(bool kill)
	{
		Debug.LogWarning("===this._killCarrotNumber=="+_killCarrotNumber);
		// This needs SetBoss to have built the slots; without them _carrotChecks is null and this
		// line throws.
		Debug.LogWarning("===this._carrotChecks.Length=="+_carrotChecks.Length);
		
		// Calls beyond the number of slots are ignored. Sprite 0 marks a kill and sprite 1 marks
		// any other result.
		if (_killCarrotNumber < _carrotChecks.Length)
		{
			_carrotChecks[_killCarrotNumber].gameObject.SetActive(true);
			_carrotChecks[_killCarrotNumber].sprite = carrotCheckSprites[kill ? 0 : 1];
			_killCarrotNumber++;
		}
	}
	
	public void SetHint(int index)
	{
		GameLogic.Pause();
		hintMenu.Show(index, this, delegate(bool result)
		{
			GameLogic.UnPause();
		});
	}
	
	public void UsePowerup(int value)
	{
		// UseSpec is tried only when UseExtra returns false. If both fail, the buy dialog opens
		// instead.
		if (powerupButton[value].UseExtra() || Upgrade.UseSpec(value))
		{
			switch (value)
			{
			case 0:
				GameLogic.Annihilation();
				break;
			case 1:
				GameLogic.AddPoints(BaseEnemy.SlowdownAll() * CONST.SLOWDOWN_POINTS, "SLOWDOWN ENEMIES");
				GameLogic.TakeBonus(BONUS_TYPE.FROZE);
				Enemies.Untouchable();
				powerupButton[value].SetLockTime();
				break;
			case 2:
				GameLogic.AddPoints(Fertilizer.RestoreHealth() * CONST.FIRST_AID_POINTS, "RESTORE HEALTH");
				break;
			}
			// Clearing the hint also unpauses the game through SetPowerupHint.
			SetPowerupHint(-1);
		}
		else
		{
			GameLogic.Pause();
			// On a successful purchase the callback calls UsePowerup again to apply the effect,
			// then unpauses.
			buyPowerupMenu.Show(value, this, delegate(bool result)
			{
				if (result)
				{
					UsePowerup(value);
				}
				GameLogic.UnPause();
			});
		}
	}
	
	public void ShowAdditionalLife()
	{
		additionalLifeMenu.Open();
	}
	
	public void ShowGotAchievement()
	{
		achievementsNewWindow.Show(this);
	}
	
	public void ShowTempUpgrade(int index, int value)
	{
		GameLogic.Pause();
		tempUpgradeMenu.Show(index, value, string.Empty, this, delegate(bool result)
		{
			GameLogic.UnPause();
		});
	}
	
	public void EarthQuake()
	{
		GameLogic.Earthquake();
	}
	
	public void SetPowerupHint(int index)
	{
		if (index < 0)
		{
			powerupHintBack.SetActive(false);
			foreach (PowerupButton item in powerupButton)
				item.hint.SetActive(false);
			GameLogic.UnPause();
		}
		else
		{
			powerupHintBack.SetActive(true);
			// Moves the backdrop and then the chosen button to the end of the sibling order, so
			// the button draws above the backdrop and both draw above the rest.
			powerupHintBack.transform.SetAsLastSibling();
			powerupButton[index].transform.SetAsLastSibling();
			powerupButton[index].hint.SetActive(true);
			powerupButton[index].AddExtra();
			GameLogic.Pause();
		}
	}
	
	public override void SetActive(bool value)
	{
		base.SetActive(value);
		// On showing, each button's Update is called once so its state is refreshed at once.
		if (value)
			foreach (PowerupButton item in powerupButton)
				item.Update();
	}
}
