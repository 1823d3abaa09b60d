// Part of the stand-in for the Unity engine: Resources (files under Resources/ beside the binaries; prefabs are wired templates; missing art is a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public partial class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static void ResetAll() { cache.Clear(); templates.Clear(); }

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			var type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			string key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
			var r = LoadNew(path, type);
			if (r != null && !(r is Component) && !(r is GameObject)) cache[key] = r;
			return r;
		}

		/// <summary>
		/// A path with no file can still give a template, a fresh ScriptableObject or a placeholder
		/// here; only TextAsset and abstract types give null. Unity's Resources.Load gives null for
		/// a path with no asset.
		/// </summary>
		static Object LoadNew(string path, Type type)
		{
			string file = FindFile(path);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
			{
				var tpl = Template(path, name);
				return type == typeof(GameObject) ? tpl : tpl.GetComponent(type) as Object;
			}
			if (type == typeof(TextAsset) || type == typeof(Object) && file != null && !IsArt(file))
				return file == null ? null : new TextAsset(name, File.ReadAllBytes(file));
			if (type == typeof(Object)) return Template(path, name);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				var so = ScriptableObject.CreateInstance(type);
				so.name = name;
				if (file != null) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
				// as Unity deserializes an asset: serialized strings, arrays and lists the file leaves out are empty, not null
				foreach (var f in Wiring.GameFields(type))
					if (f.GetValue(so) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
						f.SetValue(so, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
				return so;
			}
			if (type.IsAbstract) return null;
			return Wiring.Placeholder(type, name);
		}
		static bool IsArt(string file) => new[] { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".wav", ".mp3", ".ogg", ".ttf", ".otf", ".mat", ".anim", ".controller", ".prefab" }.Contains(Path.GetExtension(file).ToLowerInvariant());

		// a prefab: an inactive wired template named after the path (as its 'Resources/path' line in scenes.txt describes it), in no
		// scene (Instantiate clones it into the active scene)
		static GameObject Template(string path, string name)
		{
			if (templates.TryGetValue(path, out var t) && t != null) return t;
			return templates[path] = (SceneList.Prefabs.TryGetValue(path, out var spec) ? SceneList.BuildPrefab(spec) : null) ?? Wiring.NewWired(name, null, null);
		}

		// the file for a Resources path (extension stripped as Unity does); folder and file names compared ignoring case if no exact match
		static string FindFile(string path)
		{
			string dir = Root;
			var parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir)) return null;
				var d = Path.Combine(dir, parts[i]);
				if (!Directory.Exists(d)) d = Directory.EnumerateDirectories(dir).FirstOrDefault(x => string.Equals(Path.GetFileName(x), parts[i], StringComparison.OrdinalIgnoreCase));
				if (d == null) return null;
				dir = d;
			}
			if (!Directory.Exists(dir)) return null;
			var files = Directory.EnumerateFiles(dir).Where(f => !f.EndsWith(".meta")).ToList();
			string last = parts[parts.Length - 1];
			return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == last || Path.GetFileName(f) == last)
				?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase));
		}

		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).OfType<T>().ToArray();
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			path = (path ?? "").Replace('\\', '/').Trim('/');
			string dir = path.Length == 0 ? Root : Path.Combine(Root, path);
			if (!Directory.Exists(dir))
			{
				var one = FindFile(path) != null ? Load(path, systemTypeInstance) : null;
				return one == null ? new Object[0] : new[] { one };
			}
			return Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
				.Select(rel => Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), systemTypeInstance))
				.Where(o => o != null && systemTypeInstance.IsInstanceOfType(o)).Distinct().ToArray();
		}

		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			// The load runs synchronously, so the request is already done when it is returned. In
			// Unity it finishes on a later frame.
			var r = new ResourceRequest { asset = Load(path, type) };
			r.SetDone();
			return r;
		}
		/// <summary>
		/// Nothing is unloaded here, and the operation is done at once. Unity frees assets that are
		/// no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.SetDone(); return op; }
		/// <summary>
		/// The body is empty in this stub. Unity unloads the asset's data from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static T GetBuiltinResource<T>(string path) where T : Object => (T)GetBuiltinResource(typeof(T), path);
		public static Object GetBuiltinResource(Type type, string path) => type.IsAbstract ? null : Wiring.Placeholder(type, Path.GetFileNameWithoutExtension(path));
		public static Object[] FindObjectsOfTypeAll(Type type) => Lifecycle.FindObjects(type, true).ToArray();
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
	}
}
