using System;
using System.Globalization;

/// <summary>
/// One line: x y width, in grid cells. Text after "//" is ignored.
/// </summary>
[Serializable]
public class ShelfPosition
{
  public int x;
  public int y;
  public int width;

  public ShelfPosition(string line)
  {
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    x = int.Parse(w[0], CultureInfo.InvariantCulture);
    y = int.Parse(w[1], CultureInfo.InvariantCulture);
    width = int.Parse(w[2], CultureInfo.InvariantCulture);
  }

  public override string ToString()
  {
    return x + " " + y + " " + width;
  }
}
