// Part of the stand-in for the Unity engine: JsonUtility (Unity's rules: public or [SerializeField] fields, no properties, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Writes and reads JSON through reflection over the public and SerializeField fields of a type
	/// and its serializable bases, with System.Text.Json doing the text work. Nested objects, lists
	/// and arrays recurse through the same field walk, and engine object fields are written only as
	/// an instance id and kept unchanged when read.
	/// </summary>
	public static class JsonUtility
	{
		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
			return chain.SelectMany(t => t.GetFields(F)).Where(f => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField")));
		}

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var ms = new MemoryStream();
			using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				WriteObject(w, obj, 0);
			return Encoding.UTF8.GetString(ms.ToArray());
		}
		static void WriteObject(Utf8JsonWriter w, object obj, int depth)
		{
			w.WriteStartObject();
			foreach (var f in Fields(obj.GetType()))
			{
				if (!Supported(f.FieldType)) continue;
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
			}
			w.WriteEndObject();
		}
		// what Unity's serializer takes: primitives, strings, enums, arrays/List<T> of those, [Serializable] user classes/structs, engine values
		static bool Supported(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t == typeof(decimal)) return true;
			var et = ElementType(t);
			if (et != null) return (!t.IsArray || t.GetArrayRank() == 1) && ElementType(et) == null && Supported(et);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
			return t.Assembly != typeof(object).Assembly && (typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly);
		}
		static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
		{
			if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
			if (t.IsEnum) { w.WriteNumberValue(System.Convert.ToInt64(v)); return; }
			if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
			if (t == typeof(float)) { w.WriteNumberValue((float)v); return; }
			if (t == typeof(double)) { w.WriteNumberValue((double)v); return; }
			if (t.IsPrimitive || t == typeof(decimal)) { w.WriteRawValue(System.Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0); w.WriteEndObject(); return; }
			var et = ElementType(t);
			if (et != null)
			{
				w.WriteStartArray();
				if (v != null) foreach (var e in (IEnumerable)v) WriteValue(w, e, et, depth + 1);
				w.WriteEndArray();
				return;
			}
			if (v == null) { if (depth > 7) w.WriteNullValue(); else WriteObject(w, Activator.CreateInstance(t), depth); return; }
			WriteObject(w, v, depth);
		}
		static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object obj = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			using (var doc = Parse(json)) Fill(doc.RootElement, ref obj);
			return obj;
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			using (var doc = Parse(json)) Fill(doc.RootElement, ref objectToOverwrite);
		}
		static JsonDocument Parse(string json)
		{
			try { return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
		}
		static void Fill(JsonElement e, ref object obj)
		{
			if (e.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
			foreach (var f in Fields(obj.GetType()))
				if (e.TryGetProperty(f.Name, out var v) && Supported(f.FieldType))
					f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
		}
		static object Read(JsonElement v, Type t, object current)
		{
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0;
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				if (v.ValueKind == JsonValueKind.Number) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture) is var x && (t == typeof(long) || t == typeof(ulong)) ? System.Convert.ChangeType(v.GetRawText(), t, CultureInfo.InvariantCulture) : x;
				if (v.ValueKind == JsonValueKind.String && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
				return current;
			}
			if (typeof(Object).IsAssignableFrom(t)) return current;
			var et = ElementType(t);
			if (et != null)
			{
				if (v.ValueKind != JsonValueKind.Array) return current;
				var items = v.EnumerateArray().Select(x => Read(x, et, et.IsValueType ? Activator.CreateInstance(et) : null)).ToList();
				if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
				var l = (IList)Activator.CreateInstance(t); foreach (var i in items) l.Add(i); return l;
			}
			if (v.ValueKind != JsonValueKind.Object) return current;
			object o = current ?? (t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true));
			Fill(v, ref o);
			return o;
		}
	}
}
