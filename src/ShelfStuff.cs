using System;
using System.Globalization;

/// <summary>
/// One line: name x y scale flip; name is a PathClass.shelfStuff prefab name. Text after "//" is
/// ignored.
/// </summary>
[Serializable]
public class ShelfStuff
{
  public string name;
  public int x;
  public int y;
  public float scale;
  public bool flip;

  public ShelfStuff(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    name = w[0];
    x = int.Parse(w[1], CultureInfo.InvariantCulture);
    y = int.Parse(w[2], CultureInfo.InvariantCulture);
    scale = float.Parse(w[3], CultureInfo.InvariantCulture);
    flip = bool.Parse(w[4]);
  }

  public override string ToString()
  {
    return name + " " + x + " " + y + " " + scale.ToString(CultureInfo.InvariantCulture) + " " + flip;
  }
}
