/*
 * Holds one level's bonus settings parsed from a text line, plus a weight per bonus type. The copy
 * constructor clones the weight array, so editing a copy leaves the source untouched. Normalize
 * scales the weights to sum to 1, and ToString writes the fields back in the parsed order with
 * invariant formatting.
 */
using System;
using System.Globalization;

/// <summary>
/// One line: aerobomb minTime maxTime totalCount coinSilverCount coinGoldCount, then one weight per
/// BONUS_TYPE from RELOAD to EARTHQUAKE. Text after "//" is ignored.
/// </summary>
[Serializable]
public class BonusChanses
{
  public float aerobomb;
  public float minTime;
  public float maxTime;
  public int totalCount;
  public int coinSilverCount;
  public int coinGoldCount;
  /// <summary>
  /// One weight per BONUS_TYPE, so a parsed line needs 6 plus BONUS_TYPE.TOTAL words.
  /// </summary>
  private float[] _chanses = new float[(int)BONUS_TYPE.TOTAL];

  public BonusChanses()
  {
  }

  public BonusChanses(BonusChanses other)
  {
    aerobomb = other.aerobomb;
    minTime = other.minTime;
    maxTime = other.maxTime;
    totalCount = other.totalCount;
    coinSilverCount = other.coinSilverCount;
    coinGoldCount = other.coinGoldCount;
    _chanses = (float[])other._chanses.Clone();
  }

  public BonusChanses(string line)
  {
    // Keeps the text before the first "//", then splits on spaces and tabs with empty entries
    // dropped. A line with too few words throws when the words run out; extra words are ignored.
    string[] w = line.Split(new string[] { "//" }, StringSplitOptions.None)[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    // Invariant culture makes "0.5" parse the same on any device locale.
    aerobomb = float.Parse(w[0], CultureInfo.InvariantCulture);
    minTime = float.Parse(w[1], CultureInfo.InvariantCulture);
    maxTime = float.Parse(w[2], CultureInfo.InvariantCulture);
    totalCount = int.Parse(w[3], CultureInfo.InvariantCulture);
    coinSilverCount = int.Parse(w[4], CultureInfo.InvariantCulture);
    coinGoldCount = int.Parse(w[5], CultureInfo.InvariantCulture);
    for (int i = 0; i < _chanses.Length; i++)
    {
      _chanses[i] = float.Parse(w[6 + i], CultureInfo.InvariantCulture);
    }
  }

  public float this[int index]
  {
    get
    {
      return _chanses[index];
    }
    set
    {
      _chanses[index] = value;
    }
  }

  public float total
  {
    get
    {
      float result = 0;
      foreach (float c in _chanses)
      {
        result += c;
      }
      return result;
    }
  }

  public void Normalize()
  {
    float sum = total;
    // A sum of zero or less leaves the weights unchanged, avoiding a division by zero.
    if (sum <= 0)
    {
      return;
    }
    // Weights 1 and 3 give a sum of 4 and become 0.25 and 0.75.
    for (int i = 0; i < _chanses.Length; i++)
    {
      _chanses[i] /= sum;
    }
  }

  public override string ToString()
  {
    string result = F(aerobomb) + " " + F(minTime) + " " + F(maxTime) + " " + totalCount + " " + coinSilverCount + " " + coinGoldCount;
    foreach (float c in _chanses)
    {
      result += " " + F(c);
    }
    return result;
  }

  private static string F(float value)
  {
    return value.ToString(CultureInfo.InvariantCulture);
  }
}
