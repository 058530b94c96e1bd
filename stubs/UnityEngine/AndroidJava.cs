// Stands in for the engine's AndroidJavaObject / AndroidJavaClass. There is no Java VM: calls do nothing and return default,
// except on classes whose stand-in registered a handler (the SDK stand-ins do, e.g. for the app's own activity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Func<string, object[], object>> _handlers = new Dictionary<string, Func<string, object[], object>>();

		// handler(method or field name, arguments) answers every call, static or not, on that class.
		public static void Register(string className, Func<string, object[], object> handler) { _handlers[className] = handler; }

		readonly string _className;

		public AndroidJavaObject(string className, params object[] args) { _className = className; }

		public string className { get { return _className; } }

		object Send(string name, object[] args)
		{
			Func<string, object[], object> h;
			return _handlers.TryGetValue(_className, out h) ? h(name, args ?? new object[0]) : null;
		}

		static T As<T>(object r)
		{
			if (r is T t) return t;
			if (typeof(T) == typeof(AndroidJavaObject) && r == null) return (T)(object)new AndroidJavaObject("java.lang.Object");
			if (r == null) return default(T);
			return (T)Convert.ChangeType(r, typeof(T));
		}

		public void Call(string methodName, params object[] args) { Send(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Send(methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Send(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Send(methodName, args)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Send(fieldName, new object[0])); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
