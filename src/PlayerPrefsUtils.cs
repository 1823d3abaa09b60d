using UnityEngine;

/// <summary>
/// PlayerPrefs with a default value for every type. A bool is kept as the int 1 or 0, the same
/// way DataUtility.ConvertBoolToInt writes flags directly, so either side can read the other.
/// </summary>
public static class PlayerPrefsUtils
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, DataUtility.ConvertBoolToInt(defaultValue)) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, DataUtility.ConvertBoolToInt(value));
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
