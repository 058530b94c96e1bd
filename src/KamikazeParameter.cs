using System;
using System.Globalization;

/// <summary>
/// One line: moveSpeed wickTimeMin wickTimeMax; a value of 0 keeps the kamikaze's own default.
/// Text after "//" is ignored.
/// </summary>
[Serializable]
public class KamikazeParameter
{
  public float moveSpeed;
  public float wickTimeMin;
  public float wickTimeMax;

  public KamikazeParameter()
  {
  }

  public KamikazeParameter(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    moveSpeed = float.Parse(w[0], CultureInfo.InvariantCulture);
    wickTimeMin = float.Parse(w[1], CultureInfo.InvariantCulture);
    wickTimeMax = float.Parse(w[2], CultureInfo.InvariantCulture);
  }

  public override string ToString()
  {
    return moveSpeed.ToString(CultureInfo.InvariantCulture) + " " + wickTimeMin.ToString(CultureInfo.InvariantCulture) + " " + wickTimeMax.ToString(CultureInfo.InvariantCulture);
  }
}
