// Replacement for the JSONObject asset (JSON builder): objects and arrays built with AddField/Add, parsed from text, printed by ToString.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	Type type = Type.NULL;
	List<JSONObject> list;
	List<string> keys;
	string str;
	double n;
	long i;
	bool useInt;
	bool b;

	public JSONObject() { }
	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) { list = new List<JSONObject>(); if (t == Type.OBJECT) keys = new List<string>(); }
	}
	JSONObject(bool value) { type = Type.BOOL; b = value; }
	JSONObject(long value) { type = Type.NUMBER; i = value; n = value; useInt = true; }
	JSONObject(double value) { type = Type.NUMBER; n = value; i = (long)value; }

	/// <summary>Parses JSON text; text that isn't JSON gives a NULL object.</summary>
	public JSONObject(string json)
	{
		try
		{
			using (var doc = JsonDocument.Parse(json ?? ""))
				CopyFrom(FromElement(doc.RootElement));
		}
		catch (JsonException) { }
	}

	static JSONObject StringObject(string s) => s == null ? new JSONObject() : new JSONObject { type = Type.STRING, str = s };

	void CopyFrom(JSONObject o) { type = o.type; list = o.list; keys = o.keys; str = o.str; n = o.n; i = o.i; useInt = o.useInt; b = o.b; }

	static JSONObject FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var obj = new JSONObject(Type.OBJECT);
				foreach (var p in e.EnumerateObject()) obj.AddField(p.Name, FromElement(p.Value));
				return obj;
			case JsonValueKind.Array:
				var arr = new JSONObject(Type.ARRAY);
				foreach (var v in e.EnumerateArray()) arr.Add(FromElement(v));
				return arr;
			case JsonValueKind.String: return StringObject(e.GetString());
			case JsonValueKind.Number: return e.TryGetInt64(out var l) ? new JSONObject(l) : new JSONObject(e.GetDouble());
			case JsonValueKind.True: return new JSONObject(true);
			case JsonValueKind.False: return new JSONObject(false);
			default: return new JSONObject();
		}
	}

	public void Add(JSONObject obj)
	{
		if (type != Type.ARRAY) { type = Type.ARRAY; list ??= new List<JSONObject>(); }
		list.Add(obj ?? new JSONObject());
	}

	public void AddField(string name, string value) => AddField(name, StringObject(value));
	public void AddField(string name, int value) => AddField(name, new JSONObject((long)value));
	public void AddField(string name, long value) => AddField(name, new JSONObject(value));
	public void AddField(string name, float value) => AddField(name, new JSONObject(double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));
	public void AddField(string name, double value) => AddField(name, new JSONObject(value));
	public void AddField(string name, bool value) => AddField(name, new JSONObject(value));
	public void AddField(string name, JSONObject obj)
	{
		if (type != Type.OBJECT)
		{
			// A NULL object becomes an object; an array keeps its entries under numbered keys.
			keys = new List<string>();
			if (type == Type.ARRAY) for (int k = 0; k < list.Count; k++) keys.Add(k.ToString(CultureInfo.InvariantCulture));
			else list = new List<JSONObject>();
			type = Type.OBJECT;
		}
		keys.Add(name);
		list.Add(obj ?? new JSONObject());
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	static void Quote(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: Quote(sb, str); break;
			case Type.NUMBER:
				if (useInt) sb.Append(i.ToString(CultureInfo.InvariantCulture));
				else if (double.IsInfinity(n) || double.IsNaN(n)) sb.Append("null");
				else sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.OBJECT:
				sb.Append('{');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					Quote(sb, keys[k]); sb.Append(':');
					list[k].Print(sb);
				}
				sb.Append('}');
				break;
			case Type.ARRAY:
				sb.Append('[');
				for (int k = 0; k < list.Count; k++) { if (k > 0) sb.Append(','); list[k].Print(sb); }
				sb.Append(']');
				break;
			default: sb.Append("null"); break;
		}
	}
}
