// Part of the stand-in for the Unity engine: AssetBundle. A bundle file here is a text list of asset paths, one a line; each listed asset loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		string[] names = new string[0];
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static AssetBundle FromBytes(byte[] data, string source)
		{
			if (data == null) return null;
			var lines = Networking.Fetch.Text(data).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.ToLowerInvariant());
			string n = source == null ? "" : Path.GetFileName(source.Split('?')[0]);
			return new AssetBundle { objName = n, names = lines.Distinct().ToArray() };
		}

		public string[] GetAllAssetNames() { return (string[])names.Clone(); }

		// An asset is found by its full path, its path without extension, or its file name with or without extension (any case).
		string Match(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string n = name.ToLowerInvariant();
			foreach (var a in names)
			{
				string noExt = Path.ChangeExtension(a, null), file = Path.GetFileName(a);
				if (a == n || noExt == n || file == n || Path.GetFileNameWithoutExtension(a) == n) return a;
			}
			return null;
		}

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
			if (destroyed) return null;
			string key = Match(name);
			if (key == null || type == null) return null;
			if (type == typeof(Object) || type.IsAbstract) type = typeof(TextAsset);
			Object o;
			string id = key + "|" + type.FullName;
			if (!loaded.TryGetValue(id, out o) || o == null) loaded[id] = o = Wiring.Placeholder(type, Path.GetFileNameWithoutExtension(key));
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var o in loaded.Values) if (o != null) DestroyImmediate(o, true);
			loaded.Clear();
			names = new string[0];
			DestroyImmediate(this, true);
		}
	}
}
