/*
 * Runs the end-of-level results screen. Setup stores the score, coins and high-score flag, turns
 * the score into a fractional star count against the level's three star thresholds, and resets the
 * widgets. Update then counts up the points, coins and star fills through a small phase machine:
 * counting, an optional stamp, then idle. The next-level, level-select and restart buttons first
 * ask PrepearShowOffer for a shop item to advertise; a proposal popup then either opens the shop
 * on that item or carries on to the map or a restart. NextLevel can instead offer a temporary
 * upgrade, and buying it falls back to a coin-pack purchase through waitMenu when coins are short.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WinLoseMenu : BaseMenu
{
    public Text caption;
    public Text pointsCount;
    public Text coinsCount;
    public Image[] stars;
    public ParticleSystem[] starFXs;
    public Image newHighScore;
    public Animation stampAnim;
    public GameObject[] winOrLose;
    public BaseMenu loadingMenu;

    /// <summary>
    /// Values passed to Setup, kept so the end of the count-up, OnEnable and OnDisable can restore
    /// the final numbers.
    /// </summary>
    private int _points, _coins;
    private bool _newHighScore;
    /// <summary>
    /// COINS_START runs the count-up, STAMP_START waits for the high-score stamp animation, and END
    /// leaves Update idle.
    /// </summary>
    private enum WIN_LOSE_PHASE
    {
        COINS_START,
        STAMP_START,
        END,
    }
    /// <summary>
    /// Starts at END so Update does nothing until Setup has run with a positive score.
    /// </summary>
    private WIN_LOSE_PHASE _phase = WIN_LOSE_PHASE.END;
    private float _time = 0;
    /// <summary>
    /// Stars earned as a fraction from 0 to 3, or 3.25 once the top threshold is reached. It sets
    /// the count-up length and the star fill scaling.
    /// </summary>
    private float _starCount = 1;
    /// <summary>
    /// Copied from Upgrade.doubleCoins in Setup. When true, the coin counter shows half the coins,
    /// plays doubleCoinsAnim, then counts the rest, so the count-up runs to time 3 instead of 1.
    /// </summary>
    private bool _doubleCoins = true;

    public Animation doubleCoinsAnim;
    public ShopMenu shopMenu;

    public TempUpgradeMenu tempUpgradeMenu;
    public WaitMenu healthMenu;
    public WaitMenu waitMenu;
    public SuccessMenu successMenu;

    /// <summary>
    /// Persisted in PlayerPrefs, with negative values stored as 0. PrepearShowOffer needs it at 3
    /// or more before it offers after a win, and then resets it.
    /// </summary>
    public static int winCount { 
        get { 
            return PlayerPrefs.GetInt ("_WinCount_", 0);
        } 
        set {
            PlayerPrefs.SetInt ("_WinCount_", value <= 0 ? 0 : value );	
        }
    }

    
    /// <summary>
    /// Persisted the same way; PrepearShowOffer needs it at 2 or more before it offers after a
    /// loss, and then resets it.
    /// </summary>
    public static int loseCount {
        get { 
            return PlayerPrefs.GetInt ("_LoseCount_", 0);
        } 
        set {
            PlayerPrefs.SetInt ("_LoseCount_", value <= 0 ? 0 : value );	
        }	
    }

    public WaitMenu proposalMenu;
    public Sprite[] proposalSprites;
    /// <summary>
    /// Held in memory only, not in PlayerPrefs. Each loss call of PrepearShowOffer raises it, and
    /// the third call shows the Faillevel ad and sets it back to 0 (1, 2, 3 → ad → 0).
    /// </summary>
    static int loseCountFullScreen = 0;

    /// <summary>
    /// Returns the shop item to advertise, or UNKNOWN. It first applies the counter gates and
    /// requires points on level 10 of location 0. It then marks which of ten plant ids the relevant
    /// level uses, resets the matching counter, gathers candidates and picks one by the current
    /// location.
    /// </summary>
    SHOP_ITEM PrepearShowOffer(bool isWin)
    {
        if(isWin==false){
            if(++loseCountFullScreen > 2){
                loseCountFullScreen = 0;
                QUASATO_ADV.ShowAdv(QUASATO_ADV.Adv_Type.Faillevel);
            }
        }
        Debug.Log("PrepearShowOffer + win:"+isWin+" ,winCount:"+ winCount+" ,loseCount:"+loseCount+ " pass7:"+(APvDZ_Progress.GetLevelPoints(0, 6) > 0));
        if (isWin && winCount < 3)
            return SHOP_ITEM.UNKNOWN;
        if(!isWin && loseCount < 2)
            return SHOP_ITEM.UNKNOWN;

        if(APvDZ_Progress.GetLevelPoints(0, 10)<=0)
            return SHOP_ITEM.UNKNOWN;

        // On a win the next level is checked instead, capped at 89; the index is split into
        // location and level. For example, a win at 44 gives 45, which is location 1, level 15,
        // while a win at 89 stays at 89.
        int location = GameLogic.levelLocationNumber;
        if (isWin && location < 89)
            location++;

        GameLevel level = GameLogic.GetLevel(location / 30, location % 30);
        bool[] availablePlants = new bool[10];

        // A level whose three plant slots are all zero makes every plant available after a win and
        // none after a loss. After a loss, only spec or damage items can then be offered.
        if (level.plants[0] == 0 && level.plants[1] == 0 && level.plants[2] == 0)
        {
            for (int i = 0; i < 10; i++)
                availablePlants[i] = isWin;
        }
        else
        {
            for (int i = 0; i < 10; i++)
                availablePlants[i] = false;
            // Otherwise only the three listed plant ids are marked, with each plant value used
            // directly as an index into the ten-entry array.
            availablePlants[(int)level.plants[0]] = true;
            availablePlants[(int)level.plants[1]] = true;
            availablePlants[(int)level.plants[2]] = true;
        }


        // The counter resets here, once the gates have passed, even if no item ends up being
        // chosen below.
        if (isWin)
            winCount = 0;
        else
            loseCount = 0;


        SHOP_ITEM offerIndex = SHOP_ITEM.UNKNOWN;

        List<SHOP_ITEM> arr = new List<SHOP_ITEM>();

        // Specs
        int targetSpecUpgrade = int.MaxValue;
        // Keeps the spec items with the lowest non-negative GetSpec value, collecting ties. For
        // example, specs 2, 1 and 0 at 1, 0 and 0: FIRS_AID is set first, UNTOUCHABLE then
        // replaces it, and TOTAL_ANNIHILATION ties, so one of the last two is picked.
        List<SHOP_ITEM> specItems = new List<SHOP_ITEM>();
        if (Upgrade.GetSpec(2) >= 0)
        {
            targetSpecUpgrade = Upgrade.GetSpec(2);
            specItems.Add(SHOP_ITEM.FIRS_AID);
        }
        if (Upgrade.GetSpec(1) >= 0)
        {
            if (Upgrade.GetSpec(1) == targetSpecUpgrade)
            {
                specItems.Add(SHOP_ITEM.UNTOUCHABLE);
            }
            else if (Upgrade.GetSpec(1) < targetSpecUpgrade)
            {
                targetSpecUpgrade = Upgrade.GetSpec(1);
                specItems.Clear();
                specItems.Add(SHOP_ITEM.UNTOUCHABLE);
            }
        }
        if (Upgrade.GetSpec(0) >= 0)
        {
            if (Upgrade.GetSpec(0) == targetSpecUpgrade)
            {
                specItems.Add(SHOP_ITEM.TOTAL_ANNIHILATION);
            }
            else if (Upgrade.GetSpec(0) < targetSpecUpgrade)
            {
                targetSpecUpgrade = Upgrade.GetSpec(0);
                specItems.Clear();
                specItems.Add(SHOP_ITEM.TOTAL_ANNIHILATION);
            }
        }
        if (specItems.Count > 0)
            arr.Add(specItems[(int)(Random.value * specItems.Count)]);

        // AddDamage
        if (GameLogic.locationNumber > 1 && !Upgrade.IsAddDamage())
        {
            arr.Add(SHOP_ITEM.ADD_DAMAGE);
        }

        // Locations outside 0 to 3 leave the result at UNKNOWN.
        switch (GameLogic.locationNumber)
        {
            // Offers tomato, then pumpkin, directly when it is unowned and available. Otherwise it
            // picks at random from the spec pool; ADD_DAMAGE cannot be in the pool here because
            // its location check fails.
            case 0:

                if (Upgrade.GetValue(UPGRADE_ENTITY.TOMATO) == 0 && availablePlants[3])
                    offerIndex = SHOP_ITEM.TOMATO_1;
                else if (Upgrade.GetValue(UPGRADE_ENTITY.PUMPKIN) == 0 && availablePlants[2])
                    offerIndex = SHOP_ITEM.PUMPKIN_1;
                else
                {
                    if (arr.Count > 0)
                        offerIndex = arr[(int)(Random.value * arr.Count)];
                }
                break;

            // Offers the first unowned and available plant among peas, cucumber and corn. Failing
            // that, plants already at level 1 add their level-2 item to the pool before the random
            // pick.
            case 1:
                if (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) == 0 && availablePlants[1])
                    offerIndex = SHOP_ITEM.PEAS_1;
                else if (Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) == 0 && availablePlants[4])
                    offerIndex = SHOP_ITEM.CUCUMBER_1;
                else if (Upgrade.GetValue(UPGRADE_ENTITY.CORN) == 0 && availablePlants[6])
                    offerIndex = SHOP_ITEM.CORN_1;
                else
                {
                    if (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) == 1 && availablePlants[1])
                        arr.Add(SHOP_ITEM.PEAS_2);
                    if (Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) == 1 && availablePlants[4])
                        arr.Add(SHOP_ITEM.CUCUMBER_2);
                    if (Upgrade.GetValue(UPGRADE_ENTITY.CORN) == 1 && availablePlants[6])
                        arr.Add(SHOP_ITEM.CORN_2);
                    if (arr.Count > 0)
                        offerIndex = arr[(int)(Random.value * arr.Count)];
                }
                break;

            // No plant has priority here. Every available plant at level 0 adds its _1 item and
            // every one at level 1 adds its _2 item, all mixed with the spec and damage candidates
            // before one random pick.
            case 2:
            case 3:
                if (Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) == 0 && availablePlants[8])
                    arr.Add(SHOP_ITEM.SUNFLOWER_1);
                if (Upgrade.GetValue(UPGRADE_ENTITY.TOMATO) == 0 && availablePlants[3])
                    arr.Add(SHOP_ITEM.TOMATO_1);
                if (Upgrade.GetValue(UPGRADE_ENTITY.PUMPKIN) == 0 && availablePlants[2])
                    arr.Add(SHOP_ITEM.PUMPKIN_1);

                if (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) == 0 && availablePlants[1])
                    arr.Add(SHOP_ITEM.PEAS_1);
                if (Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) == 0 && availablePlants[4])
                    arr.Add(SHOP_ITEM.CUCUMBER_1);
                if (Upgrade.GetValue(UPGRADE_ENTITY.CORN) == 0 && availablePlants[6])
                    arr.Add(SHOP_ITEM.CORN_1);
                if (Upgrade.GetValue(UPGRADE_ENTITY.PEPPER) == 0 && availablePlants[5])
                    arr.Add(SHOP_ITEM.PEPPER_1);

                if (Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) == 1 && availablePlants[8])
                    arr.Add(SHOP_ITEM.SUNFLOWER_2);
                if (Upgrade.GetValue(UPGRADE_ENTITY.TOMATO) == 1 && availablePlants[3])
                    arr.Add(SHOP_ITEM.TOMATO_2);
                if (Upgrade.GetValue(UPGRADE_ENTITY.PUMPKIN) == 1 && availablePlants[2])
                    arr.Add(SHOP_ITEM.PUMPKIN_2);

                if (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) == 1 && availablePlants[1])
                    arr.Add(SHOP_ITEM.PEAS_2);
                if (Upgrade.GetValue(UPGRADE_ENTITY.CUCUMBER) == 1 && availablePlants[4])
                    arr.Add(SHOP_ITEM.CUCUMBER_2);
                if (Upgrade.GetValue(UPGRADE_ENTITY.CORN) == 1 && availablePlants[6])
                    arr.Add(SHOP_ITEM.CORN_2);
                if (Upgrade.GetValue(UPGRADE_ENTITY.PEPPER) == 1 && availablePlants[5])
                    arr.Add(SHOP_ITEM.PEPPER_2);

                if (arr.Count > 0)
                    offerIndex = arr[(int)(Random.value * arr.Count)];
                break;
        }				
        Debug.Log("PrepearShowOffer "+offerIndex);

        return offerIndex;
    }

    /// <summary>
    /// Opens the shop with this menu as its back target. It chooses the tab from the item's numeric
    /// value, expands that entry and scrolls to a preset normalized position.
    /// </summary>
    void OpenShopOffer(SHOP_ITEM offerIndex)
    {
        shopMenu.OpenWithBack(this);

        // Values 14 to 20 belong to the powerups tab, and the offset from 14 picks both the entry
        // and its scroll position from the seven-entry table.
        if ((int)offerIndex >= 14 && (int)offerIndex <= 20)
        {
            shopMenu.OpenTab(1);
            int index = (int)offerIndex - 14;
            shopMenu.shopPowerupsTab.Foldout(index);
            shopMenu.scrollRects[1].verticalNormalizedPosition = (new float[]{0.49f, 0.235f, 1, 0.745f, 0, 0, 0})[index];
        }
        else
        {
            shopMenu.OpenTab(0);
            // ADD_DAMAGE is special-cased to entry 8. Other items use half their numeric value, so
            // both levels of one plant open the same entry, and the nine-entry table gives its
            // scroll position.
            int index = (offerIndex == SHOP_ITEM.ADD_DAMAGE ? 8 : (int)offerIndex / 2);
            shopMenu.shopPlantsTab.Foldout(index);
            shopMenu.scrollRects[0].verticalNormalizedPosition = (new float[]{1, 0.83f, 0.66f, 0.48f, 0.32f, 0.15f, 0, 0, 0})[index];
        }
    }

    /// <summary>
    /// Must run before the menu is shown for the count-up to play. A score of 0 or less is treated
    /// as a loss: the phase goes straight to END and the lose panel is shown.
    /// </summary>
    public void Setup(int points, int coins, bool newHighScore)
    {
        _points = points;
        _coins = coins;
        _newHighScore = newHighScore;
        _doubleCoins = Upgrade.doubleCoins;
        _time = 0;

        _phase = _points > 0 ? WIN_LOSE_PHASE.COINS_START : WIN_LOSE_PHASE.END;


        // With thresholds t0, t1 and t2, the score maps piecewise: below t0 it gives points/t0,
        // then 1 plus the fraction from t0 to t1, then 2 plus the fraction from t1 to t2, and 3.25
        // at or above t2. With thresholds 100, 200 and 400, a score of 300 gives 2 + 100/200 =
        // 2.5.
        _starCount = 3;
        if (_points >= CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 2])
            _starCount = 3.25f;
        else if (_points >= CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 1])
            _starCount = 3 - 1 + ((float)_points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 1]) / (CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 2] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 1]);
        else if (_points >= CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 0])
            _starCount = 3 - 2 + ((float)_points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 0]) / (CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 1] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 0]);
        else
            _starCount = 3 - 3 + ((float)_points) / CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 0];

        // Clears the fills only when exactly three star images are assigned.
        if (stars != null && stars.Length == 3)
        {
            for (int i = 0; i < 3; i++)
                stars[i].fillAmount = 0;
        }
        pointsCount.text = "0";
        coinsCount.text = "0";
        this.newHighScore.color = Color.clear;
        // winOrLose[0] is the win panel and winOrLose[1] the loss panel.
        for (int i = 0; i < 2; i++)
            winOrLose[i].SetActive((i == 0 && _points > 0) || (i != 0 && _points <= 0));
        
        // Uses only the first line of the localized header, followed by the 1-based level number.
        caption.text = LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER).Split('\n')[0] + (GameLogic.levelLocationNumber + 1);
        doubleCoinsAnim.gameObject.SetActive(false);
    }

    public override void Update()
    {
        base.Update();
        if (_phase == WIN_LOSE_PHASE.END)
            return;

        switch (_phase)
        {
            case WIN_LOSE_PHASE.COINS_START:

                // Until _time passes 1, it advances at deltaTime/(0.6·_starCount), so the count-up
                // takes about 0.6 s per star earned; 2.5 stars take 1.5 s. After that it moves at
                // real time, which matters only in double-coin mode.
                if (_time > 1)
                    _time += Time.deltaTime;
                else
                    _time += Time.deltaTime / (0.6f * _starCount);
                // a is the number of stars currently shown. It is mapped back to points through
                // the thresholds: below 1 it scales t0; between k and k+1 it interpolates from
                // t[k-1] to t[k]; from 3 it rises with slope 4, so a = 3.25 lands exactly on
                // _points. With thresholds 100, 200 and 400, a = 2.5 shows 300.
                float a = _starCount * Mathf.Min(_time, 1);
                float points = 0;
                if (a < 1)
                    points = a * CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 0];
                else if (a >= 3)
                    points = CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 2] + ((float)_points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, 2]) * (a - 3) * 4;
                else
                    points = CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, (int)a - 1] + ((float)CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, (int)a] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, (int)a - 1]) * (a % 1);
                points = (int)points;

				float _secondStepsScoresCount = 3f;
                pointsCount.text = points.ToString();
                // In double-coin mode, the counter reaches half by time 1. The animation is
                // started once while its object is inactive, the text holds between 1 and 2, and
                // from 2 it climbs from half to full by time 3.
                if (!_doubleCoins)
                    coinsCount.text = ((int)(_time * _coins)).ToString();
                else
                {
                    if (_time < 1)
                        coinsCount.text = ((int)(_time * _coins * 0.5f)).ToString();
                    else if (!doubleCoinsAnim.gameObject.activeSelf)
                    {
                        doubleCoinsAnim.gameObject.SetActive(true);
                        doubleCoinsAnim.Play();
                    }
                    else if (_time > 2)
                        coinsCount.text = ((int)((_time - 1) * 0.5f * _coins)).ToString();
                }

                // Each star fills by how far the shown points have moved through its threshold
                // band; values outside 0 to 1 are clamped by Image.fillAmount.
                for (int i = 0; i < 3; i++)
                {
                    // Captured before the update, so the effect and sound play only on the frame a
                    // star first becomes full.
                    bool wasFull = stars[i].fillAmount >= 1;
                    stars[i].fillAmount = i <= 0 ? 
                        points / CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] :
                        (points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]) / (CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]);
                    // dif is how much of this star the final result earns. A nearly earned star is
                    // scaled so it ends at 1 − STAR_TRESHOLD instead of looking full, and a barely
                    // started star is scaled up so it ends at STAR_TRESHOLD.
                    float dif = _starCount - i;
                    if (i < _starCount)
                    {
                        if (dif > 1 - CONST.STAR_TRESHOLD && dif < 1)
                            stars[i].fillAmount *= (1 - CONST.STAR_TRESHOLD) / dif;
                        else if (dif < CONST.STAR_TRESHOLD && dif > 0)
                            stars[i].fillAmount *= CONST.STAR_TRESHOLD / dif;
                    }

                    if (!wasFull && stars[i].fillAmount >= 1)
                    {
                        starFXs[i].Play();
                        starFXs[i].audio.Play();
                    }
                }
                // Counting ends at time 1, or at 3 with double coins. The texts and stars then
                // snap to their exact final values, and the phase moves to the stamp or straight
                // to END.
                if (_time >= (!_doubleCoins ? 1 : _secondStepsScoresCount))
                {
                    _time = 0;
                    if (_newHighScore)
                    {
                        _phase = WIN_LOSE_PHASE.STAMP_START;
                        newHighScore.color = Color.clear;
                        stampAnim.gameObject.SetActive(true);
                        stampAnim.Rewind("stamp");
                        stampAnim.Play();
                        stampAnim.audio.Play();
                    }
                    else
                    {
                        _phase = WIN_LOSE_PHASE.END;
                    }
                    pointsCount.text = this._points.ToString();
                    coinsCount.text = this._coins.ToString();
                    if (stars != null && stars.Length == 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            stars[i].fillAmount = i <= 0 ?
                                (float)this._points / CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] :
                                ((float)this._points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]) / (CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]);
                            float dif = _starCount - i;
                            if (i < _starCount)
                            {
                                if (dif > 1 - CONST.STAR_TRESHOLD && dif < 1)
                                    stars[i].fillAmount *= (1 - CONST.STAR_TRESHOLD) / dif;
                                else if (dif < CONST.STAR_TRESHOLD && dif > 0)
                                    stars[i].fillAmount *= CONST.STAR_TRESHOLD / dif;
                            }

                        }
                    }

                    // OnDisable also calls this for a positive score, so it can run more than once
                    // for the same result.
                    Review_APvDZ.Leave(GameLogic.levelLocationNumber);
                }
                break;
            // Waits 0.33 s of the stamp animation before revealing the high-score image.
            case WIN_LOSE_PHASE.STAMP_START:
                _time += Time.deltaTime;
                if (_time >= 0.33f)
                {
                    _time = 0;
                    _phase = WIN_LOSE_PHASE.END;
                    newHighScore.color = Color.white;
                }
                break;
        }
    }

    /// <summary>
    /// Shows the loading menu first. At level index 89 or above with needMove set, it clears the
    /// flag and loads the final scene; otherwise it clears the flag at that index, sets the start
    /// menu to 2, shows an ad and loads the interface scene.
    /// </summary>
    private void GoToMap()
    {
        loadingMenu.Open();
        if (GameLogic.locationNumber * 30 + GameLogic.levelNumber >= 89 && LevelSelectMenu.needMove)
        {
            LevelSelectMenu.needMove = false;
            Application.LoadLevelAsync("05_final");
        }
        else
        {
            if (GameLogic.locationNumber * 30 + GameLogic.levelNumber >= 89)
                LevelSelectMenu.needMove = false;

            MenuController.startMenuIndex = 2;
            QUASATO_ADV.ShowAdv(QUASATO_ADV.Adv_Type.Restartlevel);
            Application.LoadLevelAsync("interface");
        }

    }

    /// <summary>
    /// Restores the final state when the menu reappears. Once the phase is END, the stars get their
    /// plain final ratios without the threshold scaling, and doubleCoinsAnim shows according to the
    /// double-coin flag unless the round was lost.
    /// </summary>
    public void OnEnable()
    {
        if (_newHighScore && _phase == WIN_LOSE_PHASE.STAMP_START)
            newHighScore.color = Color.white;

        if (_phase == WIN_LOSE_PHASE.END)
        {
            for (int i = 0; i < 3; i++)
            {
                stars[i].fillAmount = i <= 0 ? 
                    (float)this._points / CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] :
                    ((float)this._points - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]) / (CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i] - CONST.STAR_PRICE[GameLogic.locationNumber, GameLogic.levelNumber, i - 1]);
            }

            doubleCoinsAnim.gameObject.SetActive(_doubleCoins);
        }
        // The hint shows only on level 4 of a won, finished round while the sunflower upgrade is
        // below 1; OpenShop checks the same condition.
        hint.SetActive(GameLogic.levelLocationNumber == 4 && Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 && GameLogic.isEnd && !GameLogic.isLose);

        if (_points <= 0)
            doubleCoinsAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Snaps everything to its final value, stops the star effects and forces END. The button
    /// handlers call it and then OnEnable to skip the count-up before showing a popup.
    /// </summary>
    public void OnDisable()
    {
        pointsCount.text = this._points.ToString();
        coinsCount.text = this._coins.ToString();
        newHighScore.color = Color.white;
        stampAnim.gameObject.SetActive(false);
        _phase = WIN_LOSE_PHASE.END;
        for (int i = 0; i < 3; i++)
        {
            starFXs[i].Stop();
            starFXs[i].Clear();
        }
        if (this._points > 0)
        {
            Review_APvDZ.Leave(GameLogic.levelLocationNumber);
        }
        doubleCoinsAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the offer check as a loss, so this path uses and resets the lose counter. Declining the
    /// popup goes to the map.
    /// </summary>
    public void OpenLevelSelect()
    {
        SHOP_ITEM offerIndex = PrepearShowOffer(false);
        if (offerIndex != SHOP_ITEM.UNKNOWN)
        {
            OnDisable();
            OnEnable();  
            // The sprite is looked up by the item's numeric value, and "#" in the text is replaced
            // with the offer name in the current language.
            proposalMenu.camoline.sprite = proposalSprites[(int)offerIndex];
            proposalMenu.Show(LocalizedTexts.GetValue(TEXT_ID.HARD_POPUP_HEADER), LocalizedTexts.GetValue(TEXT_ID.HARD_POPUP_TEXT).Replace("#", ShopDesc.list[(int)offerIndex].offerName.values[(int)Localization_APvDZ.language]), true, true, true, this, result =>
                {
                    if (result) {
                        OpenShopOffer (offerIndex);
                    } else {
                        GoToMap ();
                    }
                }
            );
        }
        else
            GoToMap();
    }

    /// <summary>
    /// In the hint's situation, it also opens the plants tab, expands entry 0 and scrolls to the
    /// top.
    /// </summary>
    public void OpenShop()
    {
        shopMenu.OpenWithBack(this);
        if (GameLogic.levelLocationNumber == 4 && Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 && GameLogic.isEnd && !GameLogic.isLose)
        {
            shopMenu.OpenTab(0);
            shopMenu.shopPlantsTab.Foldout(0);
            shopMenu.scrollRects[0].verticalNormalizedPosition = 1f;
        }
    }

    /// <summary>
    /// On Android this calls the static freeCoin method of the player activity class with this
    /// object's name; on other platforms it does nothing.
    /// </summary>
    public void FreeCoins()
    {
        print("---WinLoseMenu::FreeCoins");

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
            jc.CallStatic("freeCoin", transform.name);
        }
    }

    /// <summary>
    /// Adds the parsed amount to the coins; int.Parse throws on text that is not a whole number.
    /// </summary>
    public void addcoin(string valuse)
    {

        Upgrade.AddCoins(int.Parse(valuse));
    }


    /// <summary>
    /// Skips the count-up and shows an ad. If the current level is listed in TEMP_UPGRADE_LEVEL,
    /// its position in that list is used as an upgrade entity, and while that entity is below 2,
    /// the remaining levels are offered. Otherwise it follows the win offer flow.
    /// </summary>
    public void NextLevel()
    {
        OnDisable();
        OnEnable();

        QUASATO_ADV.ShowAdv(QUASATO_ADV.Adv_Type.Restartlevel);

        if (System.Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, GameLogic.levelLocationNumber) >= 0 && Upgrade.GetValue((UPGRADE_ENTITY)System.Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, GameLogic.levelLocationNumber)) < 2)
        {
            int value = Upgrade.GetValue((UPGRADE_ENTITY)System.Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, GameLogic.levelLocationNumber));
            int value1 = System.Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, GameLogic.levelLocationNumber);
            int price = 0;
            // Adds the price of each missing level at stride 8 per level. From 0 it sums
            // PRICE_PLANT[value1] and PRICE_PLANT[8 + value1]; from 1 it takes only the second.
            for (int i = value; i < 2; i++)
                price += CONST.PRICE_PLANT[i * 8 + value1];
            tempUpgradeMenu.Show(value1, value, price.ToString(), this, result =>
                {
                    Debug.Log(result);
                    if (result)
                        BuyUpgrade(value1, price);
                    else
                        GoToMap();
                });

            // Logs only when an analytics key is set. The "lvl 0" and "lvl 1" parameters carry the
            // entity name for the current level and "0" for the other.
            if( !string.IsNullOrEmpty(APvDZ_Platform.flurry_key)){

             string eventSt = "Temporary_ench_Shown";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
     
                        parameters.Add("lvl 0",(value != 0?"0":((UPGRADE_ENTITY)value1).ToString()));
                        parameters.Add("lvl 1",(value != 1?"0":((UPGRADE_ENTITY)value1).ToString()));

         
            FlurryBinding.LogEvent( eventSt, parameters);
            }
        }
        else
        {
            SHOP_ITEM offerIndex = PrepearShowOffer(true);
            if (offerIndex != SHOP_ITEM.UNKNOWN)
            {
                proposalMenu.camoline.sprite = proposalSprites[(int)offerIndex];
                proposalMenu.Show(LocalizedTexts.GetValue(TEXT_ID.SHOP_TIME_HEADER), LocalizedTexts.GetValue(TEXT_ID.SHOP_TIME_TEXT).Replace("#", ShopDesc.list[(int)offerIndex].offerName.values[(int)Localization_APvDZ.language]), true, true, true, this, result =>
                   {
                       if (result)
                           OpenShopOffer(offerIndex);
                       else
                           GoToMap();
                   });
            }
            else
                GoToMap();

        }
    }

    /// <summary>
    /// If lives remain, the level is pre-started and the menu closed. If not, the health popup
    /// offers to spend 2 medals to refill lives and then calls itself again, which now restarts; a
    /// failed spend only prints.
    /// </summary>
    private void _RestartLevel(bool win)
    {
        if (Upgrade.GetLifes() > 0)
        {
            GameLogic.PreStartLevel(false);
            base.ClickBackButton();
        }
        else
        healthMenu.Show(string.Empty, string.Empty, false, false, true, this, result =>
            {
                if (result)
                {
                    if (Upgrade.SpendMedals(2))
                    {
                        Upgrade.SetMaxLifes();
                        _RestartLevel(win);
                    }
                    else
                        print("-------1111111--------------");
                }
            }
        );
    }

    /// <summary>
    /// Takes its headline and text from the win flag. Declining the offer restarts the level
    /// instead of going to the map.
    /// </summary>
    public void RestartLevel(bool win)
    {
        SHOP_ITEM offerIndex = PrepearShowOffer(win);
        if (offerIndex != SHOP_ITEM.UNKNOWN)
        {
            OnDisable();
            OnEnable();
            proposalMenu.camoline.sprite = proposalSprites[(int)offerIndex];
            proposalMenu.Show(LocalizedTexts.GetValue(win ? TEXT_ID.SHOP_TIME_HEADER : TEXT_ID.HARD_POPUP_HEADER), LocalizedTexts.GetValue(win ? TEXT_ID.SHOP_TIME_TEXT : TEXT_ID.HARD_POPUP_TEXT).Replace("#", ShopDesc.list[(int)offerIndex].offerName.values[(int)Localization_APvDZ.language]), true, true, true, this, result =>
            {
                if (result)
                {
                    OpenShopOffer(offerIndex);
                }
                else
                    _RestartLevel(win);
            });
        }
        else
        {
            _RestartLevel(win);
        }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this runs NextLevel when the menu is the active
    /// popup, or when no popup is open and it is the active normal menu.
    /// </summary>
    public override void ClickBackButton()
    {
        // а это чтобы не закрывалось мало ли что
        if (popup && _activePopupMenu == this || _activePopupMenu == null && !popup && _activeMenu == this)
            NextLevel();
    }

    /// <summary>
    /// value is an upgrade entity index. It logs a click event, then tries to spend the price. On
    /// success it sets the entity to level 2, shows the two-line description from ShopDesc entry
    /// value·2+1 with a callback to the map, and runs GameLogic.AfterUpgrade. It returns false when
    /// SpendCoins does.
    /// </summary>
    bool _BuyUpgrade(int value, int price)
    {
        int value1 = Upgrade.GetValue((UPGRADE_ENTITY)value);

        // click to buy
        if (!string.IsNullOrEmpty (APvDZ_Platform.flurry_key)) {

            string eventSt = "Temporary_ench_ClickToBuy";
            Dictionary<string, string> parameters = new Dictionary<string, string> ();
            
            parameters.Add ("lvl 0", (value1 != 0 ? "0" : ((UPGRADE_ENTITY)value).ToString ()));
            parameters.Add ("lvl 1", (value1 != 1 ? "0" : ((UPGRADE_ENTITY)value).ToString ()));
            
            
            FlurryBinding.LogEvent (eventSt, parameters);
        }
           
        if (Upgrade.SpendCoins(price))
        {
            if (!string.IsNullOrEmpty (APvDZ_Platform.flurry_key)) {
            
                string eventSt = "Temporary_ench_Bought";
                Dictionary<string, string> parameters = new Dictionary<string, string> ();
                
                parameters.Add ("lvl 0", (value1 != 0 ? "0" : ((UPGRADE_ENTITY)value).ToString ()));
                parameters.Add ("lvl 1", (value1 != 1 ? "0" : ((UPGRADE_ENTITY)value).ToString ()));
                        
                FlurryBinding.LogEvent (eventSt, parameters);
            }
            Upgrade.SetValue((UPGRADE_ENTITY)value, 2);
            int shopIndex = 0 + value * 2 + 1;
            string[] description = ShopDesc.list[shopIndex].description[(int)Localization_APvDZ.language].Split('\n');
            successMenu.Show(description[0], description[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, (int)ShopPlantsTab.adapter[value], result => GoToMap());
            GameLogic.AfterUpgrade();

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// If the direct purchase fails, it starts the coin-pack flow, which retries _BuyUpgrade after
    /// a successful pack purchase and reopens the temporary upgrade menu on failure.
    /// </summary>
    void BuyUpgrade(int value, int price)
    {
        if (_BuyUpgrade(value, price))
            return;

        BuyPlantOrPowerup(value, price, _BuyUpgrade, () => tempUpgradeMenu.OpenWithBack(this));
    }

    /// <summary>
    /// needCoins is the shortfall. The first of the five PRICE_COINS packs that covers it is
    /// offered; if none does, nothing is shown. With a price of 500 and 320 coins, the shortfall is
    /// 180, which picks the first pack holding at least 180.
    /// </summary>
    void BuyPlantOrPowerup(int value, int price, System.Func<int, int, bool> buyFunc, System.Action failed)
    {
        int needCoins = price - Upgrade.GetCoins();
        for (int i = 0; i <= 4; i++)
        {
            if (needCoins <= CONST.PRICE_COINS[i])
            {
                string[] needCoinsText = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');
                // NOT_ENOUGH_TEXT must split into at least four lines; the shortfall and the pack
                // amount are placed between them.
                waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), needCoinsText[0] + needCoins + needCoinsText[1] + "\n" + needCoinsText[2] + CONST.PRICE_COINS[i] + needCoinsText[3], false, true, true, this, ok =>
                {
                    if (ok)
                    {
                        // The pack index is copied for BuyItem, and the loop breaks right after
                        // this popup is set up.
                        int currentItemNumber = i;
                        System.Action<bool, int> onFinish = (success, value1) =>
                        {
                            if (success)
                            {
                                // The coins added come from the index passed back by BuyItem; the
                                // original purchase is then retried with the same value and price.
                                waitMenu.SetActive(false);
                                int price1 = CONST.PRICE_COINS[value1];
                                Upgrade.AddCoins(price1);
                                buyFunc(value, price);
                            }
                            else
                            {
                                waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, result => failed());
                            }
                        };
                        waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
                        waitMenu.BuyItem((APvDZ_ITEM)currentItemNumber, onFinish);
                    }
                    else
                    {
                        failed();
                    }
                });
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes the shop badge and subscribes to coin changes; OnDestroy removes that
    /// subscription. It also widens the first three result panels, activates the fourth, places the
    /// hint, hides free-coin buttons if needed and requests ad 3.
    /// </summary>
    public void Start()
    {        
        OnChangeCoins(Upgrade.GetCoins());
        Upgrade.onChangeCoins += OnChangeCoins;

        for (int i = 0; i < 3; i++)
        {
            RectTransform rect = winOrLose[i].GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(1400, rect.sizeDelta.y);
        }

        winOrLose[3].SetActive(true);
        hint.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(-382, -518);

        WinLoseMenuhidButton();
        
        GameLogic.showad(3);
    }
    /// <summary>
    /// On Android it asks the player activity's isAward. When that returns false, every Button
    /// under the object named "Canvas" whose saved onClick targets FreeCoins is deactivated. On
    /// other platforms nothing is hidden.
    /// </summary>
    private void WinLoseMenuhidButton()
    {
        bool isOk = true;
        
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
            isOk = jc.CallStatic<bool>("isAward");
        }

        if (!isOk)
        {
            // The parameterless GetComponentsInChildren skips inactive objects, so buttons under
            // inactive parents are not checked.
            Transform[] trans = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                if (trans[i].GetComponent<Button>())
                {
                    Button _button = trans[i].GetComponent<Button>();
                    if (_button.onClick.GetPersistentEventCount() > 0)
                    {
                        for (int j = 0; j < _button.onClick.GetPersistentEventCount(); j++)
                        {
                            if (_button.onClick.GetPersistentMethodName(j) == "FreeCoins")
                            {
                                print("hide btn--" + _button.onClick.GetPersistentMethodName(j));
                                _button.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }        
    }

    public void OnDestroy()
    {
        Upgrade.onChangeCoins -= OnChangeCoins;
    }

    /// <summary>
    /// Counts the spec and plant items affordable with the given coins. It hides the badge's parent
    /// when the count is zero, otherwise showing the number.
    /// </summary>
    protected void OnChangeCoins(int value)
    {
        int count = Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
        shopCount.transform.parent.gameObject.SetActive(count > 0);
        shopCount.text = count.ToString();
    }

    /// <summary>
    /// Assigned in the inspector; OnEnable sets its visibility and Start positions its first child.
    /// </summary>
    public GameObject hint;
    public Text shopCount;
}
