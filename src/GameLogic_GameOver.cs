using UnityEngine;
using System.Collections.Generic;

public partial class GameLogic {
	/// <summary>
	/// Ends the level once; later calls are ignored. The first loss of a level offers a continue
	/// instead: the free ad relife first, and when that has been tried, the medal menu. ForceLose
	/// skips the offer. The result goes to the progress, the shop offers and the win/lose menu.
	/// </summary>
	public static void GameOver(bool win){
		if(_this == null || isEnd) return;
		if(!win && !_this._showAdditionalLife && !_wasLoser && locationNumber >= 0){
			Pause();
			// The ad's answer comes back through freeReliveResult.
			if(!_this.hasFreeAdRelife){
				ShowAdFreeRelife();
				return;
			}
			_wasLoser = true;
			_this._showAdditionalLife = true;
			_this.gameMenu.ShowAdditionalLife();
			return;
		}
		_this._win = win;
		_this._phase = GAME_PHASE.END_LEVEL;
		_this._time = 0;
		
		// The sacks left are paid for before PlantControl.Victory removes them.
		if(win) AddPoints(Fertilizer.GetCount() * CONST.FIRST_AID_POINTS, "FERTILIZER");
		int points = win ? _this._levelPoints : 0;
		int coins = 0;
		if(locationNumber >= 0){
			// A level's first win opens the next one: the map walks the marker there (and after Mission 90 the final scene loads).
			if(win && points > 0 && APvDZ_Progress.GetLevelPoints() <= 0) LevelSelectMenu.needMove = true;
			bool newHighScore = win && APvDZ_Progress.AddPoints(points);
			APvDZ_Progress.EndLevel(win, points);
			Discount.Add(win, locationNumber);
			// Runs of wins and losses, read by the shop offers and by CalculateComplexity.
			WinLoseMenu.winCount = win ? WinLoseMenu.winCount + 1 : 0;
			WinLoseMenu.loseCount = win ? 0 : WinLoseMenu.loseCount + 1;
			// A coin for every 25 points, in proportion to the shop's prices.
			_this._levelCoins = points / 25;
			if(win) coins = (_this._levelCoins + _this._coinsCoins) * (Upgrade.doubleCoins ? 2 : 1);
			Upgrade.AddCoins(coins);
			_this.gameMenu.PrepareGameOver(points, coins, newHighScore);
		}
		if(win) _this.plants.Victory(CONST.FIRST_AID_POINTS);
		else _this.plants.Lose();
		
		Debug.Log("GameOver win " + win + " points " + points + " coins " + coins + " kills " + _this._killEnemyCount);
		if(!string.IsNullOrEmpty(APvDZ_Platform.flurry_key)){
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("level", (levelLocationNumber + 1).ToString());
			parameters.Add("win", win.ToString());
			parameters.Add("kills", _this._killEnemyCount.ToString());
			parameters.Add("tomato", _this._tomatoShot.ToString());
			parameters.Add("corn", _this._cornShot.ToString());
			FlurryBinding.LogEvent("Level_end", parameters);
		}
	}
}
