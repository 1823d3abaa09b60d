/*
 * Holds ten scene names, each the PascalCase form of its field name. Code that loads scenes by
 * name needs these strings to match the scene names exactly.
 */
using UnityEngine;

/// <summary>
/// シーンの名前を管理するクラス
/// </summary>
public class SceneNameConstants
{
	public static readonly string START_SCENE = "StartScene";
	public static readonly string LIST_SCENE = "ListScene";
	public static readonly string GAME_SCENE = "GameScene";
	public static readonly string RESULT_SCENE = "ResultScene";
	public static readonly string CREDIT_SCENE = "CreditScene";
	public static readonly string TUTORIAL_SCENE = "TutorialScene";
	public static readonly string STORE_SCENE = "StoreScene";
	public static readonly string NETWORK_CONNECTION_SCENE = "NetworkConnectionScene";
	public static readonly string JUDGE_ADJUST_SCENE = "JudgeAdjustScene";
	public static readonly string CUESHEET_LOADER_SCENE = "CueSheetLoaderScene";
}
