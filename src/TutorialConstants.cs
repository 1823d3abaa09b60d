using UnityEngine;
using System.Collections.Generic;

public class TutorialConstants
{

	/// <summary>
	/// 「プレイ画面に移行する前」のソース
	/// </summary>
	public enum FromScene
	{
		List,	//リストシーンから
		Option,	//その他から
	}

	/// <summary>
	/// Static field, so it keeps the last source scene until reassigned; by default it is List (0).
	/// </summary>
	public static FromScene s_fromScene;


	/// <summary>
	/// チュートリアルモデルを用意しておく
	/// </summary>
	public static readonly TutorialModel TUTORIAL_SINGLE	= new TutorialModel((int)NoteType.SINGLE   , "SingleNote", "LOCALAZATION_TUTORIAL_1", "Tap."); //シングルノーツ

    /// <summary>
    /// These fields come before the NoteType enum in the file, but an enum cast is a compile-time
    /// constant, so order does not matter here.
    /// </summary>
    public static readonly TutorialModel TUTORIAL_DOUBLE 	= new TutorialModel((int)NoteType.DOUBLE   , "DoubleNote", "LOCALAZATION_TUTORIAL_2", "Same time tap."); //ダブルノーツ

    public static readonly TutorialModel TUTORIAL_FLICK  	= new TutorialModel((int)NoteType.FLICK    , "FlickNote", "LOCALAZATION_TUTORIAL_3", "Flick to arrow direction."); //フリックノーツ

    public static readonly TutorialModel TUTORIAL_HOLD   	= new TutorialModel((int)NoteType.HOLD     , "HoldNote", "LOCALAZATION_TUTORIAL_4", "Long tap and move to chained note."); //ホールドノーツ

    public static readonly TutorialModel TUTORIAL_SCRATCH 	= new TutorialModel((int)NoteType.SCRATCH  , "ScratchNote", "LOCALAZATION_TUTORIAL_5", "Long tap and slide."); //アルカディアスクラッチ

    /// <summary>
    /// Tutorial speed
    /// </summary>
    public static readonly int TUTORIAL_SPEED = 5;

    /// <summary>
    /// BGM BPM値
    /// </summary>
    public static readonly float TUTORIAL_BGM_BPM = 94f;

    /// <summary>
    /// The tutoril BGM length. 21s = [Single][Double][Flick][Hold][Scratch] * 4 @5 speed
    /// </summary>
    public static readonly float TUTORIAL_BGM_LENGTH = 21f;

    /// <summary>
    /// チュートリアルの長さ
    /// </summary>
	public static readonly int TUTORIAL_LENGTH = 5;

	/// <summary>
	/// ノート生成時の引数名
	/// </summary>
	public enum NoteType
	{
		/// <summary>
		/// These values match the NOTE_PREFAB_PATH indices 0 through 4, and TUTORIAL_LENGTH of 5
		/// equals the member count.
		/// </summary>
		SINGLE = 0,	//シングルノーツだよ！
		DOUBLE = 1,	//ダブルノーツだよ！
		FLICK  = 2,	//フリックノーツだよ！
		HOLD   = 3,	//ホールードノーツだよ！
		SCRATCH= 4,	//アルカディアスクラッチー！
	}

	/// <summary>
	/// プレハブにアクセスするときのパス
	/// </summary>
	public static readonly string NOTE_RESOURCES_PATH = "Prefabs/TutorialScene/Tutorial";

	/// <summary>
	/// 種類ごとのプレハブの名前
	/// </summary>
	public static readonly string[] NOTE_PREFAB_PATH =
	{
		"SingleNote",		// TutorialModelsにいれるインデックス 0
		"DoubleNote",		// TutorialModelsにいれるインデックス 1
		"FlickNote",		// TutorialModelsにいれるインデックス 2
		"HolStartNote",		// TutorialModelsにいれるインデックス 3
		"HoldEndNote"		// TutorialModelsにいれるインデックス 4
	};
    /// <summary>
    /// 説明テキストがフェードインして表示したり、消えたりするアニメーションにかかる時間
    /// </summary>
    public static readonly float DESCRIPTIONPANEL_FADETIME = 0.5f;
    /// <summary>
    /// 説明テキストを表示している時間
    /// </summary>
    public static readonly float DESCRIPTIONPANEL_OPERATIONTIME = 1.0f;

}
