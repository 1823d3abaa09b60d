/*
 * Holds one language's key-to-text table as a Unity asset, loaded by name from the Resources
 * folder under PATH. Lookups fall back to the key itself when no entry exists, so a missing
 * translation shows its key instead of failing.
 */
using System;
using UnityEngine;

// @title 言語別の文字列リソース
public class CLLanguageList : ScriptableObject {

  public const string PATH = "CLUI/Tools/Localize/LanguageList/";

  [SerializeField]
  private string _langName = string.Empty;

  [SerializeField]
  private string _created_at = string.Empty;

  [SerializeField]
  private StringDictionary _languageList = new StringDictionary();

  public string created_at {
    get {
      return _created_at;
    }
    set {
      _created_at = value;
    }
  }

  public static CLLanguageList Find(string langName)
  {
    // Resources.Load returns null when no asset exists at PATH plus the name, e.g.
    // CLUI/Tools/Localize/LanguageList/Japanese; the error is logged but null still goes back to
    // the caller.
    CLLanguageList list = Resources.Load<CLLanguageList>(PATH + langName);
    if (list == null) {
      Debug.LogError(PATH + langName + " not found");
    }
    return list;
  }

  public void Register(string key,string text)
  {
    _languageList.Add(key,text);
  }

  public void SetLanguageName(string name)
  {
    _langName = name;
  }

  public string GetLocalizedText(string key)
  {
    if( _languageList.ContainsKey(key) == false )
    {
      return key;
    }
    return _languageList[key];
  }

  public int GetCount()
  {
    return _languageList.Count;
  }

  [Serializable]
  class StringEntry : SerializableGenericDictionayEntry<string,string> {}
  
  [Serializable]
  class StringDictionary : SerializableDictionay<string,string,StringEntry> {}
}
