// Stand-in for the Unity engine's object model: Object (engine null), GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform. The frame loop that sends the messages
// lives in StandIn/Engine.cs; this file holds the tree, active state, components and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool _destroyed;

		public string name { get { return _name; } set { _name = value; } }
		/// <summary>
		/// Only stored: nothing here reads the flags, whereas Unity uses them to hide objects in
		/// the editor or keep them from being saved.
		/// </summary>
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && _destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// The bare name; Unity's ToString also adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return _name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Any GameObject, a child too, is marked kept; Unity acts only on root objects and
			// warns for others.
			if (go != null) go._keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go == null ? null : _go.transform; } }
		public new string name { get { return _go.name; } set { _go.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }

		// Hooks for the stand-in's own components (Animation, Camera, AudioSource...).
		internal virtual void EngineTick(float dt) { }
		internal virtual void AfterClone() { }
		internal virtual void EngineCreated() { }
		internal virtual void EngineDestroyed() { }
		internal virtual bool IsEnabled { get { return true; } }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
		internal override bool IsEnabled { get { return _enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _started, _onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset, _keep;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			_transform = rect ? new RectTransform() : new Transform();
			Attach(_transform);
			Engine.AddRoot(this);
			foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (_transform._parent == null ? !_asset : _transform._parent._go.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c._go = this;
			_components.Add(c);
			c.EngineCreated();
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// A Transform of any kind, RectTransform too, gives back the existing transform; Unity
			// turns a plain Transform into a RectTransform when one is added, while here
			// AddComponent<RectTransform> on a plain one ends in a failed cast.
			if (typeof(Transform).IsAssignableFrom(type)) return _transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components) if (c is T && !c._destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components) if (c is T && !c._destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool inactive)
		{
			if (!inactive && !go.activeInHierarchy) return;
			foreach (Component c in go._components) if (c is T && !c._destroyed) list.Add((T)(object)c);
			foreach (Transform t in go._transform._children) Collect(t._go, list, inactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour && !c._destroyed) Engine.Send((MonoBehaviour)c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity's GameObject.Find also takes a path with slashes
			// through parents and children.
			foreach (GameObject go in Engine.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = new Quaternion(0, 0, 0, 1);
		Vector3 _localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		internal Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Inverse(_parent.rotation) * value; }
		}
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition); }
			set
			{
				if (_parent == null) { _localPosition = value; return; }
				Vector3 v = Inverse(_parent.rotation) * (value - _parent.position);
				Vector3 s = _parent.lossyScale;
				_localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				// World position and rotation are kept but localScale is left as it was; Unity
				// also adjusts localScale to keep the world scale where it can.
				rotation = r;
			}
		}
		internal void SetParentRaw(Transform value)
		{
			bool was = _go.activeInHierarchy;
			if (_parent != null) _parent._children.Remove(this); else Engine.RemoveRoot(_go);
			_parent = value;
			if (value != null) value._children.Add(this); else Engine.AddRoot(_go);
			if (was != _go.activeInHierarchy) Engine.ActiveChanged(_go, !was);
		}

		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		/// <summary>
		/// A root gives 0 here, where Unity gives its index among the scene's root objects;
		/// SetSiblingIndex likewise leaves roots in place.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void Rotate(Vector3 eulerAngles) { _localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			// Searches direct children by whole name only; Unity's Transform.Find also follows
			// paths such as a/b down the tree.
			foreach (Transform t in _children) if (t.name == name) return t;
			return null;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
	}

	// Instantiate: clones a GameObject tree (or a component's tree) with its components, copying the
	// serialized fields (public ones for scripts, all for the engine's own) and pointing references
	// inside the tree at the clones.
	static class Cloner
	{
		static readonly Assembly Engine_ = typeof(Object).Assembly;

		internal static Object Clone(Object original)
		{
			if (original is Component) {
				Component c = (Component)original;
				GameObject root = (GameObject)Clone(c.gameObject);
				int i = c.gameObject._components.IndexOf(c);
				return root._components[i];
			}
			if (!(original is GameObject)) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, null, true);
				copy._destroyed = false;
				return copy;
			}
			GameObject src = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			Engine.Suspend++;
			GameObject clone = MakeTree(src, null, map, made);
			clone.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) {
					CopyFields(p.Key, p.Value, map, p.Key.GetType().Assembly == Engine_);
					((Component)p.Value).AfterClone();
				}
			Engine.Suspend--;
			Engine.Activate(made);
			return clone;
		}

		static GameObject MakeTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			made.Add(go);
			go._activeSelf = src._activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, st = src.transform;
			if (st is RectTransform) {
				RectTransform a = (RectTransform)st, b = (RectTransform)t;
				b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.anchoredPosition = a.anchoredPosition; b.sizeDelta = a.sizeDelta;
			}
			if (parent != null) t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src._components) {
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in st._children) MakeTree(child._go, t, map, made);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!all && t.Assembly != Engine_ && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v = f.GetValue(from);
					object c = Copy(v, map, all);
					if (c != Skip) f.SetValue(to, c);
				}
			}
		}

		static readonly object Skip = new object();

		static object Copy(object v, Dictionary<Object, Object> map, bool all)
		{
			if (v == null) return null;
			if (v is Object) {
				Object o;
				return map != null && map.TryGetValue((Object)v, out o) ? o : v;
			}
			if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CloneFor(map ?? new Dictionary<Object, Object>());
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Delegate) return all ? v : Skip;
			if (t.IsArray) {
				Array a = (Array)v;
				if (a.Rank != 1) return a.Clone();
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = Copy(a.GetValue(i), map, all); r.SetValue(e == Skip ? null : e, i); }
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = Copy(e, map, all); r.Add(c == Skip ? null : c); }
				return r;
			}
			if (t.IsSerializable && t.Assembly != Engine_ && t.Assembly != typeof(object).Assembly) {
				object r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, r, map, false);
				return r;
			}
			return all ? v : Skip;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
