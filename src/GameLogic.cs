using UnityEngine;
using UnityEngine.UI;
using System;
using P31;

public partial class GameLogic : MonoBehaviour {
	private GAME_PHASE _phase;
	public PlantControl plants;
	public AllLevels allLevels;
	public GameLevel curentLevel;
	
	private static int _levelLocationNumber;
	
	public static GameLevel GetLevel(int locationNumber, int levelNumber){
		GameLevel result = new GameLevel();
		result.FromString(levelNumber < 0 ? _this.allLevels.introLevel.text : _this.allLevels[locationNumber][levelNumber].text);
		return result;
	}
	
	
	public static int levelLocationNumber{
		get{
			return _levelLocationNumber;
		}
	}
	
	public static int levelNumber{
		get{
			return _levelLocationNumber % 30;
		}
	}
	
	public static int locationNumber{
		get{
			return _levelLocationNumber / 30;
		}
	}
	
	public static void SetLevelLocationNumber(int levelNumber, int locationNumber){
		_levelLocationNumber = locationNumber * 30 + levelNumber;
	}
	
	private static GameLogic _this;
	
	public void Awake(){
		_this = this;
	}
	
	
	public static bool inGame{
		get{
			return _this != null;
		}
	}
	
	public void OnDestroy(){
		_this = null;
		Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;
		if(locationNumber < 0) SetLevelLocationNumber(levelNumber, 0);
	}
	
	// Use this for initialization
	public void Start () {
		PreStartLevel(true);
	}
	
	
	
	private float _time;
	public static bool _wasLoser;
	
	public static bool lifeSpent{
		get{
			return _this != null && _this._lifeSpent && !(locationNumber < 0);
		}
	}
	
	
	private float _roundTime;
	private bool _lifeSpent;
	private int _killEnemyCount;
	
	private bool _tomatoShot;
	private bool _cornShot;
	private int _hintNumber = 1;
	private int _tomatoSecondHint = 1;
	public static void ShotTomato(bool tomato){
		_this._tomatoSecondHint = -1;
		if(tomato) _this._tomatoShot = true;
		else _this._cornShot = true;
	}
	
	public static void  IntroTutorial()
	{
		if(_this != null && _this._tomatoSecondHint > 0 && levelLocationNumber == -31){
			SetHint(15);	_this._tomatoSecondHint = -1;
		}
	}
	
	// Update is called once per frame
	public FogAnim fog;
	public Texture[] shelfTextures;
	public Material shelfMaterial;
	
	float _boxPoints;
	bool _win;
	bool _showAdditionalLife;
	bool hasFreeAdRelife;
	public void Update () {
		switch(_phase){
		case GAME_PHASE.MENU:
			break;
		case GAME_PHASE.START_LEVEL:
			break;
		case GAME_PHASE.PLAY:
			_roundTime += Time.deltaTime;
			if(!_lifeSpent && _roundTime >= CONST.FREE_ROUND_TIME){
				_lifeSpent = true;
				if(locationNumber >= 0){
					Upgrade.SpendLife();
				}
				Debug.Log("SpendLife");
			}
			
			if(_roundTime > 20f * _hintNumber && levelLocationNumber == 1 && Enemies.bossHealthPercent >= 1f - 0.05f*_hintNumber){
				_hintNumber++;
				SetHint(13);
			}
			
			if(_tomatoSecondHint > 0 && _roundTime > 12f * _tomatoSecondHint && levelLocationNumber == 2){
				SetHint(1);		_tomatoSecondHint++;
			}
			
			if(_roundTime > CONST.TEMP_UPGRADE_TIME && Upgrade.tempUpgrade == UPGRADE_ENTITY.ALL
				&& System.Array.IndexOf<int>(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber) >= 0
				&& Upgrade.GetValue((UPGRADE_ENTITY)System.Array.IndexOf<int>(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber)) < 2)
			{
				int was = Upgrade.GetValue((UPGRADE_ENTITY)System.Array.IndexOf<int>(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber));
				gameMenu.ShowTempUpgrade(
					(int)(Upgrade.tempUpgrade = (UPGRADE_ENTITY)System.Array.IndexOf<int>(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber))
					, was);
				AfterUpgrade();
			}
			break;
		case GAME_PHASE.PAUSE:
			break;
		case GAME_PHASE.END_LEVEL:
			_time += Time.deltaTime;
			if((locationNumber >= 3 && _win) || locationNumber < 0 || levelLocationNumber == -31){
				fade.color = Color.black * _time * 0.25f;
			}
			
			if(_time > CONST.END_LEVEL_DELAY){
				if(locationNumber >= 0 && _win && APvDZ_Progress.showMoPub && !Review_APvDZ.MustShow(levelLocationNumber) && !string.IsNullOrEmpty(APvDZ_Platform.chartboostAppId) && System.DateTime.UtcNow > MoPubAd._dt){
				}
				_phase = GAME_PHASE.MENU;
				_wasLoser = false;
				if(locationNumber < 0){
					PlayerPrefs.SetInt("was_intro", 1);
					Application.LoadLevelAsync("04_intro");
				}else if(locationNumber >= 3 && _win){
					// The final scene stands for the map's walk, as in WinLoseMenu.GoToMap, so the flag is cleared.
					LevelSelectMenu.needMove = false;
					Application.LoadLevelAsync("05_final");
				}else if(APvDZ_Progress.newAchievements.Count > 0){
					gameMenu.ShowGotAchievement();
				}else gameMenu.GameOver(_win);
			}
			break;
		}
	}
	
