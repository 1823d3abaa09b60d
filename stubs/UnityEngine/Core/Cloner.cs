// Part of the stand-in for the Unity engine: Object.Instantiate (deep clone of the object tree, references inside it remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return CloneAsset(original);

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = BuildTree(srcGo, map);
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			root.objName = srcGo.name + "(Clone)";

			var rt = root.transform;
			if (parent != null) Lifecycle.Reparent(rt, parent, -1);
			else { root.rootScene = Lifecycle.CreationScene(); root.rootScene.roots.Add(root); }
			if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot ?? Quaternion.identity; }
			else if (parent == null || worldStays) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
			Lifecycle.RefreshActivation(root);
			return (Object)map[original];
		}

		static GameObject BuildTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, true) { wired = src.wired, prefab = src.prefab, autoMade = src.autoMade, activeSelfFlag = src.activeSelfFlag, layer = src.layer, tag = src.tag, isStatic = src.isStatic };
			map[src] = g;
			var st = src.transform;
			var t = (Transform)Activator.CreateInstance(st.GetType(), true);
			t.CopyPoseFrom(st);
			g.AttachRaw(t); t.awoken = true;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				g.AttachRaw(nc);
				nc.declared = c.declared;
				if (nc is Behaviour nb) { nb.enabledFlag = ((Behaviour)c).enabledFlag; Lifecycle.behaviours.Add(nb); }
				map[c] = nc;
			}
			foreach (var ch in st.children)
			{
				if (ch.destroyed) continue;
				var cg = BuildTree(ch.gameObject, map);
				cg.transform.parentT = t; t.children.Add(cg.transform);
			}
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> copyCache = new Dictionary<Type, FieldInfo[]>();
		// what a clone takes over: the game's serialized fields; all fields of engine/plugin stand-ins (they keep designer state in plain fields)
		static FieldInfo[] CopyFieldsOf(Type type)
		{
			lock (copyCache)
			{
				if (copyCache.TryGetValue(type, out var r)) return r;
				var l = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(object) && !coreTypes.Contains(t); t = t.BaseType)
					foreach (var f in t.GetFields(F))
					{
						if (f.IsStatic || f.IsLiteral) continue;
						if (Wiring.IsEngineType(t) ? typeof(Delegate).IsAssignableFrom(f.FieldType) : !Wiring.IsSerializedField(f) || !Serializable(f.FieldType)) continue;
						l.Add(f);
					}
				return copyCache[type] = l.ToArray();
			}
		}
		static bool Serializable(Type t) =>
			!typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t) && !(t.IsInterface && !typeof(IList).IsAssignableFrom(t));

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			foreach (var f in CopyFieldsOf(src.GetType()))
			{
				if (f.IsInitOnly && !Wiring.IsEngineType(f.DeclaringType)) continue;
				object v = f.GetValue(src), c = CopyValue(v, map, depth);
				// a value of a class the engine does not serialize (no [Serializable]) is not taken over: the clone keeps its own
				if (c != null || v == null) f.SetValue(dst, c);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsValueType || v is string || v is Type || v is Delegate || v is MemberInfo) return v;
			if (depth > 6) return v;
			if (v is Array a)
			{
				// A multidimensional array is shallow-copied into the clone; Unity does not
				// serialize such arrays, so its clone keeps its own field value.
				if (a.Rank != 1) return a.Clone();
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i); na.SetValue(e is Delegate ? null : CopyValue(e, map, depth + 1), i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) if (!(e is Delegate)) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) nd[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
				return nd;
			}
			var asm = t.Assembly.GetName().Name;
			bool own = asm == "Game" || asm == "Plugins" || t.Assembly == typeof(Object).Assembly || asm == "Assembly-CSharp";
			// A class from any other assembly is shared by original and clone, while Unity copies
			// a [Serializable] class by value whatever its assembly.
			if (!own) return v;
			if (!Wiring.IsEngineType(t) && !t.IsDefined(typeof(SerializableAttribute), false)) return null;
			if (map.TryGetValue(v, out var done)) return done;
			var n = t.GetConstructor(F & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			map[v] = n;
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		static Object CloneAsset(Object original)
		{
			var t = original.GetType();
			var n = Wiring.Placeholder(t, original.name + "(Clone)");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = n };
			for (var bt = t; bt != null && bt != typeof(Object); bt = bt.BaseType)
				foreach (var f in bt.GetFields(F)) if (!f.IsStatic && !f.IsLiteral) f.SetValue(n, CopyValue(f.GetValue(original), map, 1));
			return n;
		}
	}
}
