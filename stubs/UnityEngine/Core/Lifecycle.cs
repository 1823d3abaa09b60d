// Part of the stand-in for the Unity engine: object lifecycle (activation, Awake/OnEnable/Start/OnDisable/OnDestroy, destroy queue, find) and reflective messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Runs the object life cycle: an activation change walks the hierarchy and sends Awake,
	/// OnEnable and OnDisable, newly enabled behaviours wait in a queue until RunStarts calls
	/// Start, and destroys wait in a queue by due time until ProcessDestroys carries them out.
	/// Messages finds methods by name and argument count through reflection, caches them, and
	/// reports any exception a call throws instead of letting it escape.
	/// </summary>
	internal static class Lifecycle
	{
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();   // live behaviours, creation order
		internal static readonly List<Behaviour> startQueue = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static SceneData buildingScene;

		internal static SceneData CreationScene() => buildingScene ?? SceneManager.ActiveData();
		internal static void OnRootAdded(GameObject g)
		{
			g.rootScene?.roots.Add(g);
			g.activeState = IsActiveInHierarchy(g);
		}

		internal static bool IsActiveInHierarchy(GameObject g)
		{
			for (var t = g.transform; t != null; t = t.parentT)
			{
				var o = t.gameObject;
				if (o.destroyed || !o.activeSelfFlag) return false;
				if (t.parentT == null) return o.rootScene != null && o.rootScene.activated && !o.isTemplate;
			}
			return false;
		}

		// raw hierarchy change, no messages; index -1 appends
		internal static void Reparent(Transform t, Transform p, int index)
		{
			var g = t.gameObject;
			SceneData oldScene = t.root.gameObject.rootScene;
			if (t.parentT != null) t.parentT.children.Remove(t);
			else g.rootScene?.roots.Remove(g);
			t.parentT = p;
			if (p != null)
			{
				g.rootScene = null;
				if (index < 0 || index > p.children.Count) p.children.Add(t); else p.children.Insert(index, t);
			}
			else
			{
				g.rootScene = oldScene ?? CreationScene();
				g.rootScene.roots.Add(g);
				g.isTemplate = false;
			}
		}

		internal static void RefreshActivation(GameObject g)
		{
			if (g == null || g.transform == null) return;
			foreach (var t in g.transform.AllDescendants(true).ToList())
			{
				var o = t.gameObject;
				if (o.destroyed) continue;
				bool now = IsActiveInHierarchy(o);
				if (now == o.activeState) continue;
				o.activeState = now;
				foreach (var c in o.components.ToArray())
				{
					if (c.destroyed || c.go != o) continue;
					if (now) Activate(c); else Deactivate(c);
					if (o.activeState != now) break;
				}
			}
		}

		internal static void Activate(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Send(c, "Awake");
				if (c.destroyed || !c.go.activeState) return;
			}
			if (c is Behaviour b && b.enabledFlag && !b.enabledState) Enable(b);
		}
		static void Enable(Behaviour b)
		{
			b.enabledState = true;
			Messages.Send(b, "OnEnable");
			if (!b.started && !b.startQueued && !b.destroyed) { b.startQueued = true; startQueue.Add(b); }
		}
		internal static void Deactivate(Component c)
		{
			if (c is Behaviour b && b.enabledState) { b.enabledState = false; Messages.Send(b, "OnDisable"); }
			if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
		}
		internal static void RefreshEnabled(Behaviour b)
		{
			if (!b.awoken || b.go == null || !b.go.activeState) return;
			if (b.enabledFlag && !b.enabledState) Enable(b);
			else if (!b.enabledFlag && b.enabledState) { b.enabledState = false; Messages.Send(b, "OnDisable"); }
		}

		internal static bool CanAutoAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !baseTypes.Contains(t);
		static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(Collider), typeof(Collider2D) };

		internal static Component AddComponent(GameObject go, Type type, bool fill = true)
		{
			if (go == null || go.destroyed) return null;
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent: '" + type + "' is not a concrete Component type");
				return null;
			}
			if (type == typeof(Transform)) return go.transform;
			if (type == typeof(RectTransform)) { if (!(go.transform is RectTransform)) ReplaceTransform(go, new RectTransform()); return go.transform; }
			foreach (var req in RequiredTypes(type))
				if (go.FindComponentRaw(req) == null && CanAutoAdd(req) || req == typeof(RectTransform) && !(go.transform is RectTransform)) AddComponent(go, req, fill);
			var c = AddComponentRaw(go, type);
			if (c == null) return null;
			if (go.wired && fill) Wiring.Fill(c);
			if (go.activeState && !c.destroyed) Activate(c);
			return c;
		}
		internal static Component AddComponentRaw(GameObject go, Type type)
		{
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Messages.Report(e.InnerException ?? e); return null; }
			go.AttachRaw(c);
			if (c is Behaviour b) behaviours.Add(b);
			return c;
		}

		static readonly Dictionary<Type, Type[]> reqCache = new Dictionary<Type, Type[]>();
		static Type[] RequiredTypes(Type type)
		{
			if (reqCache.TryGetValue(type, out var r)) return r;
			var l = new List<Type>();
			foreach (var a in type.GetCustomAttributes(true))
			{
				if (a.GetType().Name != "RequireComponent") continue;
				foreach (var f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.FieldType == typeof(Type) && f.GetValue(a) is Type t) l.Add(t);
				foreach (var p in a.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
					if (p.PropertyType == typeof(Type) && p.GetValue(a) is Type t && !l.Contains(t)) l.Add(t);
			}
			return reqCache[type] = l.Distinct().ToArray();
		}

		internal static void ReplaceTransform(GameObject go, Transform r)
		{
			var old = go.transform;
			if (old != null)
			{
				r.CopyPoseFrom(old);
				r.parentT = old.parentT;
				if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = r;
				r.children.AddRange(old.children);
				foreach (var ch in r.children) ch.parentT = r;
				go.components.Remove(old);
				old.destroyed = true;
			}
			go.AttachRaw(r);
			go.components.Remove(r); go.components.Insert(0, r);
			r.awoken = true;
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, t))); }
		internal static void ProcessDestroys()
		{
			if (destroyQueue.Count == 0) return;
			var due = destroyQueue.Where(e => e.Value <= Time.time).ToList();
			destroyQueue.RemoveAll(e => e.Value <= Time.time);
			foreach (var e in due) if (!e.Key.destroyed) DestroyNow(e.Key);
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				var all = g.transform.AllDescendants(true).Select(t => t.gameObject).ToList();
				foreach (var o in all)
					if (o.activeState) { o.activeState = false; foreach (var c in o.components.ToArray()) if (!c.destroyed) Deactivate(c); }
				foreach (var o in all)
					foreach (var c in o.components.ToArray()) if (c.awoken && !c.destroyed && c.go == o) Messages.Send(c, "OnDestroy");
				if (g.destroyed) return;
				var t0 = g.transform;
				if (t0.parentT != null) t0.parentT.children.Remove(t0); else g.rootScene?.roots.Remove(g);
				foreach (var o in all)
				{
					o.destroyed = true;
					foreach (var c in o.components) Kill(c);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
				Deactivate(c);
				if (c.awoken) Messages.Send(c, "OnDestroy");
				c.go?.components.Remove(c);
				Kill(c);
			}
			else
			{
				if (obj is ScriptableObject) { Messages.Send(obj, "OnDisable"); Messages.Send(obj, "OnDestroy"); }
				obj.destroyed = true;
			}
		}
		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is Behaviour b) { behaviours.Remove(b); b.enabledState = false; }
			if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); mb.invokes.Clear(); }
		}

		// ---- frame phases ----
		internal static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				var l = startQueue.ToArray(); startQueue.Clear();
				foreach (var b in l)
				{
					b.startQueued = false;
					if (b.destroyed || b.started || !b.enabledState || !b.go.activeState) continue;
					b.started = true;
					var r = Messages.Send(b, "Start");
					if (r is IEnumerator e && b is MonoBehaviour mb && !mb.destroyed) Coroutines.Start(mb, e, null);
				}
			}
		}
		internal static void Broadcast(string message, bool onlyStarted, params object[] args)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.enabledState && b.go.activeState && (b.started || !onlyStarted)) Messages.Send(b, message, args);
		}
		internal static void RunInvokes()
		{
			foreach (var b in behaviours.ToArray())
			{
				if (!(b is MonoBehaviour mb) || mb.invokes.Count == 0 || mb.destroyed) continue;
				foreach (var inv in mb.invokes.ToArray())
				{
					if (inv.at > Time.time || !mb.invokes.Contains(inv)) continue;
					if (inv.rate > 0f) inv.at += inv.rate; else mb.invokes.Remove(inv);
					if (Messages.FindMethod(mb.GetType(), inv.method, 0) == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
					else Messages.Send(mb, inv.method);
				}
			}
		}

		// ---- find ----
		internal static IEnumerable<GameObject> AllLoadedObjects(bool includeInactive)
		{
			foreach (var s in SceneManager.AllLoaded())
				foreach (var r in s.roots.ToArray())
					foreach (var t in r.transform.AllDescendants(includeInactive)) yield return t.gameObject;
		}
		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			if (type == typeof(GameObject)) return AllLoadedObjects(includeInactive).Cast<Object>().ToList();
			return AllLoadedObjects(includeInactive).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
		}
		// GameObject.Find semantics: a name, or a path "A/B/C" matched against the end of the hierarchy path ("/A/B" = from a root)
		internal static GameObject FindActive(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool fromRoot = path.StartsWith("/");
			var parts = path.Trim('/').Split('/');
			foreach (var g in AllLoadedObjects(false))
			{
				var t = g.transform; int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parentT; i--; }
				if (i < 0 && (!fromRoot || t == null)) return g;
			}
			return null;
		}

		internal static void ResetAll()
		{
			behaviours.Clear(); startQueue.Clear(); destroyQueue.Clear(); buildingScene = null;
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			lock (cache)
			{
				if (cache.TryGetValue(key, out var m)) return m;
				for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
					m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
				return cache[key] = m;
			}
		}
		internal static object Send(object target, string name, params object[] args)
		{
			var m = FindMethod(target.GetType(), name, args?.Length ?? 0);
			if (m == null) return null;
			return Call(m, target, args == null || args.Length == 0 ? null : args);
		}
		internal static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
			return null;
		}
		internal static void Report(Exception e)
		{
			lock (EngineHost.Exceptions) EngineHost.Exceptions.Add(e);
			Debug.LogException(e);
		}
		internal static bool SendToObject(GameObject g, string name, object value)
		{
			if (g == null || g.destroyed || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (var c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				var t = c.GetType();
				var m1 = FindMethod(t, name, 1); var m0 = FindMethod(t, name, 0);
				if (m1 != null && (value != null || m0 == null))
				{
					var pt = m1.GetParameters()[0].ParameterType;
					object v = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
					Call(m1, c, new[] { v }); any = true;
				}
				else if (m0 != null) { Call(m0, c, null); any = true; }
			}
			return any;
		}
	}
}
