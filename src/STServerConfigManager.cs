/*
 * Holds configuration values in one dictionary per type (int, float, string, bool) behind a single
 * shared instance. Setting a key overwrites any earlier value, and reading a missing key returns
 * the caller's default instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class STServerConfigManager
{
    /// <summary>
    /// Built by the static initializer, so instance is never null and every caller shares these
    /// dictionaries.
    /// </summary>
    private static readonly STServerConfigManager _instance = new STServerConfigManager();

    /// <summary>
    /// Types are stored separately, so SetInt("a", 3) leaves GetString("a") at its default.
    /// </summary>
    private Dictionary<string, int> _dInt = new Dictionary<string, int>();
    private Dictionary<string, float> _dFloat = new Dictionary<string, float>();
    private Dictionary<string, string> _dString = new Dictionary<string, string>();
    private Dictionary<string, bool> _dBool = new Dictionary<string, bool>();

    public static STServerConfigManager instance
    {
        get { return _instance; }
    }

    public static readonly string ST_SERVER_CONFIG_INT = "integer_configure_table";
    public static readonly string ST_SERVER_CONFIG_FLOAT = "float_configure_table";
    public static readonly string ST_SERVER_CONFIG_DOUBLE = "double_configure_table";
    public static readonly string ST_SERVER_CONFIG_STRING = "string_configure_table";
    public static readonly string ST_SERVER_CONFIG_BOOL = "boolean_configure_table";

    public void SetInt(string key, int data)
    {
        Set(_dInt, key, data);
    }

    public void SetFloat(string key, float data)
    {
        Set(_dFloat, key, data);
    }

    public void SetString(string key, string data)
    {
        Set(_dString, key, data);
    }

    public void SetBool(string key, bool data)
    {
        Set(_dBool, key, data);
    }

#pragma warning disable

    /// <summary>
    /// Inserts or replaces; SetBool("x", true) followed by SetBool("x", false) leaves false.
    /// </summary>
    private void Set<T>(Dictionary<string, T> dictionary, string key, T data)
    {
        if (dictionary.ContainsKey(key))
        {
            dictionary[key] = data;
        }
        else
        {
            dictionary.Add(key, data);
        }
    }
#pragma warning restore

    public int GetInt(string key, int defaultValue = 0)
    {
        return Get(_dInt, key, defaultValue);
    }

    public float GetFloat(string key, float defaultValue = 0f)
    {
        return Get(_dFloat, key, defaultValue);
    }

    public string GetString(string key, string defaultValue = "")
    {
        return Get(_dString, key, defaultValue);
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        return Get(_dBool, key, defaultValue);
    }

    private T Get<T>(Dictionary<string, T> dictionary, string key, T defaultValue)
    {
        // Returns the stored value when the key is present; a missing key is not added.
        if (dictionary.ContainsKey(key)) return dictionary[key];

        return defaultValue;
    }
}
