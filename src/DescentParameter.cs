using System;
using System.Globalization;

/// <summary>
/// One line: countPilot countBaron infantryChansePilot infantryChanseBaron. A count is the troops
/// each plane drops (at most 6); a chance is the share of infantry, the rest are dogs. Text after
/// "//" is ignored.
/// </summary>
[Serializable]
public class DescentParameter
{
  public int countPilot;
  public int countBaron;
  public float infantryChansePilot;
  public float infantryChanseBaron;

  public DescentParameter()
  {
  }

  public DescentParameter(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    countPilot = int.Parse(w[0], CultureInfo.InvariantCulture);
    countBaron = int.Parse(w[1], CultureInfo.InvariantCulture);
    infantryChansePilot = float.Parse(w[2], CultureInfo.InvariantCulture);
    infantryChanseBaron = float.Parse(w[3], CultureInfo.InvariantCulture);
  }

  public override string ToString()
  {
    return countPilot + " " + countBaron + " " + infantryChansePilot.ToString(CultureInfo.InvariantCulture) + " " + infantryChanseBaron.ToString(CultureInfo.InvariantCulture);
  }
}
