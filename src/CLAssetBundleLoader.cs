/*
 * Downloads one AssetBundle through Unity's cache and stores it in a dictionary the caller owns,
 * keyed by bundle id. LoadAssetBundle waits until the cache is ready, then StartLoad sends the
 * request. Failures are only logged, so a caller can tell a download failed only because the id is
 * absent from the dictionary.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System.Collections.Generic;

public class CLAssetBundleLoader
{
	public CLAssetBundleLoader()
	{
		// Unity reads this value in seconds: 30 × 86,400 = 2,592,000.
		Caching.expirationDelay = 2592000;// 30日
	}

	public IEnumerator LoadAssetBundle(string url, uint version, uint crc, int assetBundleId, Dictionary<int, AssetBundle> assetBundleDict)
	{
		while (!Caching.ready) yield return null;
		yield return StartLoad(url, version, crc, assetBundleId, assetBundleDict);
	}

	private IEnumerator StartLoad(string url, uint version, uint crc, int assetBundleId, Dictionary<int, AssetBundle> assetBundleDict)
	{
		using (UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url, version, crc))
		{
			yield return uwr.SendWebRequest();
			Debug.Log("Download assetbundle size : " + uwr.downloadedBytes);
			if (uwr.isNetworkError || uwr.isHttpError)
			{
				Debug.Log(uwr.error);
			}
			else
			{
				var assetBundle = DownloadHandlerAssetBundle.GetContent(uwr);
				// Add throws if the id is already in the dictionary.
				assetBundleDict.Add(assetBundleId, assetBundle);
			}
		}
	}

	/// <summary>
	/// 現在使用していないキャッシュを削除する
	/// </summary>
	public void ClearAllCache()
	{
		Caching.ClearCache();
	}
}
