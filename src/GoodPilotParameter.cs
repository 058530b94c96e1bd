using System;
using System.Globalization;

/// <summary>
/// One line: pilotMinTime pilotMaxTime baronMinTime baronMaxTime, the seconds between friendly
/// planes; a max of 0 means none. Text after "//" is ignored.
/// </summary>
[Serializable]
public class GoodPilotParameter
{
  public float pilotMinTime;
  public float pilotMaxTime;
  public float baronMinTime;
  public float baronMaxTime;

  public GoodPilotParameter()
  {
  }

  public GoodPilotParameter(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    pilotMinTime = float.Parse(w[0], CultureInfo.InvariantCulture);
    pilotMaxTime = float.Parse(w[1], CultureInfo.InvariantCulture);
    baronMinTime = float.Parse(w[2], CultureInfo.InvariantCulture);
    baronMaxTime = float.Parse(w[3], CultureInfo.InvariantCulture);
  }

  public override string ToString()
  {
    return pilotMinTime.ToString(CultureInfo.InvariantCulture) + " " + pilotMaxTime.ToString(CultureInfo.InvariantCulture) + " " + baronMinTime.ToString(CultureInfo.InvariantCulture) + " " + baronMaxTime.ToString(CultureInfo.InvariantCulture);
  }
}
