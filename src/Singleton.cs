using UnityEngine;

/// <summary>
/// One instance of T for the whole run: made on first use and kept across scene loads; Init is called
/// once it exists and Cleanup when it is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
				_instance.Init();
			}
			return _instance;
		}
	}

	public virtual void Init() {
	}

	public virtual void Cleanup() {
	}

	public void OnDestroy() {
		Cleanup();
	}
}
