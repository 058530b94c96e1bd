// Stand-in for the Unity player loop: the scene's objects, the messages sent by name (Awake,
// OnEnable, Start, Update, LateUpdate...), coroutines, Invoke, Destroy at the end of the frame and
// scene loads handed to the start (host/), which drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator e; public object wait; public int frame; public Coroutine handle; }
		class Pending { public MonoBehaviour owner; public string method; public float due; }

		static readonly List<GameObject> _roots = new List<GameObject>();
		static List<Routine> _routines = new List<Routine>();
		static List<Pending> _invokes = new List<Pending>();
		static List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static List<Action> _posted = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		static object _scene;
		internal static int Suspend;
		internal static float Time_, FixedTime;
		internal static int Frame;

		/// <summary>
		/// Each Step adds exactly this 1/30 s to the time, whatever the real time; in Unity,
		/// Time.deltaTime is the measured length of the frame and varies.
		/// </summary>
		public const float DeltaTime = 1f / 30f;
		/// <summary>Called at the end of the frame in which the scripts asked for a scene: an int index or a string name.</summary>
		public static Action<object> SceneLoader;
		public static bool QuitRequested { get; private set; }
		public static event Action<string> Output;

		/// <summary>A fresh engine: no objects, time 0, PlayerPrefs from the given file, Random from the seed.</summary>
		public static void Reset(string prefsPath = null, int? seed = null)
		{
			ClearScene();
			_posted.Clear();
			Time_ = FixedTime = 0;
			Frame = 0;
			QuitRequested = false;
			Input.Clear();
			AudioListener.volume = 1f;
			PlayerPrefs.Open(prefsPath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"));
			string s = Environment.GetEnvironmentVariable("RANDOM_SEED");
			Random.Seed(seed ?? (string.IsNullOrEmpty(s) ? Environment.TickCount : int.Parse(s)));
			Application._logCallback = null;
		}

		public static void Write(string line)
		{
			if (Output != null) Output(line);
			Console.WriteLine(line);
		}

		// ---- scene ----
		internal static void AddRoot(GameObject go) { _roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

		public static List<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in _roots.ToArray()) Walk(go, list);
			return list;
		}
		static void Walk(GameObject go, List<GameObject> list)
		{
			if (go._destroyed) return;
			list.Add(go);
			foreach (Transform t in go.transform._children.ToArray()) Walk(t._go, list);
		}

		/// <summary>Objects made until EndScene get no messages; EndScene wakes them as a loaded scene's.</summary>
		public static void BeginScene() { Suspend++; }
		public static void EndScene()
		{
			Suspend--;
			Activate(AllObjects());
		}
		/// <summary>Takes a built object out of the scene: a prefab that only Instantiate brings in.</summary>
		public static void MakeAsset(GameObject go)
		{
			go._asset = true;
			if (go.transform._parent != null) go.transform.SetParentRaw(null);
			RemoveRoot(go);
		}

		/// <summary>Destroys the scene's objects (all of them, or those not kept by DontDestroyOnLoad).</summary>
		public static void ClearScene(bool all = true)
		{
			foreach (GameObject go in _roots.ToArray()) if (all || !go._keep) DestroyNow(go);
			_routines.RemoveAll(r => r.owner._destroyed);
			_invokes.RemoveAll(p => p.owner._destroyed);
			_destroys.Clear();
		}

		public static void RequestScene(object scene) { _scene = scene; }
		public static void Post(Action a) { _posted.Add(a); }
		public static void Quit() { QuitRequested = true; }

		public static void SendMessage(string objectName, string method, object arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(method, arg);
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, int args)
		{
			(Type, string, int) key = (type, name, args);
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			_methods[key] = m;
			return m;
		}

		internal static bool Send(Component c, string name, object arg = null, bool withArg = false)
		{
			if (!(c is MonoBehaviour)) return false;
			int args = withArg || arg != null ? 1 : 0;
			MethodInfo m = Find(c.GetType(), name, args);
			if (m == null) return false;
			Call(() => m.Invoke(c, args == 1 ? new object[] { arg } : null));
			return true;
		}

		internal static void Call(Action a)
		{
			try { a(); }
			catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Write("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				Application.Log(e.Message, e.StackTrace, LogType.Exception);
			}
		}

		static void Awaken(Component c)
		{
			if (c._awoken) return;
			c._awoken = true;
			Send(c, "Awake");
		}
		static void SendEnable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb._onEnabled || !mb._enabled || mb._destroyed) return;
			mb._onEnabled = true;
			Send(mb, "OnEnable");
		}
		static void SendDisable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb._onEnabled) return;
			mb._onEnabled = false;
			Send(mb, "OnDisable");
		}

		internal static void Activate(List<GameObject> objects)
		{
			if (Suspend > 0) return;
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects) if (go.activeInHierarchy) list.AddRange(go._components);
			foreach (Component c in list) if (c._go.activeInHierarchy && !c._destroyed) Awaken(c);
			foreach (Component c in list) if (c._go.activeInHierarchy && c._awoken) SendEnable(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (Suspend > 0 || !c._go.activeInHierarchy) return;
			Awaken(c);
			if (c._go.activeInHierarchy) SendEnable(c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (Suspend > 0 || !b._awoken || b._go == null || !b._go.activeInHierarchy) return;
			if (b._enabled) SendEnable(b); else SendDisable(b);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (Suspend > 0) return;
			List<GameObject> list = new List<GameObject>();
			Walk(go, list);
			if (nowActive) { Activate(list); return; }
			foreach (GameObject g in list)
				foreach (Component c in g._components.ToArray()) {
					SendDisable(c);
					_routines.RemoveAll(r => r.owner == c);
				}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) { _destroys.Add(new KeyValuePair<Object, float>(o, Time_ + t)); }

		internal static void DestroyNow(Object o)
		{
			if (o._destroyed) return;
			if (o is GameObject) {
				GameObject go = (GameObject)o;
				List<GameObject> list = new List<GameObject>();
				Walk(go, list);
				foreach (GameObject g in list) foreach (Component c in g._components.ToArray()) SendDisable(c);
				foreach (GameObject g in list) foreach (Component c in g._components.ToArray()) if (c._awoken) Send(c, "OnDestroy");
				if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform); else RemoveRoot(go);
				foreach (GameObject g in list) {
					foreach (Component c in g._components) { c._destroyed = true; c.EngineDestroyed(); }
					g._destroyed = true;
				}
			} else if (o is Transform) {
				DestroyNow(((Transform)o)._go);
			} else if (o is Component) {
				Component c = (Component)o;
				SendDisable(c);
				if (c._awoken) Send(c, "OnDestroy");
				c._destroyed = true;
				c.EngineDestroyed();
				c._go._components.Remove(c);
			} else o._destroyed = true;
			_routines.RemoveAll(r => r.owner._destroyed);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner, e = e, handle = new Coroutine() };
			if (Advance(r)) _routines.Add(r);
			return r.handle;
		}

		static bool Advance(Routine r)
		{
			r.frame = Frame;
			bool more = false;
			Call(() => more = r.e.MoveNext());
			if (!more) { r.handle.done = true; return false; }
			r.wait = r.e.Current;
			return true;
		}

		static bool Ready(object wait)
		{
			if (wait is WWW) return ((WWW)wait).WaitDone();
			if (wait is Coroutine) return ((Coroutine)wait).done;
			// Every yielded value except a WWW, a Coroutine or WaitForEndOfFrame counts as ready
			// at once, so the routine resumes on the next frame whatever it yielded; Unity's
			// WaitForSeconds instead holds it for its time.
			return !(wait is WaitForEndOfFrame);
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in _routines.ToArray()) {
				if (!_routines.Contains(r)) continue;
				if (r.owner._destroyed || !r.owner._go.activeInHierarchy) { _routines.Remove(r); continue; }
				bool go = endOfFrame ? r.wait is WaitForEndOfFrame : r.frame < Frame && Ready(r.wait);
				if (go && !Advance(r)) _routines.Remove(r);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float t)
		{
			_invokes.Add(new Pending { owner = owner, method = method, due = Time_ + t });
		}

		// ---- the frame ----
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components) if (c is MonoBehaviour && c._awoken) list.Add((MonoBehaviour)c);
			return list;
		}
		static bool On(MonoBehaviour mb) { return !mb._destroyed && mb._enabled && mb._go.activeInHierarchy; }

		/// <summary>Runs one frame of 1/30 s.</summary>
		public static void Step()
		{
			Frame++;
			Time_ += DeltaTime;
			Action[] posted = _posted.ToArray();
			_posted.Clear();
			foreach (Action a in posted) Call(a);

			FixedTime += DeltaTime;
			// FixedUpdate goes out once per Step, also to scripts whose Start has not run yet;
			// Unity calls Start before a script's first FixedUpdate and runs FixedUpdate zero or
			// more times per frame on its own fixed step.
			foreach (MonoBehaviour mb in Live()) if (On(mb)) Send(mb, "FixedUpdate");
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour mb in live) if (!mb._started && On(mb)) { mb._started = true; Send(mb, "Start"); }
			foreach (MonoBehaviour mb in live) if (mb._started && On(mb)) Send(mb, "Update");

			foreach (Pending p in _invokes.ToArray())
				if (p.due <= Time_ + 1e-4f) {
					_invokes.Remove(p);
					if (!p.owner._destroyed) Send(p.owner, p.method);
				}
			RunRoutines(false);

			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components.ToArray()) if (!c._destroyed && c.IsEnabled) c.EngineTick(DeltaTime);
			foreach (MonoBehaviour mb in Live()) if (mb._started && On(mb)) Send(mb, "LateUpdate");
			foreach (MonoBehaviour mb in Live()) if (On(mb) && mb.GetComponent<Camera>() != null) Send(mb, "OnPostRender");
			RunRoutines(true);

			Input.Clear();
			foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
				if (d.Value <= Time_ + 1e-4f) { _destroys.Remove(d); DestroyNow(d.Key); }
			PlayerPrefs.Flush();
			if (_scene != null) {
				object scene = _scene;
				_scene = null;
				ClearScene(false);
				if (SceneLoader != null) SceneLoader(scene);
			}
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Live()) Send(mb, "OnApplicationPause", paused, true);
		}
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour mb in Live()) Send(mb, "OnApplicationQuit");
			PlayerPrefs.Flush();
		}

		// ---- input from the start ----
		public static void SetMouseDown(int button) { Input._mouse[button] = true; }
		public static void SetKeyDown(KeyCode key) { Input._keys.Add(key); }
		public static void SetScreen(int width, int height) { Screen._width = width; Screen._height = height; }
	}
}
