using UnityEngine;

/// <summary>
/// プレイ報酬
/// </summary>
public class STPlayReward : STSuperReward
{
    // テーブル名
    public static readonly string TABLE_NAME = "play_reward_table";

    // 再生回数
    private int _count;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">TableId</param>
    /// <param name="count">必要実行回数</param>
    public STPlayReward(int id, int count) : base(id)
    {
        // Number of plays needed to earn this reward.
        _count = count;
    }

    /*プロパティ*/
    /// <summary>
    /// 再生可能回数
    /// </summary>
    public int count
    {
        get { return _count; }
    }
}
