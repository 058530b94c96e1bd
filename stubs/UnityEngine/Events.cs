// Stands in for the engine's UnityEngine.Events: UnityAction, UnityEventBase, UnityEvent. Persistent listeners (set in the scene
// in the engine; by the host here) are called by reflection, then the runtime ones.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		class Persistent { public Object target; public string method; public object arg; }
		List<Persistent> _persistent = new List<Persistent>();

		public int GetPersistentEventCount() { return _persistent.Count; }
		public string GetPersistentMethodName(int index) { return _persistent[index].method; }
		public Object GetPersistentTarget(int index) { return _persistent[index].target; }

		// For the host: what the engine reads off the scene (target component, method name, optional string/int/float/bool argument).
		public void AddPersistentListener(Object target, string method, object arg = null)
		{
			_persistent.Add(new Persistent { target = target, method = method, arg = arg });
		}

		// A method of that name with no parameter, or with one that the argument fits; skipped when the target is gone.
		protected void InvokePersistent()
		{
			foreach (Persistent p in _persistent.ToArray()) {
				if (p.target == null) continue;
				MethodInfo best = null;
				for (Type t = p.target.GetType(); t != null && best == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name != p.method) continue;
						int n = m.GetParameters().Length;
						if (n == (p.arg == null ? 0 : 1)) { best = m; break; }
						if (n <= 1 && best == null) best = m;
					}
				if (best == null) continue;
				ParameterInfo[] ps = best.GetParameters();
				object[] args = ps.Length == 0 ? new object[0] : new[] { Arg(p.arg, ps[0].ParameterType) };
				best.Invoke(p.target, args);
			}
		}

		// A copy with its own listener lists (for a cloned component).
		internal virtual UnityEventBase Copy()
		{
			UnityEventBase e = (UnityEventBase)MemberwiseClone();
			e._persistent = new List<Persistent>(_persistent);
			return e;
		}

		internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
		{
			UnityEventBase e = Copy();
			Object o;
			e._persistent = _persistent.ConvertAll(p => new Persistent { target = p.target != null && map.TryGetValue(p.target, out o) ? o : p.target, method = p.method, arg = p.arg });
			return e;
		}

		static object Arg(object a, Type t)
		{
			if (a == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(a)) return a;
			if (t.IsEnum) return Enum.Parse(t, a.ToString());
			return Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
		}
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> _calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.Remove(call); }

		internal override UnityEventBase Copy()
		{
			UnityEvent e = (UnityEvent)base.Copy();
			e._calls = new List<UnityAction>(_calls);
			return e;
		}

		public void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction a in _calls.ToArray()) a();
		}
	}
}
