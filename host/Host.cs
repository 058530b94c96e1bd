using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>The typed commands and the scene loads.</summary>
public static class Host
{
	public static string Scene { get; private set; }
	static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
	static Action _watch, _show;
	static bool _initialized;

	/// <summary>A fresh engine (PlayerPrefs file and seed from the arguments or the settings) at scene 0.</summary>
	public static void Start(string prefsPath = null, int? seed = null)
	{
		Engine.Reset(prefsPath, seed);
		SdkStandIns.Install();
		if (PromoServer.Url == null) PromoServer.Start();
		if (!_initialized) {
			_initialized = true;
			APvDZ_Progress.Init();
			APvDZ_Purchase.Init(RequestsServer.ValidatePurchase);
		}
		Engine.SceneLoader = Load;
		_builders["0"] = LogoScene.Build;
		_builders["interface"] = InterfaceScene.Build;
		for (int i = 0; i < 4; i++) _builders["02_back_" + i] = PlayScene.Build;
		_builders["04_intro"] = LogoScene.Intro;
		_builders["05_final"] = LogoScene.Final;
		Load(0);
	}

	public static void Load(object scene)
	{
		string key = scene.ToString();
		if (scene is int && (int)scene == 1) key = "interface";
		Scene = key;
		_watch = _show = null;
		Engine.Write("load scene " + scene + (key != scene.ToString() ? " (" + key + ")" : ""));
		Action build;
		if (!_builders.TryGetValue(key, out build)) { Engine.Write("scene " + key + " is not assembled"); return; }
		Engine.ClearScene(false);
		Engine.BeginScene();
		build();
		Engine.EndScene();
	}

	/// <summary>Called after each frame by the scene that wants to report what it shows.</summary>
	public static void Watch(Action watch) { _watch = watch; }

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) {
			Engine.Step();
			if (_watch != null) _watch();
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one typed line; false ends the program.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try {
			switch (w[0]) {
			case "quit": return false;
			case "frames": Frames(int.Parse(w[1])); Engine.Write("frame " + Time.frameCount); break;
			case "tap": Pointer("OnPointerDown", F(w[1]), F(w[2]), true); Pointer("OnPointerUp", F(w[1]), F(w[2]), false); Frames(1); break;
			case "down": Pointer("OnPointerDown", F(w[1]), F(w[2]), true); Frames(1); break;
			case "drag": Pointer("OnMove", F(w[1]), F(w[2]), false); Frames(1); break;
			case "up": Pointer("OnPointerUp", F(w[1]), F(w[2]), false); Frames(1); break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				// An open device prompt takes the Back key: it is cancelled.
				if (key == KeyCode.Escape && EtceteraAndroid.OpenPrompt != null) EtceteraAndroid.AnswerPrompt("");
				else Engine.SetKeyDown(key);
				Frames(1);
				break;
			case "press": Press(w[1], w.Length > 2 ? line.Substring(line.IndexOf(w[2], line.IndexOf(w[1]) + w[1].Length)) : null); break;
			case "prompt": if (!EtceteraAndroid.AnswerPrompt(line.Trim().Length > 6 ? line.Trim().Substring(7) : "")) Engine.Write("no open prompt"); Frames(1); break;
			case "alert": if (!AMAlerts.Answer(int.Parse(w[1]))) Engine.Write("no open alert"); Frames(1); break;
			case "load":
				if (_builders.ContainsKey(w[1])) { Engine.RequestScene(w[1]); Frames(1); }
				else Engine.Write("no scene " + w[1]);
				break;
			case "show": Show(); break;
			default: Engine.Write("unknown command: " + w[0]); break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Engine.Write("bad command: " + line.Trim());
		}
		return true;
	}

	/// <summary>A touch at a screen pixel: the mouse button on this frame, and the scene's pointer handler.</summary>
	static void Pointer(string handler, float x, float y, bool down)
	{
		if (down) Engine.SetMouseDown(0);
		PointerEventData data = new PointerEventData() { position = new Vector2(x, y) };
		foreach (GameObject go in Engine.AllObjects()) {
			if (!go.activeInHierarchy) continue;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				MethodInfo m = mb.GetType().GetMethod(handler, new[] { typeof(BaseEventData) });
				if (m != null && mb.enabled) m.Invoke(mb, new object[] { data });
			}
		}
	}

	static bool Under(Transform t, Transform root)
	{
		for (; t != null; t = t.parent) if (t == root) return true;
		return false;
	}

	/// <summary>Presses the active button wired to Component.Method, as its onClick does; an open popup covers the buttons outside it.</summary>
	static void Press(string target, string arg)
	{
		BaseMenu popup = BaseMenu.activePopupMenu;
		foreach (GameObject go in Engine.AllObjects()) {
			Button b = go.GetComponent<Button>();
			if (b == null || !go.activeInHierarchy || !b.interactable) continue;
			if (popup != null && popup.gameObject.activeInHierarchy && !Under(go.transform, popup.transform)) continue;
			for (int i = 0; i < b.onClick.GetPersistentEventCount(); i++) {
				UnityEngine.Object t = b.onClick.GetPersistentTarget(i);
				// With an argument, the button that the scene named "Method arg" (SceneKit.Button), in either case (false, False).
				if (t != null && t.GetType().Name + "." + b.onClick.GetPersistentMethodName(i) == target && (arg == null || string.Equals(go.name, b.onClick.GetPersistentMethodName(i) + " " + arg, StringComparison.OrdinalIgnoreCase))) {
					b.onClick.Invoke();
					Frames(1);
					return;
				}
			}
		}
		Engine.Write("no active button for " + target + (arg != null ? " " + arg : ""));
	}

	/// <summary>The scene, the frame, the active menus and the texts they show, then what the scene adds.</summary>
	static void Show()
	{
		// The start's own numbers read the same in every language (LANG).
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		try { ShowAll(); } finally { CultureInfo.CurrentCulture = culture; }
	}

	static void ShowAll()
	{
		Engine.Write("scene " + Scene + ", frame " + Time.frameCount);
		foreach (GameObject go in Engine.AllObjects()) {
			if (!go.activeInHierarchy) continue;
			BaseMenu menu = go.GetComponent<BaseMenu>();
			if (menu != null) Engine.Write("  " + (menu.popup ? "popup " : "menu ") + menu.GetType().Name);
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) Engine.Write("    " + go.name + ": " + (toggle.isOn ? "on" : "off"));
			Text t = go.GetComponent<Text>();
			if (t != null && !string.IsNullOrEmpty(t.text)) Engine.Write("    " + go.name + ": " + t.text.Replace("\n", " / "));
			Renderer r = go.GetComponent<Renderer>();
			if (r != null && r.enabled && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null)
				Engine.Write("    " + go.name + " shows " + r.sharedMaterial.mainTexture.name);
		}
		if (_show != null) _show();
	}

	/// <summary>What the scene adds to show (the play scene: the level state).</summary>
	public static void OnShow(Action show) { _show = show; }
}
