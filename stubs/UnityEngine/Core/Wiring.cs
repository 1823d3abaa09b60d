// Part of the stand-in for the Unity engine: fills the serialized references of designer-wired objects as a wired scene/prefab would have them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Wiring
	{
		internal static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
		internal static bool IsSerializedField(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
			(f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeReference"));

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		// serialized fields declared by the game's own classes (not by engine or plugin stand-ins), base classes included
		internal static FieldInfo[] GameFields(Type type)
		{
			lock (fieldCache)
			{
				if (fieldCache.TryGetValue(type, out var r)) return r;
				var l = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					if (!IsEngineType(t))
						l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerializedField));
				return fieldCache[type] = l.ToArray();
			}
		}

		// a new object standing for a designer-made one (RectTransform, answers GetComponent by adding)
		internal static GameObject NewWired(string name, SceneData scene, Transform parent, bool auto = false)
		{
			var g = new GameObject(name, true) { wired = true, autoMade = auto, prefab = parent != null ? parent.gameObject.prefab : scene == null };
			var t = new RectTransform();
			g.AttachRaw(t); t.awoken = true;
			if (parent != null) Lifecycle.Reparent(t, parent, -1);
			else if (scene != null) { g.rootScene = scene; scene.roots.Add(g); }
			else g.isTemplate = true;
			g.activeState = Lifecycle.IsActiveInHierarchy(g);
			return g;
		}

		internal static void Fill(Component c)
		{
			if (c == null || c.destroyed || c.go == null) return;
			var scene = c.go.transform.root.gameObject.rootScene;
			foreach (var f in GameFields(c.GetType()))
			{
				var cur = f.GetValue(c);
				if (cur is IList list && !(cur is string))
				{
					// a designer-sized array/list ("_particles=2" in scenes.txt): each empty slot gets its object
					var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
					if (et == null || !(typeof(Object).IsAssignableFrom(et) || et == typeof(string))) continue;
					for (int i = 0; i < list.Count; i++)
						if (list[i] == null) { try { list[i] = Make(et, f.Name + i, c, scene); } catch (Exception e) { Messages.Report(e); } }
					continue;
				}
				if (cur != null) continue;
				object v;
				try { v = Make(f.FieldType, f.Name, c, scene); }
				catch (Exception e) { Messages.Report(e); continue; }
				if (v != null && !c.destroyed) f.SetValue(c, v);
			}
		}

		static object Make(Type ft, string fname, Component owner, SceneData scene)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject))
			{
				var named = FindNamed(owner, fname, scene);
				if (named != null)
				{
					if (ft == typeof(GameObject)) return named.gameObject;
					if (ft == typeof(Transform)) return named;
					var c = named.gameObject.wired ? named.gameObject.GetComponent(ft) : named.gameObject.FindComponentRaw(ft);
					if (c != null) return c;
				}
			}
			if (fname.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && (ft == typeof(GameObject) || Lifecycle.CanAutoAdd(ft)))
			{
				// a prefab reference: an inactive template in no scene, as Resources gives (Instantiate clones it)
				var tpl = NewWired(fname, null, null, true);
				return ft == typeof(GameObject) ? tpl : (object)tpl.GetComponent(ft);
			}
			if (ft == typeof(GameObject)) return NewWired(fname, null, owner.transform, true);
			if (ft == typeof(Transform) || ft == typeof(RectTransform)) return NewWired(fname, null, owner.transform, true).transform;
			if (typeof(Component).IsAssignableFrom(ft))
			{
				// the owner's own object's one (of an engine type: one the line put there)
				var own = owner.go.components.FirstOrDefault(x => x != owner && !x.destroyed && ft.IsInstanceOfType(x) && (x.declared || !IsEngineType(ft)) && !(x is Transform));
				if (own != null) return own;
				if (!IsEngineType(ft))
				{
					// else the one object the line declares with the type (in a prefab: its own tree); one the line names
					// after a field ("_title", "m_Label") is that field's own object and not counted
					var top = owner.transform;
					if (owner.go.prefab || scene == null) while (top.parentT != null && top.parentT.gameObject.prefab) top = top.parentT;
					var roots = owner.go.prefab || scene == null ? new[] { top } : scene.roots.Select(r => r.transform).ToArray();
					var declared = roots.SelectMany(r => r.AllDescendants(true)).SelectMany(t => t.gameObject.components)
						.Where(x => x.declared && !x.destroyed && ft.IsInstanceOfType(x) && !x.gameObject.name.StartsWith("_") && !x.gameObject.name.StartsWith("m_")).Take(2).ToList();
					if (declared.Count == 1) return declared[0];
				}
				if (!Lifecycle.CanAutoAdd(ft)) return null;
				return Lifecycle.AddComponent(NewWired(fname, null, owner.transform, true), ft);
			}
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if (ft.IsAbstract) return null;
				if (typeof(ScriptableObject).IsAssignableFrom(ft)) { var so = ScriptableObject.CreateInstance(ft); so.name = fname; return so; }
				return Placeholder(ft, fname);
			}
			// a serialized event the designer left empty is an empty event, as Unity deserializes it
			if (typeof(Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) return Activator.CreateInstance(ft, true);
			if (ft.IsClass && !ft.IsAbstract && !IsEngineType(ft) && ft.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(ft);
			return null;
		}

		// the designer object a field stands for, found by name ("_openingMovie", "m_OpeningMovie" -> "OpeningMovie", "Opening Movie"):
		// under the owner, then in the owner's tree (its prefab, for prefab objects), then in the owner's scene
		static Transform FindNamed(Component owner, string field, SceneData scene)
		{
			string key = Norm(field.StartsWith("m_") ? field.Substring(2) : field);
			if (key.Length == 0) return null;
			var top = owner.transform;
			if (owner.go.prefab) while (top.parentT != null && top.parentT.gameObject.prefab) top = top.parentT;
			else top = top.root;
			IEnumerable<Transform> Where()
			{
				foreach (var t in owner.transform.AllDescendants(true)) yield return t;
				foreach (var t in top.AllDescendants(true)) yield return t;
				if (!owner.go.prefab && scene != null)
				{
					foreach (var r in scene.roots.ToArray()) foreach (var t in r.transform.AllDescendants(true)) yield return t;
					foreach (var r in scene.templates) yield return r.transform;
				}
			}
			foreach (var t in Where()) if (t != owner.transform && !t.gameObject.autoMade && Norm(t.name) == key) return t;
			return null;
		}
		static string Norm(string n) => new string(n.Where(ch => ch != '_' && ch != ' ').Select(char.ToLowerInvariant).ToArray());

		// in a prefab (no scene): the tree's own object of the type, if it has one
		static Component TreeInstance(Transform root, Type ft)
		{
			foreach (var t in root.AllDescendants(true)) { var c = t.gameObject.FindComponentRaw(ft); if (c != null) return c; }
			return null;
		}

		// the object of a type that an owner's designer reference means: its own object's or its nearest parent's (of several alike
		// siblings, its own), else one in its own tree, else its scene's (made if missing)
		internal static Component InstanceFor(Component owner, Type ft, SceneData scene)
		{
			for (var t = owner.transform; t != null; t = t.parentT) { var own = t.gameObject.FindComponentRaw(ft); if (own != null) return own; }
			var c = TreeInstance(owner.transform.root, ft);
			if (c != null || scene == null) return c;
			return SceneInstance(scene, ft);
		}

		// that scene's object of the type: reuse one, else a new root object carrying it (attached before its own fields are filled)
		internal static Component SceneInstance(SceneData scene, Type ft)
		{
			foreach (var r in scene.roots.ToArray())
				foreach (var t in r.transform.AllDescendants(true)) { var c = t.gameObject.FindComponentRaw(ft); if (c != null) return c; }
			return Lifecycle.AddComponent(NewWired(ft.Name, scene, null, true), ft);
		}

		// a blank asset (Sprite, Texture2D, AudioClip, Material, Font, TextAsset...) named after its path or field
		internal static Object Placeholder(Type t, string name)
		{
			Object o;
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				o = (Object)Activator.CreateInstance(t, true);
			else o = (Object)RuntimeHelpers.GetUninitializedObject(t);
			o.objName = name;
			return o;
		}
	}
}
