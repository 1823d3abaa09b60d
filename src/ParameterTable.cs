/*
 * Global gameplay tuning asset: BPM change multipliers and note judgement time windows. The
 * Instance property loads it from Resources once and caches it. If the asset is missing, a blank
 * instance with the field defaults below is used instead.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/Create ParameterTable", fileName = "ParameterTable")]
public class ParameterTable : ScriptableObject
{
	// ScriptableObjectインスタンスを保持するための静的変数(シングルトンパターン)
	private static ParameterTable s_instance;

	// ScriptableObjectのフォルダパス
	// ※protect修飾子はつけない
	private static readonly string RESOURCE_PATH = "ParameterTable";



	/// <summary>
	/// フレーム管理用。値が初期化されていなければ、ここがfalseのままになる。
	/// </summary>
	[Header("値が初期化されていないか確認するフラグ")]
    public bool isEdited = false;

    // ★BPM毎
    // BPM変化時の変化倍率

    [Space(15)]
    [Header("BPM変化時の変化倍率")]
    public float bpmNomalRate = 1;
    /// <summary>
    /// These are relative to the normal rate of 1: the speed doubles on a BPM rise and halves on a
    /// drop.
    /// </summary>
    public float bpmUpRate = 2;
    public float bpmDownRate = 0.5f;

    [Space(15)]
    [Header("判定時間")]
    public float tapNotePerfectMarginTime = 0.1f;
    /// <summary>
    /// The windows grow from Perfect to Miss: 0.1, 0.15, 0.175, 0.2.
    /// </summary>
    public float tapNoteGreatMarginTime = 0.15f;
    public float tapNoteBadMarginTime = 0.175f;
    public float tapNoteMissMarginTime = 0.2f;



    public static ParameterTable Instance
    {
        get
        {
            // シングルトンインスタンスが未作成の場合はScriptableObjectを作成する
            // "new"演算子ではScriptableObjectインスタンスを作成できないため、以下のメソッドを使用する。
            if (s_instance == null)
            {
                var asset = Resources.Load(RESOURCE_PATH) as ParameterTable;
                if (asset == null)
                {
                    asset = CreateInstance<ParameterTable>();
                }
                s_instance = asset;
            }

            return s_instance;
        }
    }

    /// <summary>
    /// インスペクターで値が更新された際に呼ばれる
    /// </summary>
    private void OnValidate()
    {
    }
}
