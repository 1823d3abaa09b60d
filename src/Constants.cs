/// <summary>
/// Shared static values: a save key, language keys with a matching language code for each, and text
/// length limits. The fields are static but not readonly, so any code can reassign them at runtime.
/// </summary>
public class Constants
{
	// ローカルスコアセーブのキー
	public static string SCORE_LEVEL = "Level";

	// 言語設定のキー
	public static string LANGUAGE_JAPANESE = "Japanese";
	public static string LANGUAGE_KOREAN = "Korean";
	public static string LANGUAGE_CHINESE_SI     = "ChineseSimplified";
	public static string LANGUAGE_CHINESE_TR     = "ChineseTraditional";
	public static string LANGUAGE_ENGLISH = "English";

	// 言語設定のコード
	public static string LANGUAGE_CODE_JAPANESE = "ja";
	public static string LANGUAGE_CODE_KOREAN = "ko";
	public static string LANGUAGE_CODE_CHINESE_SI     = "zh-hans";
	public static string LANGUAGE_CODE_CHINESE_TR     = "zh-hant";
	public static string LANGUAGE_CODE_ENGLISH = "en";

	public static int MAX_NICKNAME_LENGTH = 10;
	public static int MAX_SHORT_DESCRIPTION_LENGTH = 20;
}
