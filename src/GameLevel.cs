/*
 * Describes one level and converts it to and from a sectioned text format. ToString writes each
 * FILE_MODE section name on its own line, followed by that section's data lines. FromString walks
 * the lines and switches section whenever a line exactly matches a section name. It hands every
 * other line to the string constructor of the matching parameter type. Clear rebuilds every field
 * as an empty default and runs from the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolriRix;

[Serializable]
public class GameLevel
{
  /// <summary>
  /// Always three slots, one per plant position; FromString writes NONE into any slot that has no
  /// word.
  /// </summary>
  public PLANT_TYPE[] plants = new PLANT_TYPE[3];
  public BonusChanses bonusChanses;
  public EnemyAppearance[] enemyAppearances;
  public EnemyAppearance[] enemyLoopAppearances;
  public ShelfPosition[] shelfPositions;
  public ShelfStuff[] shelfStuffs;
  public KamikazeParameter kamikazeParameter;
  public int carrotKillCount;
  public DescentParameter descentParameter;
  public BOSS_TYPE bossType;
  /// <summary>
  /// 0 means no fog. FromString sets it to 1 on reading the FOG header, so a header with no value
  /// line still turns fog on.
  /// </summary>
  public int fog;
  public FrogParameter frogParameter;
  public GoodPilotParameter goodPilotParameter = new GoodPilotParameter();
  public float boxPoints;
  public float bossHealth;
  public float bossSpeed;

  public GameLevel()
  {
    Clear();
  }

  /// <summary>
  /// Assigns new arrays and parameter objects instead of emptying the old ones, so arrays taken
  /// from this level before the call keep their contents.
  /// </summary>
  public void Clear()
  {
    plants = new PLANT_TYPE[3];
    bonusChanses = new BonusChanses();
    descentParameter = new DescentParameter();
    kamikazeParameter = new KamikazeParameter();
    goodPilotParameter = new GoodPilotParameter();
    carrotKillCount = 0;
    enemyAppearances = new EnemyAppearance[0];
    enemyLoopAppearances = new EnemyAppearance[0];
    bossType = BOSS_TYPE.NONE;
    shelfPositions = new ShelfPosition[0];
    shelfStuffs = new ShelfStuff[0];
    fog = 0;
    frogParameter = new FrogParameter();
    boxPoints = 0;
    bossHealth = 0;
    bossSpeed = 0;
  }

  public override string ToString()
  {
    string result = string.Empty;
    result += FILE_MODE.PLANTS.ToString() + "\n";
    result += plants[0].ToString() + " " + plants[1].ToString() + " " + plants[2].ToString() + "\n";
    result += FILE_MODE.BONUS_CHANCES.ToString() + "\n";
    result += bonusChanses.ToString() + "\n";
    result += FILE_MODE.SHELF_POSITIONS.ToString() + "\n";
    foreach (ShelfPosition sp in shelfPositions)
    {
      // Positions with zero width, and stuffs with an empty name, are skipped, so such
      // placeholders disappear after a round trip.
      if (sp.width == 0)
      {
        continue;
      }
      result += sp.ToString() + "\n";
    }
    result += FILE_MODE.SHELF_STUFF.ToString() + "\n";
    foreach (ShelfStuff sp in shelfStuffs)
    {
      if (string.IsNullOrEmpty(sp.name))
      {
        continue;
      }
      result += sp.ToString() + "\n";
    }

    result += FILE_MODE.DESCENT_PARAMETER.ToString() + "\n";
    result += descentParameter.ToString() + "\n";
    result += FILE_MODE.KAMIKAZE_PARAMETER.ToString() + "\n";
    result += kamikazeParameter.ToString() + "\n";
    result += FILE_MODE.GOOD_PILOT_PARAMETER.ToString() + "\n";
    result += goodPilotParameter.ToString() + "\n";
    result += FILE_MODE.CARROT_PARAMETER.ToString() + "\n";
    result += carrotKillCount.ToString() + "\n";
    result += FILE_MODE.ENEMY_APPEARANCE.ToString() + "\n";
    foreach (EnemyAppearance ea in enemyAppearances)
    {
      if (ea.enemyType == ENEMY_TYPE.NONE)
      {
        continue;
      }
      result += ea.ToString() + "\n";
    }

    // Loop appearances are written only when there is a boss, matching FromString, which discards
    // them when no boss is set.
    if (bossType != BOSS_TYPE.NONE)
    {
      result += FILE_MODE.ENEMY_LOOP_APPEARANCE.ToString() + "\n";
      foreach (EnemyAppearance ea in enemyLoopAppearances)
      {
        if (ea.enemyType == ENEMY_TYPE.NONE)
        {
          continue;
        }
        result += ea.ToString() + "\n";
      }
    }

    result += FILE_MODE.BOSS_TYPE.ToString() + "\n";
    result += bossType.ToString();
    if (bossType != BOSS_TYPE.NONE)
    {
      // Health and speed follow the boss name only when either is positive; for example, health 0
      // and speed 2 writes "NAME 0 2". Otherwise the line holds just the name, and reading it
      // keeps the previous values.
      if (bossHealth > 0 || bossSpeed > 0)
      {
        result += " " + bossHealth.ToString() + " " + bossSpeed.ToString();
      }
    }

    result += "\n";
    // The FOG section is left out when fog is 0. FromString resets fog to 0 before parsing, so its
    // absence reads back as no fog.
    if (fog > 0)
    {
      result += FILE_MODE.FOG.ToString() + "\n" + fog.ToString() + "\n";
    }
    result += FILE_MODE.FROG.ToString() + "\n";
    result += frogParameter.ToString() + "\n";
    result += FILE_MODE.BOX_POINTS.ToString() + "\n";
    result += boxPoints;
    return result;
  }

  /// <summary>
  /// Sections missing from data leave their fields as they were, except fog and the four arrays,
  /// which are always rebuilt. Splitting on both '\n' and '\r' turns CRLF endings into empty
  /// entries, which the loop skips.
  /// </summary>
  public void FromString(string data)
  {
    FILE_MODE fileMode = FILE_MODE.DEFAULT;
    string[] ss = data.Split('\n', '\r');

    List<EnemyAppearance> eaList = new List<EnemyAppearance>();
    List<EnemyAppearance> eaLoopList = new List<EnemyAppearance>();
    List<ShelfPosition> shelfList = new List<ShelfPosition>();
    List<ShelfStuff> shelfStuffList = new List<ShelfStuff>();
    fog = 0;
    foreach (string line in ss)
    {
      if (line.Length <= 0)
      {
        continue;
      }
      int i;
      // Tests the line against every FILE_MODE name from PLANTS to BOX_POINTS. i runs past
      // BOX_POINTS only when nothing matched, which marks the line as data.
      for (i = (int)FILE_MODE.PLANTS; i <= (int)FILE_MODE.BOX_POINTS; i++)
      {
        if (line == ((FILE_MODE)i).ToString())
        {
          fileMode = (FILE_MODE)i;
          if (fileMode == FILE_MODE.FOG)
          {
            fog = 1;
          }
          break;
        }
      }
      if (i > (int)FILE_MODE.BOX_POINTS)
      {
        // The "//" split works by character, so the line is cut at its first '/' and the rest is
        // split on single spaces. Only PLANTS and BOSS_TYPE use these words; the other sections
        // receive the whole line.
        string[] words = line.Split("//".ToCharArray())[0].Split(" ".ToCharArray());
        string firstWord = words[0];
        switch (fileMode)
        {
          case FILE_MODE.PLANTS:
            for (int j = 0; j < 3; j++)
            {
              if (words.Length > j)
              {
                plants[j] = (PLANT_TYPE)words[j].EnumParse<PLANT_TYPE>();
              }
              else
              {
                plants[j] = PLANT_TYPE.NONE;
              }
            }
            break;
          case FILE_MODE.BONUS_CHANCES:
            // Single-value sections keep only their last line, while the shelf and appearance
            // sections add one entry per line.
            bonusChanses = new BonusChanses(line);
            break;
          case FILE_MODE.SHELF_POSITIONS:
            shelfList.Add(new ShelfPosition(line));
            break;
          case FILE_MODE.SHELF_STUFF:
            shelfStuffList.Add(new ShelfStuff(line));
            break;
          case FILE_MODE.DESCENT_PARAMETER:
            descentParameter = new DescentParameter(line);
            break;
          case FILE_MODE.KAMIKAZE_PARAMETER:
            kamikazeParameter = new KamikazeParameter(line);
            break;
          case FILE_MODE.GOOD_PILOT_PARAMETER:
            goodPilotParameter = new GoodPilotParameter(line);
            break;
          case FILE_MODE.CARROT_PARAMETER:
            // int.Parse and float.Parse throw FormatException on a line that is not a number.
            carrotKillCount = int.Parse(line);
            break;
          case FILE_MODE.ENEMY_APPEARANCE:
            eaList.Add(new EnemyAppearance(line));
            break;
          case FILE_MODE.ENEMY_LOOP_APPEARANCE:
            eaLoopList.Add(new EnemyAppearance(line));
            break;
          case FILE_MODE.BOSS_TYPE:
            bossType = (BOSS_TYPE)firstWord.EnumParse<BOSS_TYPE>();
            // A missing health or speed word leaves the previous value in place; for example,
            // "NAME 50" sets health to 50 and keeps the old speed.
            if (words.Length > 1)
            {
              bossHealth = float.Parse(words[1]);
            }
            if (words.Length > 2)
            {
              bossSpeed = float.Parse(words[2]);
            }
            break;
          case FILE_MODE.FROG:
            frogParameter = new FrogParameter(line);
            break;
          case FILE_MODE.FOG:
            fog = int.Parse(line);
            break;
          case FILE_MODE.BOX_POINTS:
            boxPoints = float.Parse(line);
            break;

        }
      }
    }
    shelfPositions = shelfList.ToArray();
    shelfStuffs = shelfStuffList.ToArray();
    enemyAppearances = eaList.ToArray();
    enemyLoopAppearances = bossType == BOSS_TYPE.NONE ? new EnemyAppearance[0] : eaLoopList.ToArray();
    // A level with a boss or any enemy appearance has totalCount zeroed. A level with neither
    // keeps totalCount but has its silver and gold coin counts zeroed.
    if (bossType != BOSS_TYPE.NONE || (enemyAppearances.Length > 0))
    {
      bonusChanses.totalCount = 0;
    }
    else
    {
      bonusChanses.coinSilverCount = 0;
      bonusChanses.coinGoldCount = 0;
    }
  }
}
