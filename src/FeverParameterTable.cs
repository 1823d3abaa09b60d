/*
 * Per-song asset that stores, for each difficulty, how many notes the fever preparation phase and
 * the fever phase take. GetInstance loads the table named after the current play data's music file
 * and caches it in a static field. ResetInstance drops that cache, so the next call loads the
 * table for whichever song is current at that time.
 */
using UnityEngine;

/// <summary>
/// フィーバー発動に必要なノーツ数を管理する
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/Create FeverParameterTable", fileName = "FeverParameterTable")]
public class FeverParameterTable : ScriptableObject
{
	// ScriptableObjectインスタンスを保持するための静的変数(シングルトンパターン)
	private static FeverParameterTable s_instance;

    // ScriptableObjectのフォルダパス
    // ※protect修飾子はつけない
    private static readonly string RESOURCE_PATH = "FeverParameterTableList/";


	/// <summary>
	/// フレーム管理用。値が初期化されていなければ、ここがfalseのままになる。
	/// </summary>
	[Header("値が初期化されていないか確認するフラグ")]
    public bool isEdited = false;

    [Space(15)]
    [Header("ExHard")]
    [Header("フィーバー準備中のノーツ数")]
    public int exFeverPrepareNotesCount;
    [Header("フィーバー中のノーツ数")]
    public int exFeverNotesCount;

    [Space(15)]
    [Header("Special")]
    [Header("フィーバー準備中のノーツ数")]
    public int sFeverPrepareNotesCount;
    [Header("フィーバー中のノーツ数")]
    public int sFeverNotesCount;
    
    [Space(15)]
    [Header("楽曲名(※必須項目ではありません)")]
    public string musicName = string.Empty;

    [Space(15)]
    [Header("Hard")]
    [Header("フィーバー準備中のノーツ数")]
    public int hFeverPrepareNotesCount = 50;
    [Header("フィーバー中のノーツ数")]
    public int hFeverNotesCount = 60;

    [Space(15)]
    [Header("Normal")]
    [Header("フィーバー準備中のノーツ数")]
    public int nFeverPrepareNotesCount = 20;
    [Header("フィーバー中のノーツ数")]
    public int nFeverNotesCount = 40;

    [Space(15)]
    [Header("Easy")]
    [Header("フィーバー準備中のノーツ数")]
    public int eFeverPrepareNotesCount = 10;
    [Header("フィーバー中のノーツ数")]
    public int eFeverNotesCount = 30;
    
    public static FeverParameterTable GetInstance()
    {

        // シングルトンインスタンスが未作成の場合はScriptableObjectを作成する
        // "new"演算子ではScriptableObjectインスタンスを作成できないため、以下のメソッドを使用する。
        if (s_instance == null)
        {
            // Requires STPlayDataManager's current play data and its music to be set before the
            // first call.
            string resourceFilePath = RESOURCE_PATH + STPlayDataManager.instance.currentPlayData.music.filename;
            FeverParameterTable feverTable = Resources.Load(resourceFilePath) as FeverParameterTable;
            if(feverTable == null) {
                Debug.LogError("[WARNING] Not found. path = " + resourceFilePath);
                // A missing asset is logged and replaced by a blank instance, so the method
                // returns a table with the field defaults instead of null.
                feverTable = ScriptableObject.CreateInstance<FeverParameterTable>();
            }
            s_instance = feverTable;
        }

        return s_instance;
    }


    /// <summary>
    /// シングルトンを手動で消すためのメソッド楽
    /// 楽曲セレクト画面後の補充ループ中にそのまま値を使い続けるために使用している。
    /// インスタンス == nullの場合は後処理スキップ
    /// </summary>
    public static void ResetInstance()
    {
        // シングルトンインスタンスが未作成の場合はスキップ
        if (s_instance != null)
        {
            // Without this reset, GetInstance keeps returning the previous song's table.
            s_instance = null;
        }
    }



    /// <summary>
    /// インスペクターで値が更新された際に呼ばれる
    /// </summary>
    void OnValidate()
    {
    }
}
