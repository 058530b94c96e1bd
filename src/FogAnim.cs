/*
 * Shows or hides a fog object; when shown, its child slides from a fixed start to the end position
 * picked by Show's value (1 or 2, since 0 hides it).
 */
using UnityEngine;

public class FogAnim : MonoBehaviour
{
  public Transform child;
  static private Vector3[] _position = new Vector3[] { new Vector3(0.6893929f, 0.008822109f, 0.2f), new Vector3(0.3638577f, 0.008822109f, 0.2f), new Vector3(0.213f, 0f, 0.2f) };
  private float _time = 0;
  private int _value = 0;

  public void Show(int value)
  {
    _value = value;
    if (value == 0)
    {
      gameObject.SetActive(false);
    }
    else
    {
      _time = 1;
      gameObject.SetActive(true);
      child.localPosition = _position[0];
    }
  }

  public void Update()
  {
    if (_time <= 0)
    {
      return;
    }
    // _time drains from 1 to 0 in five seconds (rate 0.2), and k = _time² eases the child from
    // _position[0] into _position[_value].
    _time = Mathf.Max(_time - Time.deltaTime * 0.2f, 0);
    float k = _time * _time;
    child.localPosition = _position[0] * k + (1 - k) * _position[_value];
  }
}
