/*
 * Holds five language identifier strings; each value equals its field name without the TYPE_
 * prefix.
 */
using UnityEngine;

public class LocalizationConstants {
	public static readonly string TYPE_JAPANESE = "JAPANESE"; // 日本語
	public static readonly string TYPE_CHINESE_SIMPLIFIED = "CHINESE_SIMPLIFIED"; // 中国簡体
	public static readonly string TYPE_CHINESE_TRADITIONAL = "CHINESE_TRADITIONAL"; // 中国繁体
	public static readonly string TYPE_KOREAN = "KOREAN"; // 韓国語
	public static readonly string TYPE_ENGLISH = "ENGLISH"; // 英語
}
