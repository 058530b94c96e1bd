/*
 * Runs the level-select map. It marks each level button as open, scored or locked from saved
 * progress, places the player's, bosses' and friends' avatars on buttons, and animates the step
 * from the level just left to the next one. SetActive and OpenLocation call Setup, which fills the
 * shared fields _time, currButton, prevButton, _bossMove, _bossMoveTo and _openBaloon. Update then
 * plays the avatar, boss and balloon animations from _time, and when the clock runs out it opens
 * the briefing through PlayLevel. The static needMove carries between calls whether a move
 * animation is pending. The remaining methods handle hot deals, buying a location unlock with a
 * coin top-up, the shop badge count and life refills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectMenu : CurrencyMenu
{
  /// <summary>
  /// UI shown over a locked location, indexed by location number in locationLocks. Setup's loop
  /// starts at 1 and OpenLocation returns for numbers up to 0, so entry 0 is not read by either.
  /// </summary>
  [Serializable]
  public class LocationLock
  {
    public Text starLabels;
    public GameObject unlockButton;
    public RectTransform baloon;
    public RawImage dark;
  }

  public ShopMenu shopMenu;
  public LocationMapNew locationMapNew;
  public ScrollRect mapScroll;
  /// <summary>
  /// Set by OpenLocation and by Setup's auto-unlock branch, and read by SetActive and Setup. Setup
  /// ends by setting it to whether it started an animation, and Update clears it when the animation
  /// ends.
  /// </summary>
  public static bool needMove;
  public LevelButtonNew[] buttons;
  public Sprite[] buttonBackSprites;
  public RawImage myAvatar;
  public FriendAvatar[] friendAvatars;
  public RectTransform[] bossAvatars;
  public Flags flags;
  public LocationLock[] locationLocks;
  public RawImage hole;
  /// <summary>
  /// Animation clock. Setup sets it to 1 when a move should play, and Update lowers it by
  /// deltaTime/2.75 each frame, so a full run lasts about 2.75 seconds.
  /// </summary>
  private float _time = 0f;
  private LevelButtonNew currButton;
  private LevelButtonNew prevButton;
  private Transform _bossMove = null;
  /// <summary>
  /// Button index the moving boss travels to, or -1 when the boss should shrink away instead.
  /// </summary>
  private int _bossMoveTo;
  private RectTransform _openBaloon = null;
  private RawImage _openLocationDark;
  public GameObject lockInput;
  /// <summary>
  /// Frame countdown for re-applying the map scroll. SetActive sets 2, and Update's pre-decrement
  /// passes for 1 and 0, so the scroll is applied on two frames.
  /// </summary>
  private int _scroll;
  public BriefingMenu briefingMenu;
  public WaitMenu healthMenu;
  public WaitMenu waitMenu;
  public MainMenu mainMenu;
  public Image[] buttonIcons;
  public Sprite[] buttonIconSprites;
  public HotDealMenu hotDealMenu;
  public WaitMenu openLocationWindow;
  public Text shopCount;

  /// <summary>
  /// Setup runs first because it clears _openBaloon; the balloon and dark overlay of the given
  /// location are stored afterwards so Update animates them. For location 0 or below, only the
  /// setup and boss hiding happen.
  /// </summary>
  public void OpenLocation(int locationNumber, bool hideBoss = true, bool needScroll = false)
  {
    LevelSelectMenu.needMove = true;
    this.Setup(needScroll);
    if (this._bossMove != null && hideBoss)
    {
      this._bossMove.gameObject.SetActive(false);
      this._bossMove = null;
    }
    if (locationNumber <= 0)
      return;
    LevelSelectMenu.LocationLock locationLock = this.locationLocks[locationNumber];
    this._openBaloon = locationLock.baloon;
    this._openLocationDark = locationLock.dark;
    if (!locationLock.baloon.gameObject.activeSelf)
      locationLock.baloon.gameObject.SetActive(true);
    locationLock.dark.gameObject.SetActive(true);
    // The overlay starts fully dark, with uvRect.x at 0; Update slides it toward -1 as the balloon
    // rises.
    locationLock.dark.material.mainTextureOffset = Vector2.right * 0.0f;
    Rect uvRect = locationLock.dark.uvRect;
    uvRect.x = 0.0f;
    locationLock.dark.uvRect = uvRect;
  }

  public override void SetActive(bool value)
  {
    // Taken before base.SetActive changes activeInHierarchy, so Setup runs only when the menu goes
    // from hidden to shown.
    bool wasHidden = !this.gameObject.activeInHierarchy;
    base.SetActive(value);
    if (!value || !wasHidden)
      return;
    this.Setup();
    // With a move pending, the hot-deal check is left to Update, which runs it when the animation
    // ends, just before PlayLevel.
    if (!LevelSelectMenu.needMove)
    {
      Discount.StartNext();
      Discount.RemoveUnavailable();
      if (Discount.isNew)
      {
        Discount.isNew = false;
        this.OpenHotDeal(Discount.list.Length - 1);
      }
    }
    this._scroll = 2;
  }

  /// <summary>
  /// Refreshes every button, then picks one of three placements for the avatar: the location is
  /// still locked, a move from the previous button is pending, or the avatar is shown at rest on
  /// the current button. It then places the bosses and location locks and optionally scrolls the
  /// map.
  /// </summary>
  public void Setup(bool needScroll = true)
  {
    this._openBaloon = null;
    for (int i = 0; i < this.buttons.Length; ++i)
    {
      // Buttons come 30 per location; for example, index 47 is location 1, level 17.
      int locationNumber = i / 30;
      int levelNumber = i % 30;
      LevelButtonNew button = this.buttons[i];
      // A button is open if it is the first one, has points, or its predecessor has points. For
      // level 0 the predecessor is level 29 of the previous location, so i=30 checks location 0,
      // level 29. Open but unscored buttons get 0 stars, and locked ones get -1.
      if (i == 0 || APvDZ_Progress.GetLevelPoints(locationNumber, levelNumber) > 0 || i > 0 && (levelNumber > 0 && APvDZ_Progress.GetLevelPoints(locationNumber, levelNumber - 1) > 0 || levelNumber == 0 && APvDZ_Progress.GetLevelPoints(locationNumber - 1, 29) > 0))
      {
        if (locationNumber < 3)
          GameLogic.SetLevelLocationNumber(levelNumber, locationNumber);
        button.SetStarCount(APvDZ_Progress.GetLevelPoints(locationNumber, levelNumber) <= 0 ? 0 : APvDZ_Progress.GetLevelStars(locationNumber, levelNumber));
      }
      else
        button.SetStarCount(-1);
    }
    // prevButton is null for the first button, and prevIndex is then -1.
    this.currButton = this.buttons[GameLogic.levelLocationNumber];
    int prevIndex = GameLogic.levelLocationNumber - 1;
    this.prevButton = prevIndex < 0 ? null : this.buttons[prevIndex];
    if (this.flags != null)
      this.flags.ShowFlag(prevIndex);
    // The location of the current level. Enough stars auto-unlock it and start the balloon
    // animation instead of the normal placement.
    int location = (prevIndex + 1) / 30;
    // Reaching a location's star price unlocks it on the spot. OpenLocation runs Setup again with
    // needMove set, then stores the balloon fields that the nested Setup clears, so nothing more
    // is done in this call.
    if (!Upgrade.WasLocationUnlocked(location) && location < 3 && APvDZ_Progress.GetStarCount() >= CONST.LOCATION_START_PRICE[location])
    {
      LevelSelectMenu.needMove = true;
      this.OpenLocation(Upgrade.UnlockNextLocation(true), false, true);
    }
    else
    {
      Upgrade.CheckUnlock();
      // The current level lies in a locked location. Its button is shown as locked and the avatar
      // waits on the previous button.
      if (!Upgrade.WasLocationUnlocked((prevIndex + 1) / 30))
      {
        this.currButton.SetStarCount(-1);
        RectTransform component1 = this.myAvatar.GetComponent<RectTransform>();
        Vector2 anchorMax1 = this.prevButton.GetComponent<RectTransform>().anchorMax;
        this.myAvatar.GetComponent<RectTransform>().anchorMax = anchorMax1;
        component1.anchorMin = anchorMax1;
        this.myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        if (LevelSelectMenu.needMove)
        {
          // With currButton null, Update runs only the boss and balloon parts and stops the clock
          // once _time drops below 0.725.
          this._time = 1f;
          this.currButton = null;
          // prevIndex is moved back one step so the boss loop below starts at the level just left,
          // matching the animation.
          --prevIndex;
        }
      }
      else if (LevelSelectMenu.needMove && this.prevButton != null)
      {
        // The move animation from the previous button to the current one. The current button shows
        // locked, and the previous one shows 0 stars so Update can count them up. prevIndex steps
        // back so the boss loop below starts at the level just left.
        this._time = 1f;
        this.currButton.SetStarCount(-1);
        this.prevButton.SetStarCount(0);
        RectTransform component = this.myAvatar.GetComponent<RectTransform>();
        Vector2 anchorMax2 = this.prevButton.GetComponent<RectTransform>().anchorMax;
        this.myAvatar.GetComponent<RectTransform>().anchorMax = anchorMax2;
        component.anchorMin = anchorMax2;
        this.myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        --prevIndex;
      }
      else
      {
        // No animation: the avatar sits straight on the current button.
        RectTransform component = this.myAvatar.GetComponent<RectTransform>();
        Vector2 anchorMax = this.currButton.GetComponent<RectTransform>().anchorMax;
        this.myAvatar.GetComponent<RectTransform>().anchorMax = anchorMax;
        component.anchorMin = anchorMax;
        this.myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
      }
      this._bossMove = null;
      this._bossMoveTo = -1;
      // Boss order matches the bossAvatars array.
      BOSS_TYPE[] bossTypeArray = new BOSS_TYPE[5]
      {
        BOSS_TYPE.DEFAULT,
        BOSS_TYPE.DRACULA,
        BOSS_TYPE.ZOMBOPOLEON,
        BOSS_TYPE.DYSON,
        BOSS_TYPE.KING
      };
      // If the starting level belongs to this boss, has points and is below 88, the boss is placed
      // there, becomes _bossMove, and gets as target the next level of this boss below 120. If
      // there is no such level, _bossMoveTo stays -1 and the boss shrinks. If several bosses
      // qualify, the last one kept in _bossMove is the one animated.
      for (int boss = 0; boss < 5; ++boss)
      {
        int levelIndex = prevIndex + 1;
        if (CONST.MUST_BOSS_DIE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30) || CONST.MUST_BOSS_RETIRE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30))
        {
          if (APvDZ_Progress.GetLevelPoints(levelIndex / 30, levelIndex % 30) > 0 && levelIndex < 88)
          {
            this.bossAvatars[boss].gameObject.SetActive(true);
            RectTransform component = this.bossAvatars[boss].GetComponent<RectTransform>();
            Vector2 anchorMax = this.buttons[levelIndex].GetComponent<RectTransform>().anchorMax;
            this.bossAvatars[boss].GetComponent<RectTransform>().anchorMax = anchorMax;
            component.anchorMin = anchorMax;
            this.bossAvatars[boss].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            this._bossMove = this.bossAvatars[boss];
            ++levelIndex;
            for (; levelIndex < 120; ++levelIndex)
            {
              if (CONST.MUST_BOSS_DIE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30) || CONST.MUST_BOSS_RETIRE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30))
              {
                this._bossMoveTo = levelIndex;
                break;
              }
            }
            // Skips the hide check below, so the moving boss stays visible.
            continue;
          }
        }
        // Otherwise the boss waits on its first level at or after the start.
        for (; levelIndex < 120; ++levelIndex)
        {
          if (CONST.MUST_BOSS_DIE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30) || CONST.MUST_BOSS_RETIRE(bossTypeArray[boss], levelIndex / 30, levelIndex % 30))
          {
            this.bossAvatars[boss].gameObject.SetActive(true);
            RectTransform component = this.bossAvatars[boss].GetComponent<RectTransform>();
            Vector2 anchorMax = this.buttons[levelIndex].GetComponent<RectTransform>().anchorMax;
            this.bossAvatars[boss].GetComponent<RectTransform>().anchorMax = anchorMax;
            component.anchorMin = anchorMax;
            this.bossAvatars[boss].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            break;
          }
        }
        // The boss is hidden when its level is 90 or above, or is already scored. When no level
        // was found, levelIndex is 120, and the short-circuit keeps GetLevelPoints from seeing
        // that out-of-range index.
        if (levelIndex >= 90 || APvDZ_Progress.GetLevelPoints(levelIndex / 30, levelIndex % 30) > 0)
          this.bossAvatars[boss].gameObject.SetActive(false);
      }
      // Each lock's unlock button appears once the previous location's level 29 has points, and
      // its label reads stars over price, for example "45/60". Only locations 1 and 2 show a
      // balloon. While locked, the dark overlay sits at uvRect.x 0 if the previous location is
      // unlocked and at 1 otherwise.
      for (int i = 1; i < this.locationLocks.Length; ++i)
      {
        LevelSelectMenu.LocationLock locationLock = this.locationLocks[i];
        locationLock.unlockButton.SetActive(APvDZ_Progress.GetLevelPoints(i - 1, 29) > 0);
        locationLock.starLabels.text = APvDZ_Progress.GetStarCount().ToString() + "/" + CONST.LOCATION_START_PRICE[i];
        if (i < 3)
        {
          if (Upgrade.WasLocationUnlocked(i))
          {
            locationLock.baloon.gameObject.SetActive(false);
            locationLock.dark.gameObject.SetActive(false);
          }
          else
          {
            if (!locationLock.baloon.gameObject.activeSelf)
              locationLock.baloon.gameObject.SetActive(true);
            locationLock.dark.gameObject.SetActive(true);
            Rect uvRect = locationLock.dark.uvRect;
            uvRect.x = !Upgrade.WasLocationUnlocked(i - 1) ? 1f : 0.0f;
            locationLock.dark.uvRect = uvRect;
          }
          // Reset because Update raises the open balloon through anchoredPosition.
          locationLock.baloon.anchoredPosition = Vector2.zero;
        }
        else
          locationLock.baloon.gameObject.SetActive(false);
      }
      LevelSelectMenu.needMove = this._time > 0.0f;
      if (needScroll)
      {
        // t is the current button's anchor x, the midpoint with the previous button, or the
        // previous button alone. For example, t=0.5 and aspect 1.5 give 0.6667*24/22.5 - 0.75/24,
        // which is about 0.680.
        float aspect = (float) UnityEngine.Screen.width / (float) UnityEngine.Screen.height;
        float t;
        if (this.currButton != null)
        {
          t = this.currButton.GetComponent<RectTransform>().anchorMin.x;
          if (this.prevButton != null)
            t = 0.5f * (t + this.prevButton.GetComponent<RectTransform>().anchorMin.x);
        }
        else
          t = this.prevButton.GetComponent<RectTransform>().anchorMin.x;
        float num2 = t * 1.3333334f;
        float num3 = Mathf.Clamp01(num2 * 24f / (24f - aspect) - 0.5f * aspect / 24f);
        Vector2 vector2 = num3 * Vector2.right;
        this.mapScroll.normalizedPosition = vector2;
        this.ScrollMap(vector2);
      }
      // The hole effect plays only when the current button is the first one and
      // CameraHorFOV.needAnim is set. _Cutoff starts at 0 before the coroutine runs.
      if (this.currButton != this.buttons[0] || !CameraHorFOV.needAnim)
        return;
      this.hole.gameObject.SetActive(true);
      Material material = this.hole.material;
      material.SetFloat("_Cutoff", 0.0f);
      this.StartCoroutine(this.Hole(1f));
    }
  }

  /// <summary>
  /// After two end-of-frame waits, the effect raises _Cutoff toward 1 as the time counts down,
  /// through 1 - EaseOutCubic(time). It then hides the hole, clears needAnim and opens the briefing
  /// for level 0.
  /// </summary>
  private IEnumerator Hole(float time)
  {
    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    Material holeMaterial = this.hole.material;
    holeMaterial.SetFloat("_Cutoff", 0.0f);
    while (time > 0.0f)
    {
      time -= Time.deltaTime;
      holeMaterial.SetFloat("_Cutoff", 1f - Easing.EaseOutCubic(time));
      yield return new WaitForEndOfFrame();
    }
    this.hole.gameObject.SetActive(false);
    CameraHorFOV.needAnim = false;
    this.PlayLevel(0);
  }

  public override void Update()
  {
    base.Update();
    // Blocks input while an animation runs.
    this.lockInput.SetActive(this._time > 0.0f);
    if (--this._scroll >= 0)
    {
      float aspect = (float) UnityEngine.Screen.width / (float) UnityEngine.Screen.height;
      float t;
      if (this.currButton != null)
      {
        Vector2 anchorMin = this.currButton.GetComponent<RectTransform>().anchorMin;
        t = anchorMin.x;
        if (this.prevButton != null)
          t = 0.5f * (t + this.prevButton.GetComponent<RectTransform>().anchorMin.x);
      }
      else
        t = this.prevButton.GetComponent<RectTransform>().anchorMin.x;
      float num2 = t * 1.3333334f;
      float num3 = Mathf.Clamp01(num2 * 24f / (24f - aspect) - 0.5f * aspect / 24f);
      Vector2 vector2 = num3 * Vector2.right;
      this.mapScroll.normalizedPosition = vector2;
      this.ScrollMap(vector2);
    }
    if (this._time <= 0.0f)
      return;
    // levelNumber is the button index one below the one given by GameLogic.locationNumber and
    // GameLogic.levelNumber.
    this._time -= Time.deltaTime / 2.75f;
    int levelNumber = GameLogic.locationNumber * 30 + GameLogic.levelNumber - 1;
    // The current button switches from locked to open in the last quarter of the run.
    if (this._time <= 0.25f && this.currButton != null)
      this.currButton.SetStarCount(0);
    if (this._bossMove != null)
    {
      if (this._bossMoveTo >= 0)
      {
        // num1 runs from levelNumber to levelNumber+4 as _time falls from 1 to 0, so the boss
        // crosses four button segments. In each segment the inverted fraction goes through
        // smoothstep twice and picks a point on the Bezier curve from button k to button k+1. For
        // example, _time 0.875 lands at the segment's midpoint, 0.5.
        float num1 = levelNumber + (1f - this._time) * 4f;
        float num2 = 1f - num1 % 1f;
        float num3 = (3f - 2f * num2) * num2 * num2;
        float num4 = (3f - 2f * num3) * num3 * num3;
        this._bossMove.position = LevelSelectMenu.CalculateBezier(this.buttons[Mathf.FloorToInt(num1 + 1f)].transform.position, this.buttons[Mathf.FloorToInt(num1)].transform.position, this.buttons[Mathf.FloorToInt(num1 + 1f)].inTangent.transform.position, this.buttons[Mathf.FloorToInt(num1)].outTangent.transform.position, num4);
      }
      else
      {
        // Scale is 10n - 50n² + 1, with n = 1 - _time, clamped at 0. It peaks at 1.5 when n=0.1,
        // is back to 1 at n=0.2 and reaches 0 near n=0.27. The z scale stays 1.
        float num1 = 1f - this._time;
        float num2 = (float) (10.0 * (double) num1 - 50.0 * (double) num1 * (double) num1) + 1f;
        this._bossMove.localScale = (Vector3.up + Vector3.right) * Mathf.Max(num2, 0.0f) + Vector3.forward;
      }
    }
    if (this._openBaloon != null)
    {
      // Triple smoothstep of _time. The balloon rises up to 1300 units as _time reaches 0, the
      // dark overlay slides to uvRect.x -1, and it is hidden once the weight hits 0.
      float num1 = Mathf.Max(this._time, 0.0f);
      float num2 = (3f - 2f * num1) * num1 * num1;
      float num3 = (3f - 2f * num2) * num2 * num2;
      float num4 = (3f - 2f * num3) * num3 * num3;
      this._openBaloon.anchoredPosition = Vector3.up * 1300f * (1f - num4);
      this._openLocationDark.gameObject.SetActive(num4 > 0.0f);
      Rect uvRect = this._openLocationDark.uvRect;
      uvRect.x = num4 - 1f;
      this._openLocationDark.uvRect = uvRect;
    }
    // Ends at _time 0, or below 0.725 when there is no current button, so a locked-location run
    // stops early. With a current button, any new hot deal opens first and PlayLevel runs as its
    // callback. The boss then snaps to its target or is hidden.
    if (this._time <= 0.0f || this._time < 0.725f && this.currButton == null)
    {
      this._time = 0.0f;
      LevelSelectMenu.needMove = false;
      if (this.currButton != null)
      {
        Discount.StartNext();
        Discount.RemoveUnavailable();
        if (Discount.isNew)
        {
          Discount.isNew = false;
          this.OpenHotDeal(Discount.list.Length - 1, () => this.PlayLevel(GameLogic.levelLocationNumber));
        }
        else
          this.PlayLevel(GameLogic.levelLocationNumber);
      }
      if (this._bossMove != null)
      {
        if (this._bossMoveTo >= 0)
          this._bossMove.position = this.buttons[this._bossMoveTo].transform.position;
        else
          this._bossMove.gameObject.SetActive(false);
      }
    }
    if (this.currButton == null)
      return;
    // The previous button counts its stars up as min(stars, (1-_time)*5); for example, _time 0.5
    // shows at most 2. The last level of a location with no moving boss shows its full stars at
    // once.
    if ((levelNumber + 1) % 30 == 0 && this._bossMove == null)
      this.prevButton.SetStarCount(APvDZ_Progress.GetLevelStars(levelNumber / 30, levelNumber % 30));
    else
      this.prevButton.SetStarCount(Mathf.Min(APvDZ_Progress.GetLevelStars(levelNumber / 30, levelNumber % 30), (int) ((1.0 - (double) this._time) * 5.0)));
    LevelButtonNew currButton = this.currButton;
    LevelButtonNew prevButton = this.prevButton;
    float num10 = this._time;
    float num11 = (3f - 2f * num10) * num10 * num10;
    // The smoothstep weight goes from 1 to 0, so the avatar travels from the previous button to
    // the current one. It is offset left by 0.75 divided by (screen height/1280/scaleFactor).
    this.myAvatar.transform.position = LevelSelectMenu.CalculateBezier(currButton.transform.position, prevButton.transform.position, currButton.inTangent.transform.position, prevButton.outTangent.transform.position, num11) - Vector3.right * 0.75f / ((float) UnityEngine.Screen.height / 1280f / CanvasScalerAM.scaleFactor);
    // Weights (1-s)^8 and s^8 pull the avatar onto the exact button position, without the offset,
    // near the ends of the path. At s=0.5 each weight is only about 0.004.
    float num12 = 1f - num11;
    float num13 = num11 * num11;
    float num14 = num13 * num13;
    float num15 = num14 * num14;
    float num16 = num12 * num12;
    float num17 = num16 * num16;
    float num18 = num17 * num17;
    this.myAvatar.transform.position = this.myAvatar.transform.position * (1f - num18 - num15) + num18 * currButton.transform.position + num15 * prevButton.transform.position;
  }

  /// <summary>
  /// Hides the map and calls a static Java method on the Android activity; OnEnable makes the
  /// matching show call.
  /// </summary>
  public void OnDisable()
  {
    if (this.locationMapNew != null)
      this.locationMapNew.gameObject.SetActive(false);
    new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity").CallStatic("hideGiftButton2");
    print("===LevelSelectMenu==OnDisable======");
  }

  public void OpenShop(int tab)
  {
    this.shopMenu.OpenWithBack(this);
    this.shopMenu.OpenTab(tab);
  }

  /// <summary>
  /// Maps a normalized scroll x to a map offset of (x*(aspect-24) - aspect/2 + 0.5)*10.24. For
  /// example, x=0 with aspect 1.5 gives -2.56.
  /// </summary>
  public void ScrollMap(Vector2 value)
  {
    float aspect = (float) ((double) UnityEngine.Screen.width / (double) UnityEngine.Screen.height);
    this.locationMapNew.Scroll(((float) ((double) value.x * ((double) aspect - 24.0) - (double) aspect * 0.5) + 0.5f) * 10.24f);
  }

  /// <summary>
  /// Opens the briefing with this menu as the back target. With no lives left it also calls the
  /// Java side, passing this object's name.
  /// </summary>
  public void PlayLevel(int number)
  {
    Debug.Log("PlayLevel " + number);
    this.briefingMenu.Setup(number);
    this.briefingMenu.OpenWithBack(this);
    if (Upgrade.GetLifes() <= 0)
      new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity").CallStatic("showFreeAdLife", this.transform.name);
  }

  /// <summary>
  /// Cubic Bezier curve: value 0 returns outPoint and value 1 returns inPoint, with the two
  /// tangents as the inner control points.
  /// </summary>
  private static Vector3 CalculateBezier(Vector3 outPoint, Vector3 inPoint, Vector3 outTangent, Vector3 inTangent, float value)
  {
    float num = 1f - value;
    return num * num * num * outPoint + 3f * (num * num * value * outTangent + num * value * value * inTangent) + value * value * value * inPoint;
  }

  public void ShowLifes()
  {
  }

  public override void ClickBackButton()
  {
    // Returns to the main menu only when this is the active popup, or when no popup is open and
    // this is the active menu. showad(0) runs in every case.
    if (this.popup && BaseMenu._activePopupMenu == this || BaseMenu._activePopupMenu == null && !this.popup && BaseMenu._activeMenu == this)
      this.mainMenu.Open();
    GameLogic.showad(0);
  }

  /// <summary>
  /// Subscribes to discount changes and fills the icons at once; OnDestroy removes the
  /// subscription.
  /// </summary>
  public override void Awake()
  {
    base.Awake();
    Discount.onChange += this.OnChange;
    this.OnChange(Discount.list);
    this.hidButton();
  }

  /// <summary>
  /// Walks the active Transforms under the object named "Canvas" and deactivates buttons named
  /// "HotDeal1" or "OpenHotDeal" that have at least one persistent onClick listener. It also logs
  /// the name of every button it finds.
  /// </summary>
  private void hidButton()
  {
    Transform[] componentsInChildren = GameObject.Find("Canvas").transform.GetComponentsInChildren<Transform>();
    for (int index = 0; index < componentsInChildren.Length; ++index)
    {
      if (componentsInChildren[index].GetComponent<Button>())
      {
        print(componentsInChildren[index].name);
        Button component = componentsInChildren[index].GetComponent<Button>();
        if (component.onClick.GetPersistentEventCount() > 0)
        {
          for (int j = 0; j < component.onClick.GetPersistentEventCount(); ++j)
          {
            if (componentsInChildren[index].name == "HotDeal1")
            {
              print("jjjj:" + j);
              print("hide btn--" + component.onClick.GetPersistentMethodName(j));
              component.gameObject.SetActive(false);
            }
            if (componentsInChildren[index].name == "OpenHotDeal")
            {
              print("jjjj:" + j);
              print("hide btn--" + component.onClick.GetPersistentMethodName(j));
              component.gameObject.SetActive(false);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Two icon slots. A slot is shown, with the sprite for its discount's type, when at least that
  /// many discounts exist; with one discount, slot 0 shows and slot 1 hides.
  /// </summary>
  private void OnChange(Discount[] discounts)
  {
    Debug.Log(discounts.Length);
    for (int index = 0; index < 2; ++index)
    {
      if (discounts.Length >= index + 1)
      {
        this.buttonIcons[index].transform.parent.gameObject.SetActive(true);
        this.buttonIcons[index].sprite = this.buttonIconSprites[(int) discounts[index].type];
      }
      else
        this.buttonIcons[index].transform.parent.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Removes the three handlers added in Awake and Start. The server handler is removed only while
  /// the singleton instance is non-null.
  /// </summary>
  public override void OnDestroy()
  {
    base.OnDestroy();
    Discount.onChange -= this.OnChange;
    Upgrade.onChangeCoins -= this.OnChangeCoins;
    if (Singleton<RequestsServer>.Instance != null)
      Singleton<RequestsServer>.Instance.onChangeState -= this.OnFBChangeState;
  }

  public void OpenHotDeal(int index)
  {
    this.hotDealMenu.Show(index, this, null);
  }

  public void OpenHotDeal(int index, Action callback)
  {
    this.hotDealMenu.Show(index, this, callback);
  }

  /// <summary>
  /// Confirm window with the localized text at index+93 in the current language and the
  /// stars-over-price line. Choosing yes calls BuyUnlock.
  /// </summary>
  public void OpenLocation(int index)
  {
    this.openLocationWindow.Show(LocalizedTexts.values[index + 93].values[(int) Localization_APvDZ.language], APvDZ_Progress.GetStarCount().ToString() + "/" + CONST.LOCATION_START_PRICE[index], false, true, true, this, result =>
    {
      if (!result)
        return;
      this.BuyUnlock();
    });
  }

  /// <summary>
  /// Spends PRICE_SPEC[8] coins, unlocks the next location and plays its balloon. Returns false
  /// when the coins could not be spent.
  /// </summary>
  private bool _BuyUnlock()
  {
    int price = CONST.PRICE_SPEC[8];
    if (Upgrade.SpendCoins(price))
    {
      this.OpenLocation(Upgrade.UnlockNextLocation(true), true);
      return true;
    }
    return false;
  }

  /// <summary>
  /// When the coins fall short, offers a coin pack and retries the unlock through buyFunc after a
  /// successful purchase.
  /// </summary>
  private void BuyUnlock() {
    if (!this._BuyUnlock())
      this.BuyPlantOrPowerup(CONST.PRICE_SPEC[8], () => this._BuyUnlock());
    }

  private void BuyPlantOrPowerup(int price, Func<bool> buyFunc)
  {
    // needCoins is the shortfall. The first of packs 0 to 4 whose coin amount covers it is
    // offered; if none does, no window appears.
    int needCoins = price - Upgrade.GetCoins();
    for (int index = 0; index <= 4; ++index)
    {
      if (needCoins <= CONST.PRICE_COINS[index])
      {
        string[] strArray = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');
        // NOT_ENOUGH_TEXT is split on newlines into four pieces, with the shortfall and the pack's
        // coins placed between them.
        this.waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), strArray[0] + needCoins + strArray[1] + "\n" + strArray[2] + CONST.PRICE_COINS[index] + strArray[3], false, true, true, this, ok =>
        {
          if (!ok)
            return;
          this.waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
          this.waitMenu.BuyItem((APvDZ_ITEM) index, (success, value1) =>
          {
            if (success)
            {
              this.waitMenu.SetActive(false);
              // Adds the coins of the pack the purchase reports, then retries the original buy
              // once.
              Upgrade.AddCoins(CONST.PRICE_COINS[value1]);
              buyFunc();
            }
            else
              this.waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, result =>
              {
                this.waitMenu.SetActive(false);
              });
          });
        });
        break;
      }
    }
  }

  /// <summary>
  /// Uses the RequestsServer instance without a null check, so the singleton must exist by this
  /// point. Both handlers are also run once at once to fill the UI.
  /// </summary>
  public override void Start()
  {
    base.Start();
    this.OnChangeCoins(Upgrade.GetCoins());
    Upgrade.onChangeCoins += this.OnChangeCoins;
    Singleton<RequestsServer>.Instance.onChangeState += this.OnFBChangeState;
    this.OnFBChangeState(Singleton<RequestsServer>.Instance.state);
  }

  /// <summary>
  /// Sets lives to the maximum whatever number is given; a non-numeric string makes int.Parse throw
  /// first.
  /// </summary>
  public void addLife(String num)
  {
    int.Parse(num);
    Upgrade.SetMaxLifes();
  }

  private void OnEnable()
  {
    print("===LevelSelectMenu==OnEnable======");
    new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity").CallStatic("showGiftButton2");
    this.locationMapNew.gameObject.SetActive(true);
    GameLogic.showad(1);
  }

  /// <summary>
  /// Badge showing how many shop specials and plants are enabled at this coin value; it is hidden
  /// at zero.
  /// </summary>
  protected void OnChangeCoins(int value)
  {
    int count = Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
    this.shopCount.transform.parent.gameObject.SetActive(count > 0);
    this.shopCount.text = count.ToString();
  }

  /// <summary>
  /// Grows the avatar pool by cloning the first avatar, so the array needs at least one entry when
  /// places outnumber avatars.
  /// </summary>
  private void OnFBChangeState(RequestsServer.STATE state)
  {
    RequestsServer.ScoreItem[] places = Singleton<RequestsServer>.Instance.GetPlaces();
    if (this.friendAvatars.Length < places.Length)
    {
      List<FriendAvatar> list = new List<FriendAvatar>(this.friendAvatars);
      int missing = places.Length - this.friendAvatars.Length;
      for (int index = 0; index < missing; ++index)
      {
        FriendAvatar friendAvatar = UnityEngine.Object.Instantiate(this.friendAvatars[0]) as FriendAvatar;
        friendAvatar.rectTransform.parent = this.friendAvatars[0].rectTransform.parent;
        friendAvatar.rectTransform.localScale = this.friendAvatars[0].rectTransform.localScale;
        friendAvatar.rectTransform.position = this.friendAvatars[0].rectTransform.position;
        list.Add(friendAvatar);
      }
      this.friendAvatars = list.ToArray();
    }
    // Puts the avatars in reverse order of the array under their parent, so later avatars draw
    // beneath earlier ones however often this runs.
    for (int index = 0; index < this.friendAvatars.Length; ++index)
      this.friendAvatars[index].rectTransform.SetSiblingIndex(0);
    // Counts avatars per place. A place starts at 1 when it matches the current GameLogic position
    // and at 0 otherwise. Avatars reaching a count of 3 are hidden, and the rest are offset
    // diagonally by 0.1 per count. On the current position, for example, friends get offsets 0.1
    // and 0.2 and a third is hidden. The arrow shows only while the count is 0.
    Dictionary<int, int> dictionary = new Dictionary<int, int>();
    for (int i = 0; i < this.friendAvatars.Length; ++i)
    {
      if (i < places.Length)
      {
        if (dictionary.ContainsKey(places[i].place))
          ++dictionary[places[i].place];
        else
          dictionary.Add(places[i].place, GameLogic.locationNumber * 30 + GameLogic.levelNumber == places[i].place ? 1 : 0);
        if (dictionary[places[i].place] >= 3)
        {
          this.friendAvatars[i].gameObject.SetActive(false);
        }
        else
        {
          this.friendAvatars[i].gameObject.SetActive(true);
          this.friendAvatars[i].image.texture = places[i].avatar;
          RectTransform rectTransform = this.friendAvatars[i].rectTransform;
          Vector2 anchorMax = this.buttons[places[i].place].GetComponent<RectTransform>().anchorMax;
          this.friendAvatars[i].rectTransform.anchorMax = anchorMax;
          rectTransform.anchorMin = anchorMax;
          this.friendAvatars[i].rectTransform.anchoredPosition = Vector2.zero;
          RectTransform transform = this.friendAvatars[i].rectTransform;
          transform.position = transform.position + new Vector3(1f, 1f, 0.0f) * dictionary[places[i].place] * 0.1f;
          this.friendAvatars[i].arrow.SetActive(dictionary[places[i].place] == 0);
        }
      }
      else
        this.friendAvatars[i].gameObject.SetActive(false);
    }
    this.myAvatar.texture = Singleton<RequestsServer>.Instance.GetPlayerAvatar();
  }

  /// <summary>
  /// With result true, spends 2 medals to fill lives. Otherwise it offers a medal pack: after a
  /// purchase it adds the pack's medals minus the 2 used for the refill, so a 10-medal pack adds 8,
  /// then fills lives.
  /// </summary>
  private void RefillLifes(bool result) {
    if (!result)
      return;
    if (Upgrade.SpendMedals(2))
    {
      Upgrade.SetMaxLifes();
    }
    else
    {
      Debug.Log(AMAlerts.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_MEDAL_CAPTION), LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_MEDAL_TEXT), new string[2]
      {
        LocalizedTexts.GetValue(TEXT_ID.CANCEL),
        LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON)
      }, index =>
      {
        if (index != 1)
          return;
        this.waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
        this.waitMenu.BuyItem(APvDZ_ITEM.STACK, (success, value1) =>
        {
          if (success)
          {
            Upgrade.AddMedals(CONST.MEDAL_PRICE[value1 - (int) APvDZ_ITEM.MEDAL_1] - 2);
            Upgrade.SetMaxLifes();
            this.waitMenu.SetActive(false);
          }
          else
            this.waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, result1 => {});
        });
      }));
    }
  }
}
