using UnityEngine;

/// <summary>
/// Secure key store of the device (the iOS keychain, the Android keystore). On this platform the
/// entries are kept beside PlayerPrefs under a prefix of their own; a missing entry reads as ""
/// or 0. The calls without a key use the one entry of the Android keystore.
/// </summary>
public static class CLKeychainNative
{
	private const string KEY_PREFIX = "CLKeychain.";
	private const string DEFAULT_KEY = "default";

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(KEY_PREFIX + key, string.Empty);
	}

	public static string GetString()
	{
		return GetString(DEFAULT_KEY);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(KEY_PREFIX + key, value);
		PlayerPrefs.Save();
	}

	public static void SetString(string value)
	{
		SetString(DEFAULT_KEY, value);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(KEY_PREFIX + key, 0);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(KEY_PREFIX + key, value);
		PlayerPrefs.Save();
	}
}
