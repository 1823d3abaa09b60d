/*
 * Tracks a user's claim on one timed video reward. CanReceive looks the reward up in the reward
 * master and checks whether today's unlock time has passed; GetTargetTime builds that time from
 * the reward's hour. CanReceive neither reads nor changes the stored canReceive flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// プレイヤー報酬
/// 定時報酬
/// </summary>
public class STUserVideoReward : STUserSuperReward
{
    /*コンポーネント*/
    // ビデオ報酬ID
    private int _videoRewardId;
    // 報酬アイテムIDリスト
    private List<int> _rewardItemIdList = new List<int>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="videoRewardId">ビデオ報酬Id</param>
    /// <param name="isReceived">受け取り済み</param>
    /// <param name="canReceive">報酬獲得可能フラグ</param>
    public STUserVideoReward(int videoRewardId, bool isReceived, bool canReceive)
        : base(isReceived, canReceive)
    {
        _videoRewardId = videoRewardId;
    }

    /*プロパティ*/
    /// <summary>
    /// ビデオ報酬Idを返す
    /// </summary>
    /// <value>ビデオ報酬Id</value>
    public int videoRewardId
    {
        get { return _videoRewardId; }
    }


    /// <summary>
    /// ビデオ報酬のアイテムIDリスト
    /// </summary>
    public List<int> rewardItemIdList
    {
        get { return _rewardItemIdList; }
    }

    public void AddItemCountId(int id)
    {
        _rewardItemIdList.Add(id);
    }

    /// <summary>
    /// 定時報酬のロックが解除されているかどうか
    /// </summary>
    /// <returns></returns>
    public bool CanReceive()
    {
        STVideoReward votedVideoReward = STModelManager<STRewardMaster>.instance.FindVideoReward(videoRewardId);
        if (votedVideoReward == null)
        {
            // An unknown reward id is treated as locked.
            return false;
        }

        DateTime targetTime = GetTargetTime(votedVideoReward.time);
        return STTimeHelper.IsPast(targetTime);
    }

    /// <summary>
    /// 与えられた時刻の「00:00:00」からの経過をもとに、現在日時の00:00を基準として目標とする時刻を得る
    /// </summary>
    /// <param name="hour">「00:00:00」からの経過時間</param>
    /// <returns></returns>
    public static DateTime GetTargetTime(int hour)
    {
        DateTime now = STTimeHelper.GetNow();
        // Subtracting the hour, minute and second rolls the current time back to 00:00:00 of the
        // same day, so 14:35:20 becomes 00:00:00.
        now = now.AddHours(-now.Hour);
        now = now.AddMinutes(-now.Minute);
        now = now.AddSeconds(-now.Second);
        // An hour of 8 gives 08:00 today; 24 or more rolls into the following day through
        // AddHours.
        DateTime targetTime = now.AddHours(hour);

        return targetTime;
    }
}
