using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What a scene file gives the scripts: objects with components, UI buttons wired to handlers, and
/// the fields the scripts read. Fill points a field of a component type at the one object of the
/// scene that holds it, and gives a leaf (Text, Image, GameObject, texture, clip...) a fresh placeholder.
/// </summary>
public static class SceneKit
{
	/// <summary>A UI object (with a RectTransform) under parent, holding the given components.</summary>
	public static GameObject UI(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static T UI<T>(string name, Transform parent) where T : Component
	{
		return UI(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>A plain object under parent.</summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static void SetParent(this Transform t, Transform parent) { t.parent = parent; }

	/// <summary>A button under target's object whose onClick calls target.method (with arg, as a scene sets it).</summary>
	public static Button Button(Component target, string method, object arg = null)
	{
		Button b = UI<Button>(method + (arg != null ? " " + arg : ""), target.transform);
		b.onClick.AddPersistentListener(target, method, arg);
		return b;
	}

	public static void Buttons(Component target, params string[] methods)
	{
		foreach (string m in methods) Button(target, m);
	}

	/// <summary>A menu's sound Toggle: its two values are pressed as buttons (press MainMenu.ToggleSound false), each setting the toggle as a click does, then calling the menu.</summary>
	public static Toggle SoundToggle(Component menu)
	{
		Toggle toggle = UI<Toggle>("SoundToggle", menu.transform);
		foreach (bool value in new[] { false, true }) {
			Button b = UI<Button>("ToggleSound " + value.ToString().ToLower(), toggle.transform);
			b.onClick.AddPersistentListener(toggle, "set_isOn", value);
			b.onClick.AddPersistentListener(menu, "ToggleSound", value);
		}
		return toggle;
	}

	/// <summary>The sound switch and the listener's volume, as `show` gives them.</summary>
	public static string Sound()
	{
		// Read before isOnSound, whose getter brings the listener to the kept choice.
		float volume = AudioListener.volume;
		return "sound " + (SoundMusic.isOnSound ? "on" : "off") + " (listener volume " + volume + ")";
	}

	static bool IsScript(Type t) { return t.Assembly != typeof(Object).Assembly; }

	static readonly Type[] Leaves = {
		typeof(Text), typeof(Image), typeof(RawImage), typeof(Button), typeof(Toggle), typeof(Slider), typeof(ScrollRect),
		typeof(Animation), typeof(AudioSource), typeof(Renderer), typeof(MeshRenderer), typeof(MeshFilter), typeof(Camera), typeof(Canvas)
	};

	/// <summary>A placeholder for an asset type, or null when it is not one.</summary>
	public static object Asset(Type t, string name)
	{
		if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
		if (t == typeof(Sprite)) return new Sprite { name = name };
		if (t == typeof(AudioClip)) return new AudioClip { name = name, length = 0.5f };
		if (t == typeof(Material)) return new Material((Shader)null) { name = name };
		if (t == typeof(Mesh)) return new Mesh { name = name };
		if (t == typeof(Font)) return new Font(name);
		return null;
	}

	public static T Asset<T>(string name) where T : class { return (T)Asset(typeof(T), name); }

	/// <summary>count placeholders named name_0, name_1...</summary>
	public static T[] Assets<T>(string name, int count) where T : class
	{
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = Asset<T>(name + "_" + i);
		return a;
	}

	/// <summary>Fills the null fields of every script under root (see the class summary); arrays stay as the scene sets them.</summary>
	public static void Fill(GameObject root)
	{
		List<Component> scene = new List<Component>();
		foreach (GameObject go in Engine.AllObjects()) scene.AddRange(go.GetComponents<Component>());
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
			if (IsScript(c.GetType())) FillObject(c, c, scene);
	}

	static void FillObject(object target, Component owner, List<Component> scene)
	{
		for (Type t = target.GetType(); t != null && IsScript(t); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.IsInitOnly || f.IsNotSerialized) continue;
				object v = f.GetValue(target);
				if (v is Object ? (Object)v != null : v != null) {
					if (!(v is Object) && !f.FieldType.IsArray && f.FieldType.IsClass && f.FieldType.IsSerializable && IsScript(f.FieldType))
						FillObject(v, owner, scene);
					continue;
				}
				object n = Make(f.FieldType, f.Name, owner, scene);
				if (n != null) f.SetValue(target, n);
			}
	}

	static object Make(Type t, string name, Component owner, List<Component> scene)
	{
		object asset = Asset(t, name);
		if (asset != null) return asset;
		if (t == typeof(GameObject)) return UI(name, owner.transform);
		if (t == typeof(RectTransform) || t == typeof(Transform)) return UI(name, owner.transform).transform;
		if (typeof(Component).IsAssignableFrom(t)) {
			Component one = null;
			int count = 0;
			foreach (Component c in scene) if (t.IsInstanceOfType(c) && !c.Equals(owner)) { one = c; count++; }
			if (count == 1) return one;
			if (Array.IndexOf(Leaves, t) >= 0) return UI(name, owner.transform, t).GetComponent(t);
			return null;
		}
		if (t.IsClass && t.IsSerializable && IsScript(t) && t.GetConstructor(Type.EmptyTypes) != null) {
			object o = Activator.CreateInstance(t);
			FillObject(o, owner, scene);
			return o;
		}
		return null;
	}
}