	public static bool isPause{
		get{
			if(_this == null) return true;
			bool result = _this._phase != GAME_PHASE.PLAY;
			if(_this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU){
				result = false;
			}
			return result;
		}
	}
	
	public static bool isStartingLevel{
		get{
			return _this == null || _this._phase == GAME_PHASE.START_LEVEL;
		}
	}
	
	public static bool isLose{
		get{
			if(_this == null) return false;
			return (_this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU) && !_this._win;
		}
	}
	
	public static bool isEnd{
		get{
			if(_this == null) return false;
			return _this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU;
		}
	}
	
	public static void Pause(){
		if(_this != null && _this._phase == GAME_PHASE.PLAY){
			_this._phase = GAME_PHASE.PAUSE;
		}
	}
	
	public static void UnPause(){
		if(_this != null && _this._phase == GAME_PHASE.PAUSE){
			_this._phase = GAME_PHASE.PLAY;
		}
	}
	
	public static void TogglePause(){
		if(_this != null){
			if(isPause) UnPause();
			else Pause();
		}
	}
	
	public GameMenu gameMenu;
	public Image fade;
	public AudioClip[] musics;
	
	public static void PreStartLevel(bool fromMainMenu){
		Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;
		APvDZ_Progress.ResetParamAll();
		APvDZ_Progress.SetPlayed(locationNumber, levelNumber);
		_this.curentLevel = GetLevel(locationNumber, levelNumber);
		
		CarrotBox.Reset();
		BaseMenu.CloseOpened();
		string win_lose = LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER).Split('\n')[0];
		if(locationNumber >= 0) win_lose = win_lose + (levelLocationNumber+1).ToString();
		APvDZ_Progress.CalculateComplexity();
		_this.shelfMaterial.mainTexture = _this.shelfTextures[locationNumber < 0 ? 3 : locationNumber];
		_this.plants.StartLevel(_this.curentLevel.plants);
		_this.curentLevel.bonusChanses.Normalize();
		PathClass.Generate();
		UnPause();
		Enemies.StartLevel();
		Bonuses.StartLevel();
		Fertilizer.Init();
		
		_this.gameMenu.SetBoss(GameLogic.bossType);
		
		_this._levelPoints = 18000;
		_this._levelCoins = 0;
		_this._coinsCoins = 0;
		_this.hasFreeAdRelife = false;
		_this._showAdditionalLife = false;
		_this._phase = GAME_PHASE.START_LEVEL;
		_this._time = 0;
		_this._boxPoints = 0;
		
		_this._roundTime = 0;
		_this._lifeSpent = false;
		
		_this.fog.Show(_this.curentLevel.fog);
		
		_this._hintNumber = 1;
		_this._tomatoSecondHint = 1;
		
		ApplicationStatistics.StartLevel();
		
		_this._killEnemyCount = 0;
		_this._tomatoShot = false;
		_this._cornShot = false;
		if(levelLocationNumber == -31)
			ApplicationStatistics.ZeroStart(fromMainMenu ? "MainMenu" : "Restart");
		
