/*
 * Lazily created singleton that holds the current language table and forwards text lookups to it.
 * It starts with the Japanese table; SetLanguage swaps both the name and the table, and lookups
 * return the key unchanged when no table is loaded.
 */
using UnityEngine;

public class CLLanguageManager {
  private static CLLanguageManager _instance;
  private CLLanguageList languageList;
  private string _language = "Japanese";

  public CLLanguageManager()
  {
    languageList = CLLanguageList.Find("Japanese");
  }

  public string language
  {
    get
    {
      return _language;
    }
  }

  public static CLLanguageManager Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new CLLanguageManager();
      }
      return _instance;
    }
  }

  [System.Obsolete("Use CLLanguageManager.Instance instead.")]
  public static CLLanguageManager GetInstance()
  {
    if (_instance == null)
    {
      _instance = new CLLanguageManager();
    }

    return _instance;
  }

  public void SetLanguage(string languageListName)
  {
    // The name is stored even if Find returns null, so language can report a language whose table
    // failed to load.
    _language = languageListName;
    languageList = CLLanguageList.Find(languageListName);
  }

  public string GetLocalizedText(string key)
  {
    if (languageList == null)
    {
      Debug.LogError("GetLocalizedText : languageList is null.");
      return key;
    }
    return languageList.GetLocalizedText(key);
  }
}
