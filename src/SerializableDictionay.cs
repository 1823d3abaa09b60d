using System;
using System.Collections.Generic;

/// <summary>
/// One key and value of a SerializableDictionay; a Serialize.KeyAndValue that the serializer can
/// create empty.
/// </summary>
[Serializable]
public class SerializableGenericDictionayEntry<TKey, TValue> : Serialize.KeyAndValue<TKey, TValue>
{
	public SerializableGenericDictionayEntry() : base(default(TKey), default(TValue))
	{
	}
}

/// <summary>
/// Dictionary that Unity can serialize: a Serialize.TableBase whose entries are stored as a list
/// and looked up through the table built from it. Add writes to both.
/// </summary>
[Serializable]
public class SerializableDictionay<TKey, TValue, TEntry> : Serialize.TableBase<TKey, TValue, TEntry>
	where TEntry : SerializableGenericDictionayEntry<TKey, TValue>, new()
{
	public void Add(TKey key, TValue value)
	{
		GetTable().Add(key, value);
		TEntry entry = new TEntry();
		entry.Key = key;
		entry.Value = value;
		GetList().Add(entry);
	}

	public bool ContainsKey(TKey key)
	{
		return GetTable().ContainsKey(key);
	}

	public TValue this[TKey key]
	{
		get { return GetTable()[key]; }
	}

	public int Count
	{
		get { return GetTable().Count; }
	}
}
