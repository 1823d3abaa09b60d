/*
 * Stores rewards in one inner map per RewardType, keyed by reward id and all held as
 * STSuperReward. InitRewardList must run first to create the buckets; until then the register
 * methods, the typed finders and the two map getters throw on the missing key, while FindReward
 * returns null. Overloads of RegisterReward pick the bucket from the argument's compile-time type,
 * and the typed Find methods cast back from that same bucket.
 */
using System.Collections.Generic;

public class STRewardMaster : STModelManager<STRewardMaster> {

    private Dictionary<int, Dictionary<int, STSuperReward>> _rewardList = new Dictionary<int, Dictionary<int, STSuperReward>>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    // ゲッター
    public Dictionary<int, STSuperReward> loginRewardMap { get { return _rewardList[(int)STRewardConstants.RewardType.LOGIN]; } }
    public Dictionary<int, STSuperReward> videoRewardMap { get { return _rewardList[(int)STRewardConstants.RewardType.VIDEO]; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void Clear()
    {
        // Empties every bucket but leaves the buckets, so registering can continue without another
        // InitRewardList.
        foreach (var list in _rewardList.Values)
        {
            list.Clear();
        }
    }

    public void InitRewardList()
    {
        // Creates buckets 0 to MAX_REWARD_TYPE - 1, which assumes the RewardType values are
        // consecutive from 0.
        _rewardList.Clear();
        for (int i = 0; i < (int)STRewardConstants.RewardType.MAX_REWARD_TYPE; ++i)
        {
            // Add would throw on a duplicate key; the Clear above prevents that on a second call.
            _rewardList.Add(i, new Dictionary<int, STSuperReward>());
        }
    }

    /// <summary>
    /// プレイ報酬を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterReward(STPlayReward reward, bool isOverride)
    {
        return Register(_rewardList[(int)STRewardConstants.RewardType.PLAY], reward.id, reward, isOverride);
    }

    /// <summary>
    /// ログイン報酬を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterReward(STLoginReward reward, bool isOverride)
    {
        return Register(_rewardList[(int)STRewardConstants.RewardType.LOGIN], reward.id, reward, isOverride);
    }

    /// <summary>
    /// 動画報酬を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterReward(STVideoReward reward, bool isOverride)
    {
        return Register(_rewardList[(int)STRewardConstants.RewardType.VIDEO], reward.id, reward, isOverride);
    }

    /// <summary>
    /// IDによるプレイ報酬取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STPlayReward FindPlayReward(int id)
    {
        return (STPlayReward)FindByKey(_rewardList[(int)STRewardConstants.RewardType.PLAY], id);
    }

    /// <summary>
    /// IDによるログイン報酬取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STLoginReward FindLoginReward(int id)
    {
        return (STLoginReward)FindByKey(_rewardList[(int)STRewardConstants.RewardType.LOGIN], id);
    }

    /// <summary>
    /// IDによる動画報酬取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STVideoReward FindVideoReward(int id)
    {
        return (STVideoReward)FindByKey(_rewardList[(int)STRewardConstants.RewardType.VIDEO], id);
    }

    public STVideoReward FindNextVideoReward()
    {
        STVideoReward min = null;
        STVideoReward rememberMin = null;
        // Returns null when InitRewardList has not run, instead of throwing at the indexer below.
        if (_rewardList.Count == 0) { return null; }
        // Finds the smallest time greater than the current hour; if there is none, it wraps to the
        // smallest time overall. Example: with times 9, 13 and 20, hour 14 gives 20 and hour 21
        // gives 9. An empty video bucket gives null.
        foreach (STVideoReward video in _rewardList[(int)STRewardConstants.RewardType.VIDEO].Values)
        {
            if (rememberMin == null || rememberMin.time > video.time)
            {
                rememberMin = video;
            }
            // time is compared with the hour of STTimeHelper.GetNow(), which is read again for
            // each entry; a time equal to the current hour counts as past.
            if (video.time <= STTimeHelper.GetNow().Hour)
            {
                continue;
            }
            if( min == null || min.time > video.time)
            {
                min = video;
            }
        }

        return min != null ? min : rememberMin;
    }

    /// <summary>
    /// タイプとIDで報酬を取得
    /// </summary>
    /// <param name="type">リワードタイプ</param>
    /// <param name="id">報酬マスタID</param>
    /// <returns></returns>
    public STSuperReward FindReward(STRewardConstants.RewardType type, int id)
    {
        // 存在しないタイプだったらnullを返す
        if (!_rewardList.ContainsKey((int)type))
        {
            return null;
        }

        return FindByKey(_rewardList[(int)type], id);
    }

    /// <summary>
    /// 日付からログイン報酬を取得
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public STLoginReward FindLoginRewardByDay(int day)
    {
        // Linear scan returning the first login reward whose day matches. With repeated days the
        // result follows dictionary order, and no match gives null.
        foreach (STLoginReward reward in _rewardList[(int)STRewardConstants.RewardType.LOGIN].Values)
        {
            if (day == reward.day)
            {
                return reward;
            }
        }

        return null;
    }
}
