/*
 * Gives every subclass a single shared instance, created when the type is first used, plus helpers
 * to add, look up and remove entries in dictionaries that the subclass owns. T must be the
 * subclass itself so that instance has the right type.
 */
using System.Collections.Generic;

// マスター情報クラス
public class STModelManager<T> where T : class, new() {

	// 現在のインスタンスを返す
	private static readonly T _instance = new T();
	public static T instance {
		get { return _instance; }
	}

	// 辞書型リストにオブジェクトを登録する
	protected bool Register<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value, bool isOverride) {
		// Override mode replaces or adds without checking. Otherwise, an existing key is left
		// unchanged and false is returned.
		if (isOverride) {
			dictionary[key] = value;
			return true;
		}
		if (dictionary.ContainsKey(key)) {
			// 重複
			return false;
		}
		dictionary.Add(key, value);
		return true;
	}

	// IDから指定したオブジェクトを探す
	protected TValue FindByKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) {
		// A missing key yields the caller's default value instead of throwing.
		return dictionary.ContainsKey(key) ? dictionary[key] : defaultValue;
	}

	// idから指定したオブジェクトを削除する
	protected bool Remove<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) {
		if (!dictionary.ContainsKey(key)) {
			return false;
		}
		dictionary.Remove(key);
		return true;
	}
}
