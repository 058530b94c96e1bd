using System;
using System.Globalization;

/// <summary>
/// One line: frogMinTime frogMaxTime frogCount, the seconds between frogs and how many may sit at
/// once; a count of 0 means none. Text after "//" is ignored.
/// </summary>
[Serializable]
public class FrogParameter
{
  public float frogMinTime;
  public float frogMaxTime;
  public int frogCount;

  public FrogParameter()
  {
  }

  public FrogParameter(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    frogMinTime = float.Parse(w[0], CultureInfo.InvariantCulture);
    frogMaxTime = float.Parse(w[1], CultureInfo.InvariantCulture);
    frogCount = int.Parse(w[2], CultureInfo.InvariantCulture);
  }

  public override string ToString()
  {
    return frogMinTime.ToString(CultureInfo.InvariantCulture) + " " + frogMaxTime.ToString(CultureInfo.InvariantCulture) + " " + frogCount;
  }
}
