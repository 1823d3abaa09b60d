// Part of the stand-in for the Unity engine: UnityEvent (runtime listeners only) and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	/// <summary>A designer's listener: a method of an object, by name (serialized, so a clone calls its own copy of the object).</summary>
	[Serializable]
	internal sealed class PersistentCall
	{
		internal Object target;
		internal string method;
		internal object[] args;   // the designer's static argument (an int, float, string or bool given in the inspector), if any
	}

	/// <summary>Listener list shared by the event classes: the designer's (persistent) calls first, then the runtime listeners;
	/// invoking walks a copy, so listeners may change the list.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
		internal readonly List<PersistentCall> persistent = new List<PersistentCall>();
		internal int ArgCount { get { var t = GetType(); while (!t.IsGenericType && t.BaseType != typeof(UnityEventBase)) t = t.BaseType; return t.IsGenericType ? t.GetGenericArguments().Length : 0; } }
		internal void AddPersistent(Object target, string method, object[] args = null) { persistent.Add(new PersistentCall { target = target, method = method, args = args }); }
		protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
		protected void Remove(Delegate d) { int i = listeners.FindIndex(x => x.Equals(d)); if (i >= 0) listeners.RemoveAt(i); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public int GetPersistentEventCount() { return persistent.Count; }
		public string GetPersistentMethodName(int index) { return persistent[index].method; }
		protected void Each<T>(Action<T> call, params object[] args) where T : Delegate
		{
			foreach (var p in persistent.ToArray())
			{
				if (p.target == null) continue;
				var a = p.args ?? args;
				var m = Messages.FindMethod(p.target.GetType(), p.method, a.Length);
				if (m == null) { m = Messages.FindMethod(p.target.GetType(), p.method, 0); a = new object[0]; }
				try { m?.Invoke(p.target, a.Length == 0 ? null : a); }
				catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			foreach (var d in listeners.ToArray()) call((T)d);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { Each<UnityAction>(a => a()); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { Each<UnityAction<T0>>(a => a(arg0), arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Each<UnityAction<T0, T1>>(a => a(arg0, arg1), arg0, arg1); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Each<UnityAction<T0, T1, T2>>(a => a(arg0, arg1, arg2), arg0, arg1, arg2); }
	}
}
