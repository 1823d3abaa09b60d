using UnityEngine;

/// <summary>
/// ログイン報酬
/// </summary>
public class STLoginReward : STSuperReward
{
    // テーブル名
    public static readonly string TABLE_NAME = "login_reward_table";

    // 必要日数
    private int _day;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">Table Id</param>
    /// <param name="day">必要日数</param>
	public STLoginReward(int id, int day) : base(id)
    {
        // Number of login days needed to earn this reward.
        _day = day;
    }

    /*プロパティ*/
    /// <summary>
    /// ログイン可能日数
    /// </summary>
    public int day
    {
        get { return _day; }
    }
}
