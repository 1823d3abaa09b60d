/*
 * Keeps serialized pairs in a list and builds a dictionary from it on the first GetTable call,
 * then reuses that dictionary, so later list edits never reach it.
 */
using System;
using System.Collections.Generic;

namespace Serialize
{
	[Serializable]
	public class TableBase<TKey, TValue, Type>
		where Type : KeyAndValue<TKey, TValue>
	{
		[UnityEngine.SerializeField]
		private List<Type> list = new List<Type>();

		private Dictionary<TKey, TValue> table;

		public TableBase()
		{
		}

		public Dictionary<TKey, TValue> GetTable()
		{
			if (table == null)
			{
				table = ConvertListToDictionary(list);
			}
			return table;
		}

		public List<Type> GetList()
		{
			return list;
		}

		private static Dictionary<TKey, TValue> ConvertListToDictionary(List<Type> list)
		{
			var dict = new Dictionary<TKey, TValue>();
			foreach (var t in list)
			{
				KeyAndValue<TKey, TValue> pair = t;
				// Add throws on a repeated key, so the list must hold unique keys.
				dict.Add(pair.Key, pair.Value);
			}
			return dict;
		}
	}
}
