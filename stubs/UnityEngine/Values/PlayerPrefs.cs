// Part of the stand-in for the Unity engine: PlayerPrefs, kept in memory and written to PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.json";
		static readonly object gate = new object();
		static Dictionary<string, string[]> values;
		static string loadedFrom;

		// Re-reads the file whenever persistentDataPath points somewhere else (each test can have its own folder).
		static Dictionary<string, string[]> Values()
		{
			string file = Path.Combine(Application.persistentDataPath, FileName);
			if (values != null && loadedFrom == file) return values;
			loadedFrom = file;
			values = null;
			if (File.Exists(file))
			{
				try { values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)); }
				catch (Exception e) { Console.Error.WriteLine("PlayerPrefs: could not read " + file + ": " + e.Message); }
			}
			if (values == null) values = new Dictionary<string, string[]>();
			return values;
		}

		static void Write()
		{
			string file = Path.Combine(Application.persistentDataPath, FileName);
			File.WriteAllText(file, JsonSerializer.Serialize(Values()));
		}

		static void Set(string key, string type, string value)
		{
			if (key == null) throw new ArgumentNullException(nameof(key));
			// Every change rewrites the whole file at once, while Unity keeps changes in memory
			// until Save or application quit.
			lock (gate) { Values()[key] = new[] { type, value }; Write(); }
		}

		static string Get(string key, string type)
		{
			if (key == null) return null;
			lock (gate) return Values().TryGetValue(key, out string[] v) && v.Length == 2 && v[0] == type ? v[1] : null;
		}

		public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "string", value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;
		public static bool HasKey(string key) { if (key == null) return false; lock (gate) return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { if (key == null) return; lock (gate) { if (Values().Remove(key)) Write(); } }
		public static void DeleteAll() { lock (gate) { Values().Clear(); Write(); } }
		public static void Save() { lock (gate) Write(); }
	}
}
