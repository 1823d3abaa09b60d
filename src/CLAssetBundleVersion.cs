/*
 * Serializable record of one bundle's id, url, path prefix, version and crc.
 */
using UnityEngine;

[System.Serializable]
public class CLAssetBundleVersion
{
	public int version;
	public int id = -1;
	public string path = string.Empty;
	public string crc = string.Empty;
	public string url = string.Empty;
}
