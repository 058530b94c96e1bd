using System;
using System.Globalization;

/// <summary>
/// One line: enemyType deltaTime [speedScale bossHealth waitForDeath]. An unknown type reads as
/// NONE. The type is read by Enum.TryParse, not EnumParse, so every name of an aliased value (e.g.
/// BOX_CORN = FLY_NEW6) reads. Text after "//" is ignored.
/// </summary>
[Serializable]
public class EnemyAppearance
{
  public ENEMY_TYPE enemyType;
  public float deltaTime;
  public float speedScale = 1;
  public float bossHealth;
  public bool waitForDeath;

  public EnemyAppearance(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    ENEMY_TYPE type;
    enemyType = Enum.TryParse(w[0], out type) ? type : ENEMY_TYPE.NONE;
    deltaTime = float.Parse(w[1], CultureInfo.InvariantCulture);
    if (w.Length > 2)
    {
      speedScale = float.Parse(w[2], CultureInfo.InvariantCulture);
      bossHealth = float.Parse(w[3], CultureInfo.InvariantCulture);
      waitForDeath = bool.Parse(w[4]);
    }
  }

  public override string ToString()
  {
    string result = enemyType + " " + deltaTime.ToString(CultureInfo.InvariantCulture);
    if (speedScale != 1 || bossHealth != 0 || waitForDeath)
    {
      result += " " + speedScale.ToString(CultureInfo.InvariantCulture) + " " + bossHealth.ToString(CultureInfo.InvariantCulture) + " " + waitForDeath;
    }
    return result;
  }
}
