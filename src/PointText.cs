using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Points that float up from where they were scored and vanish after 1.5 s.
/// </summary>
public class PointText : MonoBehaviour {
	public Text text;
	private float _time;

	public static PointText Create(Vector3 position, string value) {
		PointText instance = GameObject.Instantiate(Prefabs.pointText) as PointText;
		instance.text.text = value;
		// z = -8.1 draws it in front of explosions at -8, like BubleText.
		position.z = -8.1f;
		instance.transform.parent = Enemies.GetTransform();
		instance.transform.position = position;
		return instance;
	}

	public void Update() {
		_time += Time.deltaTime;
		transform.position += Vector3.up * Time.deltaTime * 0.5f;
		if (_time > 1.5f) {
			GameObject.Destroy(gameObject);
		}
	}
}
