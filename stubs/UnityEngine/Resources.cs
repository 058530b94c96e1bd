// Stands in for the engine's Resources: assets the host registered, else blank placeholders of the asked type named after the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> _added = new Dictionary<string, List<Object>>();
		static readonly Dictionary<string, Object> _made = new Dictionary<string, Object>();

		// For the host: an asset found at this path (several for LoadAll, e.g. the sprites of an atlas).
		public static void Add(string path, Object asset)
		{
			List<Object> l;
			if (!_added.TryGetValue(path, out l)) _added[path] = l = new List<Object>();
			l.Add(asset);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			List<Object> l;
			if (_added.TryGetValue(path, out l)) {
				Object a = l.Find(o => o != null && systemTypeInstance.IsInstanceOfType(o));
				if (a != null) return a;
			}
			string key = systemTypeInstance.FullName + ":" + path;
			Object made;
			if (_made.TryGetValue(key, out made) && made != null) return made;
			if (systemTypeInstance.IsAbstract || !typeof(Object).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.GetConstructor(Type.EmptyTypes) == null) return null;
			made = (Object)Activator.CreateInstance(systemTypeInstance);
			made.name = path.Substring(path.LastIndexOf('/') + 1);
			_made[key] = made;
			return made;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<Object> l;
			if (!_added.TryGetValue(path, out l)) return new T[0];
			List<T> r = new List<T>();
			foreach (Object o in l) if (o is T t && t != null) r.Add(t);
			return r.ToArray();
		}

		// Placeholders that were destroyed are made anew on the next load.
		public static AsyncOperation UnloadUnusedAssets()
		{
			foreach (string k in new List<string>(_made.Keys)) if (_made[k] == null) _made.Remove(k);
			return new AsyncOperation();
		}
	}
}
