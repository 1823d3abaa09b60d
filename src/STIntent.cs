/*
 * Carries a target scene name, navigation flags and typed key-value extras from one scene to the
 * next. IntentConstants holds shared key strings, and the listener classes are concrete UnityEvent
 * types that take an STIntent. STIntent keeps one dictionary per value type. Set overwrites an
 * existing key, Get returns the caller's default for a missing key, and unload listeners go into
 * an event that is created on first registration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Key strings for the STIntent getters and setters; each value equals its field name.
/// </summary>
public class IntentConstants
{
    public static readonly string INTENT_SELECTED_ID = "INTENT_SELECTED_ID";
    public static readonly string INTENT_SELECTED_DIFFICULTY = "INTENT_SELECTED_DIFFICULTY";
    public static readonly string CURRENT_USER_CHARACTER_ID = "CURRENT_USER_CHARACTER_ID";
    public static readonly string BEFORE_LEVEL = "BEFORE_LEVEL";
    public static readonly string BEFORE_POWER = "BEFORE_POWER";
    public static readonly string PLAYER_LEVEL = "PLAYER_LEVEL";
    public static readonly string IS_FOOTER_VISIBLE = "IS_FOOTER_VISIBLE";
    public static readonly string IS_HEADER_VISIBLE = "IS_HEADER_VISIBLE";
    public static readonly string IS_BACK_BUTTON_VISIBLE = "IS_BACK_BUTTON_VISIBLE";
    public static readonly string IS_CANCEL = "IS_CANCEL";
    public static readonly string IS_RESTORE_MODE = "IS_RESTORE_MODE";
    public static readonly string USER_NAME = "USER_NAME";
    public static readonly string CLOUD_PHRASE = "CLOUD_PHRASE";
    public static readonly string SELECTED_MUSIC = "SELECTED_MUSIC";
    public static readonly string EVENT_ID = "EVENT_ID";
    public static readonly string CHARACTER_ID = "CHARACTER_ID";
}

public class OnSceneUnloadedListener : UnityEvent<STIntent>
{
}

public class OnSceneFadeOutListener : UnityEvent<STIntent>
{
}

public class OnSceneFadeInListener : UnityEvent<STIntent>
{
}

public class OnSceneLoadListener : UnityEvent<STIntent>
{
}

public class STIntent
{
    private string _sceneName;
    /// <summary>
    /// Defaults: back navigation and BGM change are on and stack clearing is off; the constructor
    /// may override canBack.
    /// </summary>
    private bool _canBack = true;
    private bool _stackClear;
    private bool _isChangeBGM = true;

    /// <summary>
    /// Each type has its own dictionary, so one key can hold a different value per type; after
    /// SetInt("EVENT_ID", 5), GetInt returns 5 while GetString("EVENT_ID") still returns its
    /// default.
    /// </summary>
    private Dictionary<string, int> _dInt = new Dictionary<string, int>();
    private Dictionary<string, float> _dFloat = new Dictionary<string, float>();
    private Dictionary<string, double> _dDouble = new Dictionary<string, double>();
    private Dictionary<string, string> _dString = new Dictionary<string, string>();
    private Dictionary<string, bool> _dBool = new Dictionary<string, bool>();
    private Dictionary<string, GameObject> _dObj = new Dictionary<string, GameObject>();

    /// <summary>
    /// Stays null until the first AddOnUnloadSceneListener call, so code reading onUnloaded must
    /// allow for null.
    /// </summary>
    private OnSceneUnloadedListener _onUnloaded;

    // ------ Constructor
    public STIntent(string nextScene, bool canBack = true)
    {
        // The flags other than canBack keep their field defaults; set them through the properties
        // after construction.
        _sceneName = nextScene;
        _canBack = canBack;
    }

    // ------ Getter Setter

    public string sceneName
    {
        get { return _sceneName; }
        set { _sceneName = value; }
    }

    public bool canBack
    {
        get { return _canBack; }
        set { _canBack = value; }
    }

    public bool stackClear
    {
        get { return _stackClear; }
        set { _stackClear = value; }
    }

    public bool isChangeBGM
    {
        get { return _isChangeBGM; }
        set { _isChangeBGM = value; }
    }

    public OnSceneUnloadedListener onUnloaded
    {
        // Read-only: listeners can be added only through AddOnUnloadSceneListener.
        get { return _onUnloaded; }
    }

    // ------ interface

    public void AddOnUnloadSceneListener(UnityAction<STIntent> listener)
    {
        // Created lazily here; every listener added afterwards goes to this same event instance
        // for the life of the intent.
        if (_onUnloaded == null) _onUnloaded = new OnSceneUnloadedListener();
        _onUnloaded.AddListener(listener);
    }

    public void SetInt(string key, int data)
    {
        Set(_dInt, key, data);
    }

    public void SetFloat(string key, float data)
    {
        Set(_dFloat, key, data);
    }
    public void SetDouble(string key, double data)
    {
        Set(_dDouble, key, data);
    }

    public void SetString(string key, string data)
    {
        Set(_dString, key, data);
    }

    public void SetBool(string key, bool data)
    {
        Set(_dBool, key, data);
    }

    public void SetGameObject(string key, GameObject data)
    {
        Set(_dObj, key, data);
    }

#pragma warning disable
    /// <summary>
    /// Writes the value or replaces an existing one; Dictionary rejects a null key with
    /// ArgumentNullException.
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

    public double GetDouble(string key, double defaultValue = 0)
    {
        return Get(_dDouble, key, defaultValue);
    }

    public string GetString(string key, string defaultValue = "")
    {
        return Get(_dString, key, defaultValue);
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        return Get(_dBool, key, defaultValue);
    }

    public GameObject GetGameObject(string key, GameObject defaultValue = null)
    {
        return Get(_dObj, key, defaultValue);
    }

    /// <summary>
    /// Returns the stored value when the key exists, even if it equals the default; otherwise
    /// returns defaultValue without adding the key.
    /// </summary>
    private T Get<T>(Dictionary<string, T> dictionary, string key, T defaultValue)
    {
        if (dictionary.ContainsKey(key)) return dictionary[key];

        return defaultValue;
    }

    /// <summary>
    /// The loaded scene canvas view.
    /// </summary>
    private STSceneCanvasView _loadedSceneCanvasView;

    /// <summary>
    /// Gets or sets the loaded scene canvas view.
    /// </summary>
    /// <value>
    /// The loaded scene canvas view.
    /// </value>
    public STSceneCanvasView loadedSceneCanvasView
    {
        get { return _loadedSceneCanvasView; }
        set { _loadedSceneCanvasView = value; }
    }
}
