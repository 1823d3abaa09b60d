using System.Globalization;
using UnityEngine;

/// <summary>
/// Device settings that Application.systemLanguage does not tell apart.
/// </summary>
public static class ComManager
{
	/// <summary>
	/// The system language with Chinese split by script: simplified for zh-Hans, zh-CN and zh-SG,
	/// traditional for the other Chinese cultures. Other languages come from Application.
	/// </summary>
	public static SystemLanguage GetSystemLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		if (culture.TwoLetterISOLanguageName == "zh")
		{
			string name = culture.Name;
			if (name.StartsWith("zh-Hans") || name == "zh-CN" || name == "zh-SG")
			{
				return SystemLanguage.ChineseSimplified;
			}
			return SystemLanguage.ChineseTraditional;
		}
		return Application.systemLanguage;
	}
}
