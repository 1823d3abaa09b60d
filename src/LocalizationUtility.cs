/*
 * Maps the device's system language to a LocalizationConstants language type. Any language other
 * than Japanese, Simplified Chinese, Traditional Chinese or Korean falls back to English.
 */
using UnityEngine;

public class LocalizationUtility : MonoBehaviour
{

    public static string GetLannguageType()
    {
        // This starting value is always overwritten by one of the branches below.
        string lang = "ENGLISH";

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            lang = LocalizationConstants.TYPE_JAPANESE;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            lang = LocalizationConstants.TYPE_CHINESE_SIMPLIFIED;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            lang = LocalizationConstants.TYPE_CHINESE_TRADITIONAL;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            lang = LocalizationConstants.TYPE_KOREAN;
        }
        else
        {
            lang = LocalizationConstants.TYPE_ENGLISH;
        }

        return lang;
    }
}
