/*
 * Holds the intro level asset and one level array per location; the indexer maps 0 to 3 onto
 * location1 to location4 and returns null for any other index.
 */
using UnityEngine;

public class AllLevels : MonoBehaviour
{
  private static AllLevels _this;
  public TextAsset introLevel;
  public TextAsset[] location1;
  public TextAsset[] location2;
  public TextAsset[] location3;
  public TextAsset[] location4;
  public TextAsset[] this[int index]
  {
    get
    {
      // Records the first instance read through the indexer in the static field.
      if (_this == null)
      {
        _this = this;
      }
      TextAsset[] assets = null;
      switch (index)
      {
        case 0:
          assets = location1;
          break;
        case 1:
          assets = location2;
          break;
        case 2:
          assets = location3;
          break;
        case 3:
          assets = location4;
          break;
      }
      return assets;
    }
  }
}
