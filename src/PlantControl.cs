/*
 * Drives the player's three plant slots during a level. StartLevel spawns the plants high above
 * their cells, adds two fertilizers and arms an entry sequence. Update then drops the plants in
 * one by one, from the last slot down, before calling GameLogic.StartLevel. Afterwards Update
 * animates the selection arrow, the rising stones, rock earthquakes and bomb waves, and reads keys
 * 1 to 4 and device shakes. The pointer handlers select a plant by hit test, aim it while dragging
 * and fire on release; _newActivePlant serves both as the entry countdown and as a "just selected,
 * don't fire" flag.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlantControl : MonoBehaviour
{
  private const float accelerometerUpdateInterval = 1.0f / 15.0f;
  private const float lowPassKernelWidthInSeconds = 1.0f;
  BasePlant[] _plants = new BasePlant[3];
  float _time = 0;
  Vector3 _offset = Vector3.zero;
  bool _spenButton = false;
  /// <summary>
  /// -1 when idle. Earthquake sets it to 5, and Update drops one rock every 0.2 s while it is 0 or
  /// more, six rocks in all.
  /// </summary>
  int _earthquakeCount = -1;
  float _earthquakeTime = 0;
  public AudioClip[] sounds;
  Vector3 acceleration;
  /// <summary>
  /// (1/15) / 1 ≈ 0.067, so each frame lowPassValue moves about 6.7% of the way toward the raw
  /// reading.
  /// </summary>
  float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds; // tweakable
  Vector3 lowPassValue = Vector3.zero;
  float _annihilationTime = 0;
  /// <summary>
  /// -1 when idle. Annihilation sets it to 0, and AnnihilationUpdate lowers it to -1 after one pass
  /// of nine bombs.
  /// </summary>
  int _annihilationWave = -1;
  int _annihilationCount = -1;
  public Transform arrow;
  public GameObject noCursor;
  Vector3 _startArrowPosition = Vector3.zero;
  bool _canChange = false;
  float _noCursorTime = 0;
  /// <summary>
  /// Index of the selected slot, or -1 when no slot holds a plant.
  /// </summary>
  int _activePlant = -1;
  /// <summary>
  /// During level start, this is the slot whose plant is dropping in; StartLevel sets it to 3, one
  /// past the last slot. Later, a value of 0 or more marks a press that only selected a plant, so
  /// the release after it does not fire.
  /// </summary>
  int _newActivePlant = -1;
  public BaseAmmo rockAmmo;
  public BaseAmmo bombAmmo;
  float _quakeTime = 0;
  public Transform[] stones;
  /// <summary>
  /// Points per unit of fertilizer health, stored by Victory for the delayed SecondFertilizerPoints
  /// call.
  /// </summary>
  int _fertilizerPrice = -1;

  public void RemoveAll()
  {
    // Destroy takes effect at the end of the frame, so destroying children while iterating over
    // them skips none.
    foreach (Transform child in transform)
    {
      GameObject.Destroy(child.gameObject);
    }
  }

  public void StartLevel(PLANT_TYPE[] plantTypes)
  {
    _canChange = true;
    if (_plants == null)
    {
      _plants = new BasePlant[3];
    }

    RemoveAll();
    _activePlant = -1;

    _newActivePlant = 3;
    _time = 0;
    int n = 0;
    foreach (PLANT_TYPE plantType in plantTypes)
    {
      int i = (int)plantType;
      // A type that casts to 0, sits at or above MAX_PLANT, or has no prefab leaves its slot null.
      // The first filled slot becomes active.
      if (i > 0 && i < (int)PLANT_TYPE.MAX_PLANT && Prefabs.plantPrefabs[i] != null)
      {
        BasePlant plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[i]);
        // A negative upgrade level is raised to 0 before the plant is used.
        if (Upgrade.GetValue(plant.upgradeEntity) < 0)
        {
          Upgrade.SetValue(plant.upgradeEntity, 0);
        }
        _plants[n] = plant;
        _plants[n].transform.parent = transform;
        // Slots sit at rows 2, 4 and 6 of column 0.5 and start 8 cell heights up; Update lowers
        // each plant to its row during the entry sequence.
        _plants[n].transform.position = PathClass.XYToCellCenter(0.5f, n * 2 + 2) + Vector3.forward * 0.8f + 8 * Vector3.up * CONST.CELL_SIZE.y;
        if (_activePlant < 0)
        {
          _activePlant = n;
        }
      }
      else
      {
        _plants[n] = null;
      }
      n++;
    }

    if (_activePlant >= 0)
    {
      arrow.gameObject.SetActive(true);
      arrow.position = _plants[_activePlant].transform.position + _offset;
    }
    else
    {
      arrow.gameObject.SetActive(false);
    }

    for (int i = 0; i < 2; i++)
    {
      Fertilizer fertilizer = (Fertilizer)Instantiate(Prefabs.fertilizerPrefab);
      fertilizer.transform.parent = transform;
      // Two fertilizers go in column 1.9, at rows 4.3 and 6.3; Victory scores them through
      // Fertilizer.all.
      fertilizer.transform.position = PathClass.XYToCellCenter(1.9f, i * 2 + 4.3f) + Vector3.forward * 0.8f;
    }


    _earthquakeTime = 0;
    _earthquakeCount = -1;

    _annihilationTime = 0;
    _annihilationWave = -1;
    _annihilationCount = -1;
  }

  public void Awake()
  {
    arrow.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * 0.8f * 0.7f;
    noCursor.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * 0.8f * 1.2f;
    _newActivePlant = -1;
    // Places the arrow to the left of and below the selected plant, at a z offset of -6.7.
    _offset = new Vector3(-0.7f * CONST.CHARACTER_SIZE_MULTIPLIER * 0.8f, -0.25f * CONST.CHARACTER_SIZE_MULTIPLIER * 0.8f, -6.7f);
    // Seeds the filter with the current reading, so the first frames measure change from that
    // reading rather than from zero.
    lowPassValue = Input.acceleration;
    noCursor.SetActive(false);
  }

  public void Update()
  {
    // Entry sequence: each plant, from slot 2 down to 0, falls for 0.5 s. Once no slot is left,
    // the level starts and the arrow appears.
    if (GameLogic.isStartingLevel && _newActivePlant >= 0)
    {
      _time -= Time.deltaTime;
      if (_time <= 0)
      {
        if (_newActivePlant < 3 && _plants[_newActivePlant] != null)
        {
          _plants[_newActivePlant].transform.position = PathClass.XYToCellCenter(0.5f, _newActivePlant * 2 + 2) + Vector3.forward * 0.8f;
          GameObject obj = (GameObject)Instantiate(Prefabs.fertelizerEffect[(int)LEVEL_COLORS.GREEN]);
          obj.transform.parent = transform;
          obj.transform.position = PathClass.XYToCellCenter(0.5f, _newActivePlant * 2 + 2.5f);
          _plants[_newActivePlant].SetInfo();
        }

        // Steps to the next lower slot and skips empty ones.
        while (true)
        {
          _newActivePlant--;
          if (_newActivePlant < 0)
          {
            _time = 0;
            GameLogic.StartLevel();
            GameLogic.ViewEnemy(null);
            if (_activePlant >= 0)
            {
              arrow.gameObject.SetActive(true);
              arrow.position = _plants[_activePlant].transform.position + _offset;
            }
            return;
          }
          if (_plants[_newActivePlant] != null)
          {
            _time = 0.5f;
            return;
          }
        }
      }
      // The plant sits 16 × _time cells above its row: 8 cells at _time 0.5, 4 cells at 0.25, and
      // 0 on landing.
      _plants[_newActivePlant].transform.position = PathClass.XYToCellCenter(0.5f, _newActivePlant * 2 + 2) + Vector3.forward * 0.8f + 16 * _time * Vector3.up * CONST.CELL_SIZE.y;
      return;
    }

    if (_time > 0)
    {
      _time -= Time.deltaTime;
      // Arrow glide over 0.3 s: k = 1 − (_time/0.3)² runs from 0 to 1 (for example, k = 0.75 at
      // _time 0.15), moving the arrow from _startArrowPosition to the active slot.
      float k = 1 - Mathf.Pow(_time / 0.3f, 2);
      arrow.position = k * (PathClass.XYToCellCenter(0.5f, _activePlant * 2 + 2) + _offset) + (1 - k) * _startArrowPosition;
    }

    if (_quakeTime > 0)
    {
      // _quakeTime falls from 1 at double speed, so the stones cover their 8-row offset in 0.5 s.
      // On arrival, each occupied slot reloads and shows a burst.
      _quakeTime -= Time.deltaTime * 2;
      for(int k = 0; k < 3; k++)
      {
        stones[k].position = PathClass.XYToCellBottom(0.5f, k * 2 + 1.75f - 8 * _quakeTime);
      }
      if (_quakeTime <= 0)
      {
        for (int k = 0; k < 3; k++)
        {
          if (_plants[k] != null) 
          {
            _plants[k].StartReload();
            Boom.Show(PathClass.XYToCellBottom(0.5f, k * 2 + 1.75f), 0.5f, 0, false, (int)LEVEL_COLORS.YELLOW_ORANGE, false);
          }
        }
        for (int k = 0; k < 3; k++)
        {
          stones[k].gameObject.SetActive(false);
        }
      }
    }

    // Key 4 triggers the same earthquake as shaking the device.
    if (Input.GetKeyDown(KeyCode.Alpha4))
    {
      Earthquake();
    }

    // Compute a vector representing the filtered acceleration.
    acceleration = Input.acceleration;
    lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
    Vector3 deltaAcceleration = acceleration - lowPassValue;
    // A sudden change whose squared magnitude is at least 2 counts as a shake; since
    // Input.acceleration is in g, that is about 1.41 g.
    if (deltaAcceleration.sqrMagnitude >= 2)
    {
      Earthquake();
    }
    if (!GameLogic.isPause && !GameLogic.isEnd)
    {
      if (_earthquakeCount >= 0)
      {
        _earthquakeTime -= Time.deltaTime;
        if (_earthquakeTime <= 0)
        {
          _earthquakeTime = 0.2f;
          _earthquakeCount--;
          BaseAmmo ammo = (BaseAmmo)Instantiate(rockAmmo);
          // Rocks start at a random column from 3 to 10 in row -1 and are thrown along -y at 8 ±
          // 20%, a speed between 6.4 and 9.6.
          ammo.transform.position = PathClass.XYToCellCenter(UnityEngine.Random.value * 7 + 3, -1);
          ammo.transform.parent = transform;
          ammo.Throw((-8 * (1 + (UnityEngine.Random.value * 2 - 1) * 0.2f) * Vector3.up));
          CameraDebug.Shake();
        }
      }

      AnnihilationUpdate(Time.deltaTime);
    }



    // Keys 1 to 3 pick a slot only if it holds a plant and switching is allowed, which means not
    // while an aim is held.
    if (_canChange)
    {
      if (!GameLogic.isPause && !GameLogic.isEnd)
      {
        if (Input.GetKeyDown(KeyCode.Alpha1) && !GameLogic.isPause && !GameLogic.isEnd && _plants[0] != null)
        {
          if (_activePlant != 0)
          {
            _startArrowPosition = arrow.position;
            _time = 0.3f;
          }

          _activePlant = 0;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2) && !GameLogic.isPause && !GameLogic.isEnd && _plants[1] != null)
        {
          if (_activePlant != 1)
          {
            _startArrowPosition = arrow.position;
            _time = 0.3f;
          }

          _activePlant = 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3) && !GameLogic.isPause && !GameLogic.isEnd && _plants[2] != null)
        {
          if (_activePlant != 2)
          {
            _startArrowPosition = arrow.position;
            _time = 0.3f;
          }

          _activePlant = 2;
        }
      }
    }

    if (GameLogic.isEnd || GameLogic.isPause)
    {
      noCursor.SetActive(false);
    }
    else if (_noCursorTime > 0 && _noCursorTime <= 1)
    {
      _noCursorTime -= Time.deltaTime / 0.5f;
      noCursor.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, _noCursorTime);
      if (_noCursorTime <= 0)
      {
        noCursor.SetActive(false);
      }
    }
  }

  public void Earthquake()
  {
    // Runs once per granted shake: it needs Bonuses.canShake, clears it, and is ignored while a
    // rock shower is still running.
    if (Bonuses.canShake && !GameLogic.isPause && !GameLogic.isEnd && _earthquakeCount < 0)
    {
      _earthquakeCount = 5;
      _earthquakeTime = 0;
      Bonuses.canShake = false;
      GameLogic.SetEnableEarthQuake(false);
      audio.clip = sounds[(int)AUDIO.earthqake];
      audio.Play();
      APvDZ_Progress.IncParam(ACHIEVEMENT.EARTHQUAKE);
    }
  }

  public bool CanAnnihilation()
  {
    return _annihilationWave < 0;
  }

  public void Annihilation()
  {
    if (_annihilationWave < 0)
    {
      _annihilationWave = 0;
      _annihilationCount = 8;
      _annihilationTime = 0;
    }
  }

  /// <summary>
  /// Drops one bomb every 0.5 s, the first at once. Count 8 places it at column 10 − 8 = 2 and
  /// count 0 at column 10, nine bombs in all; the count then drops below 0 and the wave number goes
  /// to -1, which ends the wave.
  /// </summary>
  private void AnnihilationUpdate(float deltaTime)
  {
    if (_annihilationWave >= 0)
    {
      _annihilationTime -= deltaTime;
      if (_annihilationTime <= 0)
      {
        BaseAmmo ammo = (BaseAmmo)Instantiate(bombAmmo);
        ammo.transform.position = PathClass.XYToCellCenter(10 - _annihilationCount, -1);
        ammo.transform.parent = transform;
        ammo.Throw(Vector2.zero);
        _annihilationTime = 0.5f;
        _annihilationCount--;
        if (_annihilationCount < 0)
        {
          _annihilationWave--;
          _annihilationCount = 8;
        }
      }
    }
  }

  /// <summary>
  /// Ends a press. A press that only selected a plant fires nothing; otherwise the active plant
  /// shoots unless the stones are still moving, and the blocked-shot cursor starts fading. Victory,
  /// Lose and Quake call this to end a held aim.
  /// </summary>
  public void Release(Vector2 position, Vector2 speed)
  {
    if (_newActivePlant >= 0)
    {
      _newActivePlant = -1;
    }
    else
    {
      if (_activePlant >= 0 && _quakeTime <= 0)
      {
        _plants[_activePlant].Shot();
      }
      _noCursorTime = 1;
    }
    _canChange = true;
  }

  /// <summary>
  /// Converts the pointer from pixels to coordinates centred on the screen and scaled by
  /// BaseMenu.pixelSize. UI input elements take the press first, and a press they take cancels the
  /// drag.
  /// </summary>
  public void OnPointerDown(BaseEventData data)
  {
    PointerEventData e = (PointerEventData)data;
    if (e.button == PointerEventData.InputButton.Left)
    {
      e.position -= new Vector2(Screen.width, Screen.height) * 0.5f;
      e.position *= BaseMenu.pixelSize;

      foreach (InputElementBase input in InputElementBase.all)
      {
        if (input.Press(e.position) != null)
        {
          e.pointerDrag = null;
          return;
        }
      }

      if (GameLogic.isPause || GameLogic.isEnd)
      {
        return;
      }

      for (int i = 0; i < 3; i++)
      {
        if (_plants[i] != null && _plants[i].HitTest(e.position))
        {
          _newActivePlant = i;
          break;
        }
      }

      if (_newActivePlant >= 0)
      {
        if (_newActivePlant != _activePlant)
        {
          _startArrowPosition = arrow.position;
          _time = 0.3f;
        }
        _activePlant = _newActivePlant;
      }
      else if (_quakeTime <= 0 && _activePlant >= 0)
      {
        // A press whose x is less than 0.85 cell radius to the right of the active plant,
        // including any press further left, only reselects it, so the release will not fire. A
        // Pumpkin always aims instead, and aiming locks slot switching until release.
        if (e.position.x - _plants[_activePlant].transform.position.x < CONST.CELL_RADIUS * 0.85f && _plants[_activePlant].GetType() != typeof(Pumpkin))
        {
          _newActivePlant = _activePlant;
        }
        else
        {
          _plants[_activePlant].Aim(e.position);
          _canChange = false;
        }
      }
    }
  }

	public void OnMove(BaseEventData data)
	{
	 PointerEventData e = (PointerEventData)data;
    if (e.button == PointerEventData.InputButton.Left)
    {
      e.position -= new Vector2(Screen.width, Screen.height) * 0.5f;
      e.position *= BaseMenu.pixelSize;

      // Aims only during a drag that began as an aim rather than a selection, and never while the
      // stones move.
      if (_newActivePlant < 0 && _activePlant >= 0 && _quakeTime <= 0)
      {
        _plants[_activePlant].Aim(e.position);
        PLANT_PHASE phase = _plants[_activePlant].phase;
        // Shows the "can't shoot" cursor when the plant's phase is outside DESTROYED to IDLE. For
        // a Pumpkin it shows in every phase except IDLE, where it rests.
        if (phase < PLANT_PHASE.DESTROYED || phase > PLANT_PHASE.IDLE || (_plants[_activePlant].GetType() == typeof(Pumpkin) && phase != PLANT_PHASE.IDLE))
        {
          noCursor.SetActive(true);
          noCursor.audio.Play();
          noCursor.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.white;
          // The cursor goes to the pointer position, moved 8.9 units along -z.
          noCursor.transform.position = (Vector3)e.position - 8.9f * Vector3.forward;
          // 1.1 holds the fade in Update until a release sets the value to 1.
          _noCursorTime = 1.1f;
        }
        else
        {
          noCursor.SetActive(false);
        }
      }
    }
  }

  public void OnPointerUp(BaseEventData data)
  {
    PointerEventData e = (PointerEventData)data;
    if (e.button == PointerEventData.InputButton.Left)
    {
      e.position -= new Vector2(Screen.width, Screen.height) * 0.5f;
      e.position *= BaseMenu.pixelSize;
      
      // While the plants drop in, _newActivePlant is Update's entry countdown; a release leaves it
      // alone.
      if (GameLogic.isStartingLevel)
      {
        return;
      }
      if (_newActivePlant >= 0)
      {
        _newActivePlant = -1;
      }
      else
      {
        if (_activePlant >= 0 && _quakeTime <= 0)
        {
          _plants[_activePlant].Shot();
        }
        _noCursorTime = 1;
      }
      _canChange = true;
    }
  }

  public void AfterUpgrade()
  {
    for (int i = 0; i < 3; i++)
    {
      if (_plants[i] != null)
      {
        _plants[i].AfterUpgrade();
      }
    }
  }

  public void Victory(int fertilizerPrice)
  {
    // Releases first, so a held aim fires or ends before the plants switch to victory.
    Release(Vector2.zero, Vector2.zero);
    _fertilizerPrice = fertilizerPrice;
    Debug.Log("=====00==");

    for (int i = 0; i < 3; i++)
    {
      if (_plants[i] != null)
      {
        _plants[i].Victory();
      }
    }
    Debug.Log("=====111==");
    Debug.Log("=====fertilizerPrice==" + fertilizerPrice);
    Debug.Log("=====all.Count==" + Fertilizer.all.Count);


    Fertilizer firstFertilizer = null;
    // Scores the first fertilizer in Fertilizer.all now and the last one a second later, at health
    // × price points; for example, health 3 at price 10 shows "30". If the first fertilizer has no
    // health, scoring goes straight to the second.
    if (Fertilizer.all.Count > 0)
    {
      firstFertilizer = Fertilizer.all[0];
    }

    Debug.Log("=====2222==");
    if (firstFertilizer != null)
    {
      if (firstFertilizer.GetHealth() > 0)
      {
        PointText.Create(firstFertilizer.transform.position, (firstFertilizer.GetHealth() * _fertilizerPrice).ToString());	
        Destroy(firstFertilizer.gameObject);
        GetComponent<AudioSource>().clip = sounds[(int)AUDIO.add_score_result];
        GetComponent<AudioSource>().Play();
        // Invoke finds the method by its name string, so renaming SecondFertilizerPoints stops the
        // second score without a compile error.
        Invoke("SecondFertilizerPoints", 1.0f);
      }
      else
      {
        SecondFertilizerPoints();
      }
    }
    Debug.Log("=====3333==");
  }

  public void SecondFertilizerPoints()
  {
    // Takes the last entry of Fertilizer.all and expects the list to be non-empty.
    Fertilizer fertilizer = Fertilizer.all[Fertilizer.all.Count - 1];
    if (fertilizer.GetHealth() > 0)
    {
      PointText.Create(fertilizer.transform.position, (fertilizer.GetHealth() * _fertilizerPrice).ToString());
      Destroy(fertilizer.gameObject);
      audio.clip = sounds[(int)AUDIO.add_score_result];
      audio.Play();
    }
  }

  public void Lose()
  {
    Release(Vector2.zero, Vector2.zero);
  }

  public void Quake()
  {
    CameraDebug.Shake();
    // Starts the stone movement that Update runs; shots stay blocked until _quakeTime reaches 0.
    _quakeTime = 1f;
    // A plant being aimed fires at once with Shot(true), and the press is ended.
    if (_newActivePlant < 0 && _activePlant >= 0)
    {
      _plants[_activePlant].Shot(true);
      Release(Vector2.zero, Vector2.zero);
    }

    for (int k = 0; k < 3; k++)
    {
      // Stones appear only under occupied slots and start offset 8 rows from their rest positions.
      stones[k].gameObject.SetActive(_plants[k] != null);
      stones[k].position = PathClass.XYToCellBottom(0.5f, k * 2 + 1.75f - 8 * _quakeTime);
    }
  }

  public void TakeGadget(int index)
  {
    // Expects index to name an occupied slot, because an empty slot is null.
    _plants[index].TakeGadget();
  }
}
