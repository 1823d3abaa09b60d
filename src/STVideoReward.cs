using UnityEngine;

/// <summary>
/// 定時報酬
/// </summary>
public class STVideoReward : STSuperReward
{
    // テーブル名
    public static readonly string TABLE_NAME = "each_time_video_reward_table";

    // 時間
    private int _time;
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">TableId</param>
    /// <param name="time">報酬解放時刻（時）</param>
    public STVideoReward(int id, int time) : base(id)
    {
        // Hour of the day, counted from midnight, at which this reward unlocks.
        _time = time;
    }

    /*プロパティ*/
    /// <summary>
    /// 報酬解放時刻（時）
    /// </summary>
    public int time
    {
        get { return _time; }
    }
}
