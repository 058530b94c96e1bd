/*
 * Spawns a level's enemies from GameLogic's appearance schedule and decides when the level ends.
 * StartLevel must run first: it destroys earlier children, seeds the random timers, creates the
 * boss or secret boxes and works out wave times and the level length. On each frame that is not
 * paused, Update advances _time and the countdowns and calls UpdateDefault. That method fires each
 * appearance once _time reaches the cumulative _appearanceTime, and after the last one it
 * restarts, cycles the loop schedule with point penalties or ends the game. Static methods that
 * act through the _this instance let other code start waves, count carrots, check for a boss win
 * and finish early.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemies : MonoBehaviour 
{
	public const float DEATH_DAMAGE = 10000;
	
	public Frog frogPrefab;
	public FlyAmmo flyAmmoPrefab;

	/// <summary>
	/// Seconds since StartLevel or StartWave, compared with _appearanceTime; UpdateDefault may jump
	/// it forward or hold it back.
	/// </summary>
	float _time;
	/// <summary>
	/// This timer and the two below count down to the next friendly pilot, baron and frog attempt,
	/// and each is redrawn between its min and max when it drops below zero.
	/// </summary>
	float _timePilot;
	float _timeBaron;
	float _timeFrog;
	/// <summary>
	/// Cumulative schedule time at which the next entry fires; each fired entry adds its deltaTime.
	/// </summary>
	float _appearanceTime;
	int _currentAppearanceEnemy;
	int _currentAppearanceLoopEnemy;
	/// <summary>
	/// Carrot kills still allowed, copied at StartLevel; reaching zero in KillCarrot loses the
	/// level.
	/// </summary>
	int _carrotKillCount;
	bool _isGoodPilot;
	bool _isGoodBaron;
	bool _isFrog;
	
	BaseEnemy _boss;
	float levelTime;
	
	static Enemies _this;

	public AudioClip[] sounds;

	System.Action<int> _ca;
	System.Func<int> _cg;

	/// <summary>
	/// True only until the first friendly pilot or baron after StartLevel, which receives true in
	/// Appearance.
	/// </summary>
	bool _wasntFirstGoodPilot = true;
	/// <summary>
	/// Set by StartWave; when true, UpdateDefault restarts the main schedule instead of running the
	/// end-of-schedule handling.
	/// </summary>
	bool _wh;

	public Transform secretBoxes;
	/// <summary>
	/// Number of CARROT entries, counted only when a kill limit is set; KillCarrot and ReachCarrot
	/// count it down.
	/// </summary>
	int _carrotCount;
	public static bool gourmetEnd;
	EnemyAppearance _currentEnemyAppearance;
	float _soundTime = 5;
	
	public Animation attack;
	/// <summary>
	/// Score multiplier copied into each enemy at spawn; halved each time a schedule runs out.
	/// </summary>
	public static float pointsMul;

	public void Awake() 
	{
        _this = this;
        _cg = Upgrade.GetCoins;
        _ca = Upgrade.AddCoins;
	}
	
	public void OnDestroy() 
	{
		_this = null;
	}
	
	public static Transform GetTransform()
	{
		Transform result = null;
        if (_this != null)
        {
            result = _this.transform;
        }
		return result;
	}
	
	public void Update() 
	{
		// Returning before the timers advance freezes every schedule while paused or after the
		// end.
		if (GameLogic.isPause || GameLogic.isEnd)
		{
			return;
		}
		
		_time += Time.deltaTime;
		_timePilot -= Time.deltaTime;
		_timeBaron -= Time.deltaTime;
		_soundTime -= Time.deltaTime;
		_timeFrog -= Time.deltaTime;
		UpdateDefault();
	}

	public static void ApplyDamageBoss(float value)
	{
		if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON)
		{
            ((DefaultBoss)_this._boss).ApplyDamageBoss(value);
        }
	}

	public static void StartLevel()
	{
        if (_this == null)
        {
            return;
        }
		pointsMul = 1;
        // Destroy takes effect at the end of the frame, so old children still exist for the rest
        // of this call.
        foreach (Transform t in _this.transform)
        {
            Destroy(t.gameObject);
        }

		_this._time = 0;
        // A zero pilot timer lets the first friendly pilot appear on the first update; baron and
        // frog draw a delay between min and max.
        _this._timePilot = 0;
        _this._timeBaron = Random.value * (GameLogic.goodPilotParameter.baronMaxTime - GameLogic.goodPilotParameter.baronMinTime) + GameLogic.goodPilotParameter.baronMinTime;
        _this._isGoodPilot = GameLogic.goodPilotParameter.pilotMaxTime > 0;
        _this._isGoodBaron = GameLogic.goodPilotParameter.baronMaxTime>0;
		_this._wasntFirstGoodPilot = true;

		_this._timeFrog = Random.value * (GameLogic.frogParameter.frogMaxTime - GameLogic.frogParameter.frogMinTime) + GameLogic.frogParameter.frogMinTime;
		_this._isFrog = GameLogic.frogParameter.frogCount > 0 && GameLogic.frogParameter.frogMaxTime > 0;

		_this._soundTime = 0;

		_this._appearanceTime = 0;
        _this._currentAppearanceEnemy = 0;
		_this._currentAppearanceLoopEnemy = 0;
		_this._carrotKillCount = GameLogic.carrotKillCount;
		BOSS_TYPE bossType = GameLogic.bossType;
		
		// A DYSON level that schedules a carrot bomber in either list gets the secret boxes
		// instead; only the local bossType changes.
		if (bossType == BOSS_TYPE.DYSON)
		{
			//Дайсон
			if (GameLogic.enemyAppearances != null)
			{
				for (int i = 0; i < GameLogic.enemyAppearances.Length; i++)
				{
					if (GameLogic.enemyAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_GADGET || 
						GameLogic.enemyAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_COIN)
					{
						bossType = BOSS_TYPE.SECRET;
						break;
					}
				}
			}
			if (bossType == BOSS_TYPE.DYSON && GameLogic.enemyLoopAppearances != null)
			{
				for (int i = 0; i < GameLogic.enemyLoopAppearances.Length; i++)
				{
					if (GameLogic.enemyLoopAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_GADGET || 
						GameLogic.enemyLoopAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_COIN)
					{
						bossType = BOSS_TYPE.SECRET;
						break;
					}
				}
			}
		}
		
		switch (bossType) 
		{
			case BOSS_TYPE.NONE:
	            _this._boss = null;
				break;
			case BOSS_TYPE.DEFAULT:
	            _this._boss = Instantiate(Prefabs.bossPrefabs[1]) as DefaultBoss;
				break;
			case BOSS_TYPE.ZOMBOPOLEON:
	            _this._boss = Instantiate(Prefabs.bossPrefabs[3]) as DefaultBoss;
				break;
			case BOSS_TYPE.DYSON:
	            _this._boss = null;
				break;
			case BOSS_TYPE.KING:
	            _this._boss = Instantiate(Prefabs.bossPrefabs[4]) as DefaultBoss;
				break;
			case BOSS_TYPE.DRACULA:
	            _this._boss = Instantiate(Prefabs.bossPrefabs[5]) as DefaultBoss;
				break;
			case BOSS_TYPE.SECRET:
				// Parented here so that the next StartLevel destroys them.
				Transform t = Instantiate(_this.secretBoxes) as Transform;
				t.parent = _this.transform;
				t.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;
				t.position = new Vector3( PathClass.XToCellCenterX( 10.75f ), PathClass.YToCellBottomY( 4 ), 0.6f );
				break;
			default:
	            _this._boss = Instantiate(Prefabs.bossPrefabs[2]) as DefaultBoss;
				break;
		}
		
		// Tests GameLogic.bossType, so a DYSON level turned SECRET is skipped too; only
		// instantiated DefaultBoss bosses are parented.
		if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON && GameLogic.bossType != BOSS_TYPE.SECRET)
		{
			_this._boss.transform.parent = _this.transform;
		}

		_this.levelTime = 0;
		// levelTime sums every deltaTime, each WAVE records the running total, and the total is
		// added last. Example: INFANTRY 5, WAVE 10, INFANTRY 3 gives levelTime 18 and waves [15,
		// 18].
		List<float> waves = new List<float>();
		foreach(EnemyAppearance e in GameLogic.enemyAppearances)
		{
			_this.levelTime += e.deltaTime;
			if (e.enemyType == ENEMY_TYPE.WAVE)
			{
				waves.Add( _this.levelTime );
			}
		}
		waves.Add(_this.levelTime);
		GameLogic.InitWaves(waves.ToArray());

        _this.enabled = true;
		
		_this._carrotCount = 0;
		if (GameLogic.carrotKillCount > 0)
		{
			foreach(EnemyAppearance e in GameLogic.enemyAppearances)
			{
				if (e.enemyType == ENEMY_TYPE.CARROT)
				{
					_this._carrotCount++;
				}
			}
		}
		gourmetEnd = false;
	}
	
	BaseEnemy NewEnemy(ENEMY_TYPE type, float speedScale)
	{
		return NewEnemy(type, true, speedScale);
	}
	
	BaseEnemy NewEnemy(ENEMY_TYPE type, bool notDescent, float speedScale)
	{
		// A WAVE entry spawns nothing: it plays the attack animation and clip 8 and returns null,
		// which callers check.
		if (type == ENEMY_TYPE.WAVE)
		{
			attack.Play();
			_this.audio.clip = _this.sounds[8];
			_this.audio.Play();
			return null;
		}
		BaseEnemy result = null;
		// The six FLY_NEW types share the FLY_NEW1 prefab with _id 0 to 5; both carrot bomber
		// types share CARROT_BOMBER with the matching boxType.
		if (type >= ENEMY_TYPE.FLY_NEW1 && type <= ENEMY_TYPE.FLY_NEW6)
		{
            result = Instantiate(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.FLY_NEW1]) as BaseEnemy;
			(result as AeroEnemy)._id = (int)type - (int)ENEMY_TYPE.FLY_NEW1;
		}
		else
		if (type == ENEMY_TYPE.CARROT_BOMBER_GADGET || type == ENEMY_TYPE.CARROT_BOMBER_COIN)
		{
            result = Instantiate(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.CARROT_BOMBER]) as BaseEnemy;
			(result as CarrotBomber).boxType = type == ENEMY_TYPE.CARROT_BOMBER_GADGET ? CARROT_BOX_TYPE.GADGET : CARROT_BOX_TYPE.COINS;
		}
		else
		{
			result = Instantiate(Prefabs.enemyPrefabs[(int)type]) as BaseEnemy;
		}
		result.transform.parent = transform;
		// Copied at spawn, so later halving leaves living enemies unchanged.
		result.pointsMul = pointsMul;
		result.speedScale = speedScale;
		// Schedule spawns show the magic effect; DescentEnemy passes false.
		if (notDescent)
		{
			GameLogic.ViewEnemyMagic();
		}
		return result;
	}
	
	/// <summary>
	/// Base score per type, used doubled and negated as the loop penalty and as the early-end
	/// bonus; unlisted types score 0. Pilot and baron add 80 per descent count, e.g. countPilot 2
	/// gives 117 + 160 = 277.
	/// </summary>
	int GetEnemyPoints(ENEMY_TYPE type)
	{
		int result = 0;
		switch (type)
		{
			case ENEMY_TYPE.INFANTRY			:result = 80;		break;
			case ENEMY_TYPE.HEAVY_INFANTRY		:result = 80;		break;
			case ENEMY_TYPE.KAMIKAZE			:result = 167;		break;
			case ENEMY_TYPE.PILOT				:result = 117 + GameLogic.descentParameter.countPilot*80;		break;
			case ENEMY_TYPE.RED_BARON			:result = 170 + GameLogic.descentParameter.countBaron*80;		break;
			case ENEMY_TYPE.GRAVEDIGGER			:result = 210;		break;
			case ENEMY_TYPE.SENIOR_GRAVEDIGGER	:result = 260;		break;
			case ENEMY_TYPE.INTELLIGENT			:result = 178;		break;
			case ENEMY_TYPE.ELUSIVE				:result = 217;		break;
			case ENEMY_TYPE.STURDY_FELLOW		:result = 268;		break;
			case ENEMY_TYPE.PYROTECHNIST		:result = 318;		break;
			case ENEMY_TYPE.JACKSON				:result = 387;		break;
			case ENEMY_TYPE.GORILLA				:result = 275;		break;
			case ENEMY_TYPE.GORILLA_BIG			:result = 358;		break;
			case ENEMY_TYPE.BOX_PEPPER			:result = CONST.PARASHUTE_BOX_POINTS[0];		break;
			case ENEMY_TYPE.BOX_CUCUMBER		:result = CONST.PARASHUTE_BOX_POINTS[1];		break;
			case ENEMY_TYPE.BOX_TOMATO			:result = CONST.PARASHUTE_BOX_POINTS[2];		break;
			case ENEMY_TYPE.BOX_SUNFLOWER		:result = CONST.PARASHUTE_BOX_POINTS[3];		break;
			case ENEMY_TYPE.BOX_PEAS			:result = CONST.PARASHUTE_BOX_POINTS[4];		break;
			case ENEMY_TYPE.BOX_CORN			:result = CONST.PARASHUTE_BOX_POINTS[5];		break;
			case ENEMY_TYPE.CARROT_BOMBER_COIN	:result = 400;		break;
			case ENEMY_TYPE.CARROT_BOMBER_GADGET:result = 400;		break;
		}
		return result;
	}


	public static void Untouchable() 
	{
        if (_this == null)
        {
            return;
        }
        _this.audio.clip = _this.sounds[7];
        _this.audio.Play();
	}
	
	public static void StartWave() 
	{
		_this._currentAppearanceEnemy = 0;
		_this._appearanceTime = _this._time = 0;
		// Adds one coin, measures the change and removes it: a balance of 10 reads 11, c2 = 10 -
		// 11 = -1 and _wh is false; any other change sets _wh.
		int c2 = _this._cg();
		_this._ca(1);
		c2 -=  _this._cg();
		_this._ca(-1);
		_this._wh = (c2!=-1);
		gourmetEnd = false;
	}

	void UpdateDefault() 
	{
		// When the countdown ends and nothing is playing, a random one of the first seven clips is
		// chosen and the next try is 10 to 15 s away.
		if (_soundTime <= 0 && !audio.isPlaying)
		{
			_soundTime = Random.value * 5 + 10;
			audio.clip = sounds[(int)(Random.value * 7)];
			// Levels numbered 13, 29, 34 or 42 from 1 stay silent, though the clip and timer are
			// still reset.
			switch (GameLogic.levelLocationNumber+1)
			{
				case 13:
				case 29:
				case 34:
				case 42:
					break;
				default:
					audio.Play();
					break;
			}
		}
		
		if (_currentAppearanceEnemy >= GameLogic.enemyAppearances.Length)
		{
			if (_wh)
			{
				_currentAppearanceEnemy = 0;
			}
			else
			{
				// The DYSON boss is created only here, after the main schedule, and kept in _boss
				// so that it spawns once.
				if (_boss == null && GameLogic.bossType == BOSS_TYPE.DYSON)
				{
					_boss = NewEnemy((ENEMY_TYPE)18, 1);
					_boss.Appearance();
				}
				if (_boss != null && !_boss.enabled)
				{
					_boss.enabled = true;
				}
				// выбрасываем оставшихся врагов
				if (GameLogic.enemyLoopAppearances != null && GameLogic.enemyLoopAppearances.Length > 0)
				{
					// Fires every loop entry that is due this frame, wrapping around the list;
					// each finished cycle halves pointsMul, and outside DYSON levels each spawn
					// costs twice its points.
					while (_time >= _appearanceTime)
					{
						EnemyAppearance enemyAppearance = GameLogic.enemyLoopAppearances[_currentAppearanceLoopEnemy++];
						if (_currentAppearanceLoopEnemy >= GameLogic.enemyLoopAppearances.Length)
						{
							_currentAppearanceLoopEnemy = 0;
							//Применяется наказание, когда я первый раз начинаю повторять эту цитку из АП
							pointsMul*=0.5f;
						}
						_appearanceTime += enemyAppearance.deltaTime;
						BaseEnemy enemy = NewEnemy(enemyAppearance.enemyType, enemyAppearance.speedScale);
						if (enemy != null)
						{
							if (GameLogic.bossType != BOSS_TYPE.DYSON)
							{
								GameLogic.AddPoints( -GetEnemyPoints(enemyAppearance.enemyType)*2, "LOOP PENALTY "+enemyAppearance.enemyType );
							}
							enemy.Appearance();
						}
						// On boss levels each scheduled pilot or baron also calls Captain.AirHelp.
						if (enemyAppearance.enemyType == ENEMY_TYPE.PILOT || enemyAppearance.enemyType == ENEMY_TYPE.RED_BARON)
						{
							if (GameLogic.bossType != BOSS_TYPE.NONE)
							{
								Captain.AirHelp();
							}
						}
					}
				}
				else
				{
					// With no loop schedule the level ends when only plates are left and no bonus
					// chances remain, and it is won if there is no box target or the target was
					// met. gourmetEnd is set only when a target exists, which blocks repeats until
					// StartWave or StartLevel clears it.
					if (BaseEnemy.all.Count - PlateEnemy.all.Count <= 0 && GameLogic.bonusChanses.totalCount <= 0 && !gourmetEnd)
					{
						GameLogic.GameOver(GameLogic.boxPoints <= 0.0f || GameLogic.currentBoxPoints >= GameLogic.boxPoints);
						gourmetEnd = GameLogic.boxPoints > 0;
					}
				}
			}
		}
		else
		{
			// A bossHealth threshold only speeds things up: e.g. 0.5 with the boss at 40 of 100
			// (0.4) fires the next entry now.
			if (GameLogic.bossType != BOSS_TYPE.NONE && _currentEnemyAppearance != null && _currentEnemyAppearance.bossHealth > 0)
			{
				if (_boss == null || _boss.health/_boss.healthMax < _currentEnemyAppearance.bossHealth)
				{
					_time = _appearanceTime;
				}
			}
			if (_currentEnemyAppearance != null && _currentEnemyAppearance.waitForDeath)
			{
				// waitForDeath holds _time 0.1 s short until at most one non-plate enemy is left,
				// or none on boss levels.
				if (BaseEnemy.all.Count - PlateEnemy.all.Count <= (GameLogic.bossType == BOSS_TYPE.NONE?1:0))
				{
					_time = _appearanceTime;
				}
				else
				{
					_time = _appearanceTime - 0.1f;
				}
			}
			
			while (_time >= _appearanceTime && _currentAppearanceEnemy < GameLogic.enemyAppearances.Length)
			{
				// Before moving past an entry that had a health threshold, the boss is told via
				// HaveProblem.
				if (_currentEnemyAppearance != null && _currentEnemyAppearance.bossHealth > 0 && GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON)
				{
					((DefaultBoss)_this._boss).HaveProblem();
				}

				_currentEnemyAppearance = GameLogic.enemyAppearances[_currentAppearanceEnemy++];
				_appearanceTime += _currentEnemyAppearance.deltaTime;
				BaseEnemy enemy = NewEnemy(_currentEnemyAppearance.enemyType, _currentEnemyAppearance.speedScale);
				if (enemy != null)
				{
					enemy.Appearance();
				}
				if (_currentEnemyAppearance.enemyType == ENEMY_TYPE.PILOT || _currentEnemyAppearance.enemyType == ENEMY_TYPE.RED_BARON)
				{
					if (GameLogic.bossType != BOSS_TYPE.NONE)
					{
						Captain.AirHelp();
					}
				}
			}
			// Runs in the frame the last entry fires, so pointsMul halves once per pass through
			// the schedule.
			if (_currentAppearanceEnemy >= GameLogic.enemyAppearances.Length)
			{
				//Применяется наказание, когда я первый раз начинаю повторять эту цитку из АП
				pointsMul*=0.5f;
			}
		}
		
		if (_isGoodPilot && _timePilot < 0) // НПС пилот
		{
			_timePilot = Random.value * (GameLogic.goodPilotParameter.pilotMaxTime - GameLogic.goodPilotParameter.pilotMinTime) + GameLogic.goodPilotParameter.pilotMinTime;
			var pilot = Instantiate(Prefabs.goodPilotBase[0]) as GoodPilotBase;
			pilot.transform.parent = transform;
			pilot.Appearance(_wasntFirstGoodPilot);
			_wasntFirstGoodPilot = false;
		}
		
		if (_isGoodBaron && _timeBaron < 0) // НПС Барон
		{
			_timeBaron = Random.value * (GameLogic.goodPilotParameter.baronMaxTime - GameLogic.goodPilotParameter.baronMinTime) + GameLogic.goodPilotParameter.baronMinTime;
			var pilot = Instantiate(Prefabs.goodPilotBase[1]) as GoodPilotBase;
			pilot.transform.parent = transform;
			pilot.Appearance(_wasntFirstGoodPilot);
			_wasntFirstGoodPilot = false;
		}

		// The timer is redrawn even when the frog limit is reached, so the next try waits a full
		// new interval.
		if (_isFrog && _timeFrog < 0)
		{
			_timeFrog = Random.value * (GameLogic.frogParameter.frogMaxTime - GameLogic.frogParameter.frogMinTime) + GameLogic.frogParameter.frogMinTime;
			if (Frog.Count < GameLogic.frogParameter.frogCount)
			{
                Frog v = Instantiate(frogPrefab) as Frog;
				v.transform.parent = transform;
				v.Appearance();
			}
		}

		float progress;
		// Progress comes from the box target first, then boss damage, then bonuses, then elapsed
		// time; SECRET skips the boss step.
		if (GameLogic.boxPoints > 0)
		{
			progress = GameLogic.currentBoxPoints / GameLogic.boxPoints;
		}
		else if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.SECRET)
		{
			if (_boss != null)
			{
				// Example: healthMax 200 and health 50 give 0.75, scaled to 0.4875 when the boss
				// must retire.
				progress = _boss.healthMax > 0 ? (_boss.healthMax - _boss.health) / _boss.healthMax : 0;
				if (CONST.MUST_BOSS_RETIRE(BOSS_TYPE.NONE, GameLogic.locationNumber, GameLogic.levelNumber))
				{
					progress = progress * 0.65f;
				}
			}
			else
			{
				progress = 0;
			}
		}
		else if (GameLogic.bonusChanses.totalCount > 0)
		{
			// Collected bonuses over remaining chances plus live AeroBase objects.
			progress = 1.0f*Bonuses.count / (GameLogic.bonusChanses.totalCount+AeroBase.all.Count);
		}
		else
		{
			progress = levelTime > 0 ? _time / levelTime : 0;
		}
		GameLogic.SetProgress(progress);
	}
	
	public static BaseEnemy DescentEnemy(ENEMY_TYPE type)
	{
        if (_this == null)
        {
            return null;
        }
		// Descent spawns use speed 1 and no magic effect; null when no instance exists.
		return _this.NewEnemy(type, false, 1);
	}
	
	public static void KillCarrot()
	{
		_this._carrotCount--;
		// Only with a kill limit; loss is checked before win, so using up the last allowed kill
		// loses even on the final carrot.
		if (_this._carrotKillCount > 0)
		{
			_this._carrotKillCount--;
			GameLogic.SetCarrotKillCount(true);
			
			if (_this._carrotKillCount <= 0) // Битва с гурманом. Лимит морковок кончился
			{
				GameLogic.ForceLose();
				return;
			}
			
			if (_this._carrotCount <= 0)// Битва с гурманом. Все морковки сожраны
			{
				StartWin();
				GameLogic.GameOver(true);
			}
		}
	}
	
	public static void ReachCarrot()
	{
		GameLogic.SetCarrotKillCount(false);

		// Counts off a carrot without touching the limit; StartWin runs before GameOver, so the
		// rest of the schedule is scored first.
		if (--_this._carrotCount <= 0)// Битва с гурманом. Все морковки сожраны
		{
			StartWin();
			GameLogic.GameOver(true);
        }
    }

    /// <summary>
    /// A fraction from 0 to 1 despite the name, or 0 with no instance or boss.
    /// </summary>
    public static float bossHealthPercent
    {
        get { return _this != null && _this._boss != null ? _this._boss.health / _this._boss.healthMax : 0f; }
    }


    public static void CheckBossWin() 
	{
		// && binds tighter than ||: a non-SECRET boss level with the boss missing or dead, or a
		// kill-limit level with no carrots left.
		if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.SECRET && 
			(_this._boss == null || _this._boss.health <= 0 ) || 
			GameLogic.carrotKillCount > 0 && _this._carrotCount <= 0
			)
		{
			GameLogic.GameOver(true);
		}
	}
	
	/// <summary>
	/// Retires every enemy and, outside DYSON, scores each unplayed entry at its base points
	/// without pointsMul.
	/// </summary>
	public static void StartWin() 
	{ 
		foreach(BaseEnemy e in BaseEnemy.all)
		{
			e.StartRetire();
		}
		Debug.Log(GameLogic.bossType);
		if (GameLogic.bossType != BOSS_TYPE.DYSON)
		{
			while (_this._currentAppearanceEnemy < GameLogic.enemyAppearances.Length) 
			{
				_this._currentEnemyAppearance = GameLogic.enemyAppearances[_this._currentAppearanceEnemy++];
				GameLogic.AddPoints(_this.GetEnemyPoints(_this._currentEnemyAppearance.enemyType), "EARLY END "+_this._currentEnemyAppearance.enemyType);
			}
		}
		// Disabling stops Update, so spawning and timers halt.
		_this.enabled = false;
    }
}