		SetEnableEarthQuake(false);
		
		_this.audio.clip = _this.musics[0];
		_this.audio.loop = true;
		_this.audio.Play();
	}
	
	
	public static void StartLevel(){
		_this._phase = GAME_PHASE.PLAY;
		_this.gameMenu.Open();
		_this.wasShowFirstEnemy = false;
		_this.wasShowFirstEnemyNumber = 0;
	}
	
	private int _levelPoints;
	
	private int _levelCoins;
	private int _coinsCoins;
	
	
	
	public static BonusChanses bonusChanses{
		get{
			return _this == null ? null : _this.curentLevel.bonusChanses;
		}
	}
	public static DescentParameter descentParameter{
		get{
			return _this == null ? null : _this.curentLevel.descentParameter;
		}
	}
	public static KamikazeParameter kamikazeParameter{
		get{
			return _this == null ? null : _this.curentLevel.kamikazeParameter;
		}
	}
	public static GoodPilotParameter goodPilotParameter{
		get{
			return _this == null ? null : _this.curentLevel.goodPilotParameter;
		}
	}
	
	public static int carrotKillCount{
		get{
			return _this == null ? 0 : _this.curentLevel.carrotKillCount;
		}
	}
	
	public static EnemyAppearance[] enemyAppearances{
		get{
			return _this == null ? null : _this.curentLevel.enemyAppearances;
		}
	}
	public static EnemyAppearance[] enemyLoopAppearances{
		get{
			return _this == null || bossType == BOSS_TYPE.NONE ? null : _this.curentLevel.enemyLoopAppearances;
		}
	}
	public static BOSS_TYPE bossType{
		get{
			return _this == null ? BOSS_TYPE.NONE : _this.curentLevel.bossType;
		}
	}
	public static ShelfPosition[] shelfPositions{
		get{
			return _this == null ? null : _this.curentLevel.shelfPositions;
		}
	}
	
	public static ShelfStuff[] shelfStuffs{
		get{
			return _this == null ? null : _this.curentLevel.shelfStuffs;
		}
	}
	
	public static FrogParameter frogParameter{
		get{
			return _this == null ? null : _this.curentLevel.frogParameter;
		}
	}
	
	public static float currentBoxPoints{
		get{
			return _this == null ? 0 : _this._boxPoints;
		}
	}
	public static float boxPoints{
		get{
			return _this == null ? 0 : _this.curentLevel.boxPoints;
		}
	}
	
	public static float dysonSpeed{
		get{
			return _this == null || _this.curentLevel.bossSpeed <= 0 ? 0.1f : _this.curentLevel.bossSpeed;
		}
	}
	
	public static float GetBossHealth(BOSS_TYPE bossType){
		return _this == null || _this.curentLevel.bossHealth <= 0 ? CONST.BOSS_HEALTH(bossType) : _this.curentLevel.bossHealth;
	}
	
	public static void AddBoxPoints(float value){
		if(_this != null){
			_this._boxPoints += value;
			if(_this._boxPoints <= 0) _this._boxPoints = 0;
			else if(_this._boxPoints >= boxPoints) {
				GameOver(true);
				SetProgress(1f);
			}
		}
	}
	
	
	public static void AfterUpgrade(){
		if(_this == null) return;
		_this.plants.AfterUpgrade();
	}
	
	
	public static void AddPoints(int value, string reason = "UNKNOWN"){
		if(_this == null || value == 0) return;
		_this._levelPoints += value;
		if(_this._levelPoints < 0) _this._levelPoints = 0;
	}
	public static void DeKillEnemy(int value){
		_this._killEnemyCount -= value;
	}
	
	public static void ContinueAfterGameOver(){
		UnPause();
		_this.gameMenu.Open();
		AddPoints((CONST.ADDITIONAL_LIFE_ALL ? Fertilizer.RestoreAllHealth() : Fertilizer.RestoreHealth()) * CONST.FIRST_AID_POINTS, "RESTORE HEALTH");

		_this._showAdditionalLife = false;
		
		if(Enemies.gourmetEnd) Enemies.StartWave();
		
		Enemies.CheckBossWin();
	}
	public static void ForceLose(){
		_this._showAdditionalLife = true;
		GameOver(false);
	}
	
	public static void showad(int type){
#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass activity = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
		activity.CallStatic("showAd", type);
#endif
	}
	
	public static void ShowAdFreeRelife(){
		_this.hasFreeAdRelife = true;
#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass activity = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
		activity.CallStatic("showAdFreeRelife", _this.transform.name);
#endif
	}
	
	
	
	public void freeReliveResult(string result){
		if(result == "false") {UnPause(); GameOver(false);}
		else ContinueAfterGameOver();
	}
	
	public static void TakeBonus(BONUS_TYPE type){
		if(_this == null) return;
		switch (type) {
			case BONUS_TYPE.RELOAD:
				Bonuses.Reload();
				break;
			case BONUS_TYPE.HEALTH:
				Fertilizer.RestoreHealth();
				break;
			case BONUS_TYPE.FROZE:
				BaseEnemy.FreezeAll();
				break;
			case BONUS_TYPE.SLOW:
				BaseEnemy.SlowdownAll();
				break;
			case BONUS_TYPE.POISON:
				BaseEnemy.PoisonAll();
				break;
			case BONUS_TYPE.COIN_SILVER:
				_this._coinsCoins += 10;
				break;
			case BONUS_TYPE.COIN_GOLD:
				_this._coinsCoins += 20;
				break;
			case BONUS_TYPE.EARTHQUAKE:
				Bonuses.canShake = true;
				SetEnableEarthQuake(true);
				break;
		}
	}
	
	public static void TakeGadget(int index){
		_this.plants.TakeGadget(index);
	}
	
	public static void Quake(){
		if(_this == null) return;
		_this.plants.Quake();
	}
	
	public static void Annihilation(){
		if(_this == null) return;
		_this.plants.Annihilation();
	}
	
	public static void Earthquake(){
		if(_this == null) return;
		_this.plants.Earthquake();
	}
	
	public void OnApplicationPause(bool pause){
		if(_phase == GAME_PHASE.PLAY && !_this._showAdditionalLife){
			gameMenu.Pause();
		}
		Debug.Log("PAuse GL " + pause);
	}
	
	private bool wasShowFirstEnemy;
	private int wasShowFirstEnemyNumber;
	
	public static void ViewEnemyMagic(){
		if(!_this.wasShowFirstEnemy) {
			_this.wasShowFirstEnemyNumber++;
			int levelHint = -1;
			switch (levelLocationNumber){
			case 16:
				if(APvDZ_Progress.GetLevelPoints() <= 0) _this.gameMenu.SetPowerupHint(2);
				_this.wasShowFirstEnemy = true;
				break;
			case 12:
				if(_this.wasShowFirstEnemyNumber >= 16*2){
					if(APvDZ_Progress.GetLevelPoints() <= 0) _this.gameMenu.SetPowerupHint(1);
					_this.wasShowFirstEnemy = true;
				}
				break;
			case 23:
				if(_this.wasShowFirstEnemyNumber >= 11*2){
					if(APvDZ_Progress.GetLevelPoints() <= 0) _this.gameMenu.SetPowerupHint(0);
					_this.wasShowFirstEnemy = true;
				}
				break;
			}
			if(levelHint >= 0) SetHint(levelHint);
		}
	}
	public static bool KamikazeHint(bool destroy = false){
		if(!_this.wasShowFirstEnemy){
			switch (levelLocationNumber){
			case 11://first kamikaze
				if(destroy) {_this.wasShowFirstEnemy = true; return false;}
				SetHint(5);
				return true;
			case 13://first kamikaze
				_this.wasShowFirstEnemy = true; goto case 11;
			}
		}
		return false;
	}
	public static bool ViewEnemy(Type enemyType){
		if(!_this.wasShowFirstEnemy) {
			switch (levelLocationNumber){
			case 16:
			case 12:
			case 23:
				return false;
			}
			int levelHint = -1;
			_this.wasShowFirstEnemyNumber++;
			switch(levelLocationNumber){
			case 0:
				levelHint = 0; break;
			case 1:
				levelHint = 13; break;
			case 2:
				levelHint = 1; break;
			case 3:
				if(enemyType == typeof(Carrot)) levelHint = 12;
				break;
			case 6:
				if(_this.wasShowFirstEnemyNumber == 1) levelHint = 11; break;
			case 7:
				levelHint = 2; break;
			case 68://sturlyFellows
				if(enemyType == typeof(SturdyFellow)) levelHint = 6; break;
			case 65://frog
				if(enemyType == typeof(Frog)) levelHint = 7; break;
			case 63://bonus
				if(enemyType == typeof(Bonus)) levelHint = 10; break;
			case -4://aero
				if(enemyType == typeof(AeroEnemy)) levelHint = 9; break;
			case 19://baron
				if(enemyType == typeof(RedBaron)) levelHint = 3; break;
			case 18://parachut
				if(enemyType == typeof(Parachute)) levelHint = 4; break;
			case -31:
				levelHint = 14; break;
			case 41://bomberRaket
				if(enemyType == typeof(Pyrotechnist)) levelHint = 8; break;
			}
			if(levelHint >= 0) {
				if(levelHint != 11) _this.wasShowFirstEnemy = true;
				SetHint(levelHint);
			}
		}
		return false;
	}
	public static void DeathEnemy(Type enemyType, float pointsMul){
		if(_this == null) return;
		
		if(enemyType == typeof(Infantry)) AddPoints(80, "KILL INFANTRY");
		else if(enemyType == typeof(HeavyInfantry)) AddPoints(80, "KILL HEAVY INFANTRY");
		else if(enemyType == typeof(Kamikaze)) AddPoints(167, "KILL KAMIKAZE");
		else if(enemyType == typeof(Gravedigger)) AddPoints(160, "KILL GRAVEDIGGER");
		else if(enemyType == typeof(SeniorGravedigger)) AddPoints(210, "KILL SENIOR_GRAVEDIGGER");
		else if(enemyType == typeof(PlateEnemy)) AddPoints(50, "KILL PLATE");
		else if(enemyType == typeof(Pyrotechnist)) AddPoints(268, "KILL PYROTECHNIST");
		else if(enemyType == typeof(PyrotechnistRocket)) AddPoints(50, "KILL ROCKET");
		else if(enemyType == typeof(Jackson)) AddPoints(387, "KILL JACKSON");
		else if(enemyType == typeof(Pilot)) AddPoints(117, "KILL PILOT");
		else if(enemyType == typeof(RedBaron)) AddPoints(170, "KILL RED BARON");
		else if(enemyType == typeof(Elusive)) AddPoints(217, "KILL ELUSIVE");
		else if(enemyType == typeof(Intelligent)) AddPoints(178, "KILL INTELLIGENT");
		else if(enemyType == typeof(SturdyFellow)) AddPoints(268, "KILL STURDLY FELLOW");
		else if(enemyType == typeof(Captain)) AddPoints(4000, "KILL CAPTAIN");
		else if(enemyType == typeof(Dracula)) AddPoints(5000, "KILL DRACULA");
		else if(enemyType == typeof(Zombopoleon)) AddPoints(6000, "KILL ZOMBOPOLEON");
		else if(enemyType == typeof(Dyson)) AddPoints(5500, "KILL DYSON");
		else if(enemyType == typeof(KingBoss)) AddPoints(7000, "KILL KING");
		else if(enemyType == typeof(BossPlant)) AddPoints(500, "KILL PLANT BOX");
		else if(enemyType == typeof(Carrot)) AddPoints(-100, "KILL CARROT");
		else if(enemyType == typeof(CarrotBox)) AddPoints(-100, "KILL CARROT");
		
		_this._killEnemyCount++;
		Debug.Log("DeathEnemy " + enemyType);
	}
	
	public static bool CanAnnihilation(){
		if(_this == null) return false;
		return _this.plants.CanAnnihilation();
	}
	
	public static void SetProgress(float value){
		if(_this != null) _this.gameMenu.SetProgress(value);
	}
	
	public static void InitWaves(float[] waves){
		if(_this != null) _this.gameMenu.InitWaves(waves);
	}
	
	public static void SetCarrotKillCount(bool kill){
		if(_this != null) _this.gameMenu.SetCarrotKillCount(kill);
	}
	
	public static void SetHint(int index){
		if(_this != null && _this.gameMenu.gameObject.activeSelf) _this.gameMenu.SetHint(index);
	}
	
	public static void SetEnableEarthQuake(bool value){
		if(_this != null) _this.gameMenu.earthQuakeButton.gameObject.SetActive(value);
	}
}
