/*
 * Keeps a registry of bundle version records and the bundles loaded from them, in one shared
 * instance. Callers register versions first, then run LoadAllAssetBundle as a coroutine. It
 * downloads each registered bundle in turn through the loader and reports overall success through
 * onFinish. LoadAsset then reads assets from the loaded bundles, prefixing each name with that
 * bundle's path. UnloadAllAssetBundles empties the loaded set but keeps the registry, so a later
 * load uses the same records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

/// <summary>
/// AssetBundleの読み込み、各アセットの保持を行うクラス
/// </summary>
public class CLAssetBundleManager
{
	// シングルトン
	private static readonly CLAssetBundleManager _instance = new CLAssetBundleManager();
	public static CLAssetBundleManager instance { get { return _instance; } }

	private Dictionary<int, CLAssetBundleVersion> _assetBundleVerions = new Dictionary<int, CLAssetBundleVersion>();
	private Dictionary<int, AssetBundle> _assetBundleDict = new Dictionary<int, AssetBundle>();
	private CLAssetBundleLoader _assetBundleLoader = new CLAssetBundleLoader();

	/// <summary>
	/// assetBundleのバージョン情報をセットする
	/// </summary>
	public void RegisterAssetBundleVersion(CLAssetBundleVersion version)
	{
		// Assigning through the indexer replaces a record with the same id instead of throwing.
		_assetBundleVerions[version.id] = version;
	}

	public string GetPath(int assetBundleId)
	{
		if (!_assetBundleVerions.ContainsKey(assetBundleId))
		{
			return string.Empty;
		}

		return _assetBundleVerions[assetBundleId].path;
	}

	/// <summary>
	/// 現在使用していないキャッシュを削除する
	/// </summary>
	public void ClearAllCache()
	{
		_assetBundleLoader.ClearAllCache();
	}

	/// <summary>
	/// すべてのアセットバンドルをダウンロード
	/// </summary>
	public IEnumerator LoadAllAssetBundle(UnityAction<bool> onFinish)
	{
		// バージョン情報がなければエラー
		if (_assetBundleVerions.Count == 0)
		{
			Debug.LogError("LoadAllAssetBundle Error : There are no verisons.");
			onFinish(false);
			yield break;
		}

		foreach (var version in _assetBundleVerions.Values)
		{
			uint crc = 0;
			uint ver = 0;
			try
			{
				// An empty or non-numeric crc string, or a negative version, throws here and ends
				// the whole load with false.
				crc = Convert.ToUInt32(version.crc);
				ver = Convert.ToUInt32(version.version);
			}
			catch (Exception e)
			{
				Debug.LogError(version.id + ", " + version.version + ", " + version.path + ", " + version.crc + " : " + e);
				onFinish(false);
				yield break;
			}

			// Downloads run one after another, and a failed download is only detected by the check
			// below.
			yield return _assetBundleLoader.LoadAssetBundle(version.url, ver, crc, version.id, _assetBundleDict);
		}

		//DLが終わってないAssetBundleがないかチェック
		//AssetBundleなしは呼び出し元でnullパターンで描いてない場合は死ぬので事前に停止
		foreach (var version in _assetBundleVerions.Values)
		{
			// Fails when a bundle is missing or holds no assets at all.
			if (!_assetBundleDict.ContainsKey(version.id) ||
				_assetBundleDict[version.id].GetAllAssetNames().Length == 0)
			{
				onFinish(false);
				yield break;
			}
		}

		onFinish(true);
		yield break;
	}

	/// <summary>
	/// アセットバンドルに登録されたアセットを読み込む
	/// </summary>
	public T LoadAsset<T>(AssetBundleId assetBundleId, string filename, T defaultValue = null) where T : UnityEngine.Object
	{
		return LoadAsset<T>((int)assetBundleId, filename, defaultValue);
	}

	/// <summary>
	/// アセットバンドルに登録されたアセットを読み込む
	/// </summary>
	public T LoadAsset<T>(int assetBundleId, string filename, T defaultValue = null) where T : UnityEngine.Object
	{
		if (string.IsNullOrEmpty(filename) || !_assetBundleDict.ContainsKey(assetBundleId))
		{
			return defaultValue;
		}

		// For example, path "Assets/Bundles/" and filename "icon.prefab" give
		// "Assets/Bundles/icon.prefab"; with no version record the prefix is empty.
		filename = GetPath(assetBundleId) + filename;
		Debug.Log("LoadAsset " + filename);

		try
		{
			var asset = _assetBundleDict[assetBundleId].LoadAsset<T>(filename);
			if (asset == null)
			{
				Debug.LogWarning(filename + " is not found. ( " + string.Join(", ", _assetBundleDict[assetBundleId].GetAllAssetNames()) + " )");
			}
			// A missing asset returns null here, not defaultValue; only an exception falls through
			// to defaultValue.
			return asset;
		}

		catch (Exception e)
		{
			Debug.LogError(e);
		}

		return defaultValue;
	}

	public void UnloadAllAssetBundles()
	{
		foreach (var assetBundle in _assetBundleDict.Values)
		{
			// Unload(true) also destroys assets already loaded from the bundle.
			assetBundle.Unload(true);
		}

		_assetBundleDict.Clear();
	}
}
