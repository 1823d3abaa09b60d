/*
 * Holds mission master data in two shapes. Flat id-keyed maps hold daily missions, normal
 * missions, mission conditions, enforce-complete costs, rewards and normal mission groups. A
 * nested map files typed conditions into one inner map per MissionConditionType. The nested map
 * has no buckets until InitConditionList creates them, so that call must come before any typed
 * condition is registered or looked up; otherwise the bucket indexer throws KeyNotFoundException.
 * Each typed Register method writes into its fixed bucket, and the matching Find method reads the
 * same bucket and casts the result back to the concrete condition type.
 */
using System.Collections.Generic;

public class STMissionMaster : STModelManager<STMissionMaster>
{
    private Dictionary<int, STDailyMission> _dailyMissionList = new Dictionary<int, STDailyMission>();
    private Dictionary<int, STNormalMission> _normalMissionList = new Dictionary<int, STNormalMission>();
    /// <summary>
    /// The outer key is a MissionConditionType value cast to int, and the inner key is the
    /// condition's id. It has no public getter, so values reach it through the typed Register
    /// methods below.
    /// </summary>
    private Dictionary<int, Dictionary<int, STSuperMissionCondition>> _missionConditions = new Dictionary<int, Dictionary<int, STSuperMissionCondition>>();
    /// <summary>
    /// Separate from _missionConditions: entries here are STMissionCondition records, cleared by
    /// ClearMissionConditions and not by ClearConditions.
    /// </summary>
    private Dictionary<int, STMissionCondition> _missionConditionList = new Dictionary<int, STMissionCondition>();
    private Dictionary<int, STDailyMissionEnforceCompleteCost> _missionEnforceCompleteCosts = new Dictionary<int, STDailyMissionEnforceCompleteCost>();
    /// <summary>
    /// Normal and daily mission rewards are kept in separate maps, each with its own clear,
    /// register and find methods, so an id may repeat across them.
    /// </summary>
    private Dictionary<int, STNormalMissionReward> _normalMissionRewards = new Dictionary<int, STNormalMissionReward>();
    private Dictionary<int, STDailyMissionReward> _dailyMissionRewards = new Dictionary<int, STDailyMissionReward>();
    private Dictionary<int, STNormalMissionGroup> _normalMissionGroupList = new Dictionary<int, STNormalMissionGroup>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    // ゲッター
    /// <summary>
    /// デイリーミッションリスト
    /// </summary>
    public Dictionary<int, STDailyMission> dailyMissionList { get { return _dailyMissionList; } }
    /// <summary>
    /// ノーマルミッションリスト
    /// </summary>
    public Dictionary<int, STNormalMission> normalMissionList { get { return _normalMissionList; } }
    /// <summary>
    /// ミッションコンディションリスト
    /// </summary>
    public Dictionary<int, STMissionCondition> missionConditionList { get { return _missionConditionList; } }

    /// <summary>
    /// ミッション強制完了コストリスト
    /// </summary>
    public Dictionary<int, STDailyMissionEnforceCompleteCost> missionEnforceCompleteCosts { get { return _missionEnforceCompleteCosts; } }

    /// <summary>
    /// ノーマルミッション報酬リスト
    /// </summary>
    public Dictionary<int, STNormalMissionReward> normalMissionRewards { get { return _normalMissionRewards; } }

    /// <summary>
    /// デイリーミッション報酬リスト
    /// </summary>
    public Dictionary<int, STDailyMissionReward> dailyMissionRewards { get { return _dailyMissionRewards; } }

    /// <summary>
    /// ノーマルミッショングループリスト
    /// </summary>
    public Dictionary<int, STNormalMissionGroup> normalMissionGroupList { get { return _normalMissionGroupList; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    /// <summary>
    /// デイリーミッションデータをクリア
    /// </summary>
    public void ClearDailyMissions()
    {
        // Empties only the daily mission map; their rewards, costs and conditions are cleared by
        // their own methods.
        _dailyMissionList.Clear();
    }

    /// <summary>
    /// ノーマルミッションデータをクリア
    /// </summary>
    public void ClearNormalMissions()
    {
        _normalMissionList.Clear();
    }

    /// <summary>
    /// ミッション達成条件をクリア
    /// </summary>
    public void ClearConditions()
    {
        // Empties each bucket but keeps the buckets themselves, so registering typed conditions
        // afterwards works without calling InitConditionList again. This does not touch
        // _missionConditionList.
        foreach (var cond in _missionConditions.Values)
        {
            cond.Clear();
        }
    }

    /// <summary>
    /// ミッション条件をクリア
    /// </summary>
    public void ClearMissionConditions()
    {
        _missionConditionList.Clear();
    }

    /// <summary>
    /// ミッション強制完了コストをクリア
    /// </summary>
    public void ClearEnforceCompleteCost()
    {
        _missionEnforceCompleteCosts.Clear();
    }

    /// <summary>
    /// ノーマルミッション報酬をクリア
    /// </summary>
    public void ClearNormalMissionRewards()
    {
        _normalMissionRewards.Clear();
    }

    /// <summary>
    /// デイリーミッション報酬をクリア
    /// </summary>
    public void ClearDailyMissionRewards()
    {
        _dailyMissionRewards.Clear();
    }

    /// <summary>
    /// ノーマルミッショングループをクリア
    /// </summary>
    public void ClearNormalMissionGroup()
    {
        _normalMissionGroupList.Clear();
    }

    /// <summary>
    /// デイリーミッション情報を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterDailyMission(STDailyMission mission, bool isOverride)
    {
        // The key comes from mission.id; isOverride and the returned flag are handed through to
        // the base Register unchanged.
        return Register<int, STDailyMission>(_dailyMissionList, mission.id, mission, isOverride);
    }

    /// <summary>
    /// 通常ミッション情報を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterNormalMission(STNormalMission mission, bool isOverride)
    {
        return Register<int, STNormalMission>(_normalMissionList, mission.id, mission, isOverride);
    }

    /// <summary>
    /// ミッション条件リストを初期化
    /// </summary>
    public void InitConditionList()
    {
        // Clearing first drops any earlier buckets and their conditions, so calling this again
        // starts every type empty instead of throwing on Add with an existing key.
        _missionConditions.Clear();
        // Creates buckets 0 to Length - 1, treating MissionConditionType.Length as the count of
        // types; a type whose int value is Length or more has no bucket. For example, if Length
        // were 3, keys 0, 1 and 2 would exist.
        for (int i = 0; i < (int)MissionConditionType.Length; i++)
        {
            // Each bucket is a fresh, empty dictionary, so no type shares storage with another.
            _missionConditions.Add(i, new Dictionary<int, STSuperMissionCondition>());
        }
    }

    /// <summary>
    /// ミッション条件を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterMissionCondition(STMissionCondition missionCondition, bool isOverride)
    {
        // Goes to the flat _missionConditionList, not to any typed bucket.
        return Register<int, STMissionCondition>(_missionConditionList, missionCondition.id, missionCondition, isOverride);
    }

    /// <summary>
    /// ミッション強制完了コストを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterMissionEnforceCompleteCost(STDailyMissionEnforceCompleteCost enforceCompleteCost, bool isOverride)
    {
        // Keyed by enforceCompleteCost.id; the mission level is searched separately by
        // FindMissionEnforceCompleteCostByMissionLevel.
        return Register<int, STDailyMissionEnforceCompleteCost>(_missionEnforceCompleteCosts, enforceCompleteCost.id, enforceCompleteCost, isOverride);
    }

    /// <summary>
    /// ノーマルミッショングループを登録する
    /// </summary>
    /// <param name="normalMissionGroup"></param>
    /// <param name="isOverride"></param>
    /// <returns></returns>
    public bool RegisterNormalMissionGroup(STNormalMissionGroup normalMissionGroup, bool isOverride)
    {
        return Register<int, STNormalMissionGroup>(_normalMissionGroupList, normalMissionGroup.id, normalMissionGroup, isOverride);
    }

    /// <summary>
    /// ノーマルミッション報酬情報を登録する
    /// </summary>
    /// <returns></returns>
    public bool RegisterNormalMissionReward(STNormalMissionReward normalMissionReward, bool isOverride)
    {
        return Register<int, STNormalMissionReward>(_normalMissionRewards, normalMissionReward.id, normalMissionReward, isOverride);
    }

    /// <summary>
    /// デイリーミッション報酬情報を登録する
    /// </summary>
    /// <returns></returns>
    public bool RegisterDailyMissionReward(STDailyMissionReward dailyMissionReward, bool isOverride)
    {
        return Register<int, STDailyMissionReward>(_dailyMissionRewards, dailyMissionReward.id, dailyMissionReward, isOverride);
    }

    /// <summary>
    /// IDによるデイリーミッション情報取得
    /// </summary>
    /// <param name="missionId">ミッションID</param>
    /// <returns></returns>
    public STDailyMission FindDailyMissionById(int missionId)
    {
        return FindByKey<int, STDailyMission>(_dailyMissionList, missionId);
    }

    /// <summary>
    /// IDによるノーマルミッション情報取得
    /// </summary>
    /// <param name="missionId">ミッションID</param>
    /// <returns></returns>
    public STNormalMission FindNormalMissionById(int missionId)
    {
        return FindByKey<int, STNormalMission>(_normalMissionList, missionId);
    }

    /// <summary>
    /// IDによるミッション情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STMissionCondition FindMissionConditionById(int conditionId)
    {
        // Reads the flat _missionConditionList, not the typed buckets; use FindMissionCondition
        // for those.
        return FindByKey<int, STMissionCondition>(_missionConditionList, conditionId);
    }

    /// <summary>
    /// IDによるミッション強制完了コスト情報取得
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    public STDailyMissionEnforceCompleteCost FindMissionEnforceCompleteCostById(int id)
    {
        // Looks up by the cost record's own id; to search by mission level, use
        // FindMissionEnforceCompleteCostByMissionLevel.
        return FindByKey<int, STDailyMissionEnforceCompleteCost>(_missionEnforceCompleteCosts, id);
    }

    /// <summary>
    /// ミッションレベルによるミッション強制完了コスト情報取得
    /// </summary>
    /// <param name="level">ミッションレベル</param>
    /// <returns></returns>
    public STDailyMissionEnforceCompleteCost FindMissionEnforceCompleteCostByMissionLevel(int level)
    {
        // The values are copied into a new list and scanned in the dictionary's enumeration order.
        // The first cost whose missionLevel equals level wins, so with duplicate levels the one
        // returned depends on that order. No match returns null.
        var costList = new List<STDailyMissionEnforceCompleteCost>(_missionEnforceCompleteCosts.Values);

        foreach (var cost in costList)
        {
            // Equality only: no nearest or fallback level is chosen when the exact level is
            // absent.
            if (cost.missionLevel == level)
            {
                return cost;
            }
        }
        return null;
    }

    /// <summary>
    /// ノーマルミッション報酬情報取得
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    public STNormalMissionReward FindNormalMissionRewardById(int id)
    {
        return FindByKey<int, STNormalMissionReward>(_normalMissionRewards, id);
    }

    /// <summary>
    /// デイリーミッション報酬情報取得
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    public STDailyMissionReward FindDailyMissionRewardById(int id)
    {
        return FindByKey<int, STDailyMissionReward>(_dailyMissionRewards, id);
    }

    /// <summary>
    /// ノーマルミッショングループ情報取得
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    public STNormalMissionGroup FindNormalMissionGroupById(int id)
    {
        return FindByKey<int, STNormalMissionGroup>(_normalMissionGroupList, id);
    }

    /// <summary>
    /// スコアによるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterMusicScoreMissionCondition(STMusicScoreMissionCondition condition, bool isOverride)
    {
        // The condition is stored as STSuperMissionCondition in the MusicScore bucket, which
        // FindMusicScoreMissionCondition and FindMissionCondition read back.
        return Register<int, STSuperMissionCondition>(_missionConditions[(int)MissionConditionType.MusicScore], condition.id, condition, isOverride);
    }

    /// <summary>
    /// ノーツ消化数によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterNotesMissionCondition(STNotesMissionCondition condition, bool isOverride)
    {
        // Uses the Notes bucket; the condition's id only has to be unique within that bucket,
        // since each type has its own inner map.
        return Register<int, STSuperMissionCondition>(_missionConditions[(int)MissionConditionType.Notes], condition.id, condition, isOverride);
    }

    /// <summary>
    /// コンボ数によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterComboMissionCondition(STComboMissionCondition condition, bool isOverride)
    {
        // Combo conditions live in the Combo bucket; registering before InitConditionList throws,
        // because the bucket key does not exist yet.
        return Register<int, STSuperMissionCondition>(_missionConditions[(int)MissionConditionType.Combo], condition.id, condition, isOverride);
    }

    /// <summary>
    /// 達成フィーバー数によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterFeverMissionCondition(STFeverMissionCondition condition, bool isOverride)
    {
        // The generic arguments are inferred as int and STSuperMissionCondition from the bucket's
        // type, the same as the explicit form used above.
        return Register(_missionConditions[(int)MissionConditionType.Fever], condition.id, condition, isOverride);
    }


    /// <summary>
    /// スコアによるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterScoreMissionCondition(STScoreMissionCondition condition, bool isOverride)
    {
        // Score and MusicScore are separate buckets, so a condition registered here is not visible
        // to FindMusicScoreMissionCondition.
        return Register(_missionConditions[(int)MissionConditionType.Score], condition.id, condition, isOverride);
    }

    /// <summary>
    /// 入手系アイテムによるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterPossessionMissionCondition(STAcquiringItemMissionCondition condition, bool isOverride)
    {
        // The method name says Possession, but the bucket used is AcquiringItem;
        // FindPossessionMissionCondition reads the same bucket.
        return Register(_missionConditions[(int)MissionConditionType.AcquiringItem], condition.id, condition, isOverride);
    }

    /// <summary>
    /// 消費系アイテムによるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterConsumptionMissionCondition(STConsumptionMissionCondition condition, bool isOverride)
    {
        return Register(_missionConditions[(int)MissionConditionType.Consumption], condition.id, condition, isOverride);
    }

    /// <summary>
    /// キャラクター込みでのコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterCharacterMissionCondition(STCharacterMissionCondition condition, bool isOverride)
    {
        return Register(_missionConditions[(int)MissionConditionType.Character], condition.id, condition, isOverride);
    }

    /// <summary>
    /// 動画報酬系によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterVideoRewardMissionCondition(STVideoRewardMissionCondition condition, bool isOverride)
    {
        return Register(_missionConditions[(int)MissionConditionType.VideoReward], condition.id, condition, isOverride);
    }

    /// <summary>
    /// デイリーチャレンジプレイ数によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterDailyChallengePlayMissionCondition(STDailyChallengePlayMissionCondition condition, bool isOverride)
    {
        // DailyChallengePlay and DailyChallengeRanking are separate buckets, each with its own
        // typed finder below.
        return Register(_missionConditions[(int)MissionConditionType.DailyChallengePlay], condition.id, condition, isOverride);
    }

    /// <summary>
    /// デイリーチャレジ順位によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterDailyChallengeRankingMissionCondition(STDailyChallengeRankingMissionCondition condition, bool isOverride)
    {
        return Register(_missionConditions[(int)MissionConditionType.DailyChallengeRanking], condition.id, condition, isOverride);
    }

    /// <summary>
    /// 到達のプレイヤーランクによるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterPlayerRankMissionCondition(STPlayerRankMissionCondition condition, bool isOverride)
    {
        // Read it back with FindMissionCondition(MissionConditionType.AchievementPlayerRank, id).
        return Register(_missionConditions[(int)MissionConditionType.AchievementPlayerRank], condition.id, condition, isOverride);
    }

    /// <summary>
    /// ドライブ達成数によるミッションコンディション
    /// </summary>
    /// <param name="condition"></param>
    public bool RegisterClassMissionCondition(STClassMissionCondition condition, bool isOverride)
    {
        // Goes into the Class bucket; FindMissionCondition with MissionConditionType.Class reads
        // it back as the base type.
        return Register(_missionConditions[(int)MissionConditionType.Class], condition.id, condition, isOverride);
    }

    /// <summary>
    /// スコアによるミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STMusicScoreMissionCondition FindMusicScoreMissionCondition(int conditionId)
    {
        // A missing id gives null, which the cast passes through; a value of another type in this
        // bucket would make the cast throw InvalidCastException.
        return (STMusicScoreMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.MusicScore], conditionId);
    }

    /// <summary>
    /// ノーツ消化数によるミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STNotesMissionCondition FindNotesMissionCondition(int conditionId)
    {
        return (STNotesMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Notes], conditionId);
    }

    /// <summary>
    /// コンボ数によるミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STComboMissionCondition FindComboMissionCondition(int conditionId)
    {
        return (STComboMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Combo], conditionId);
    }

    /// <summary> 
    /// 達成フィーバー数によるミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STFeverMissionCondition FindFeverMissionCondition(int conditionId)
    {
        // For an id registered only in a different bucket this returns null, because lookups never
        // cross buckets.
        return (STFeverMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Fever], conditionId);
    }

    /// <summary>
    /// スコアのミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STScoreMissionCondition FindScoreMissionCondition(int conditionId)
    {
        return (STScoreMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Score], conditionId);
    }
    /// <summary>
    /// 取得アイテムのミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STAcquiringItemMissionCondition FindPossessionMissionCondition(int conditionId)
    {
        return (STAcquiringItemMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.AcquiringItem], conditionId);
    }
    /// <summary>
    /// 消費アイテムのミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STConsumptionMissionCondition FindConsumptionMissionCondition(int conditionId)
    {
        return (STConsumptionMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Consumption], conditionId);
    }
    /// <summary>
    /// キャラクター込みのミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STCharacterMissionCondition FindCharacterMissionCondition(int conditionId)
    {
        return (STCharacterMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.Character], conditionId);
    }

    /// <summary>
    /// 動画報酬系のミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STVideoRewardMissionCondition FindVideoRewardMissionCondition(int conditionId)
    {
        return (STVideoRewardMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.VideoReward], conditionId);
    }

    /// <summary>
    /// デイリーチャレンジプレイ数ミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STDailyChallengePlayMissionCondition FindDailyChallengePlayMissionCondition(int conditionId)
    {
        return (STDailyChallengePlayMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.DailyChallengePlay], conditionId);
    }

    /// <summary>
    /// デイリーチャレンジ順位ミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STDailyChallengeRankingMissionCondition FindDailyChallengeRankingMissionCondition(int conditionId)
    {
        return (STDailyChallengeRankingMissionCondition)FindByKey(_missionConditions[(int)MissionConditionType.DailyChallengeRanking], conditionId);
    }

    /// <summary>
    /// 条件タイプとミッションコンディションIDによるミッション条件情報取得
    /// </summary>
    /// <param name="conditionType">条件タイプ</param>
    /// <param name="conditionId">ミッション情報ID</param>
    /// <returns></returns>
    public STSuperMissionCondition FindMissionCondition(MissionConditionType conditionType, int conditionId)
    {
        // Works for any bucket and returns the base type without a cast. A conditionType with no
        // bucket, including any call before InitConditionList, throws KeyNotFoundException from
        // the indexer.
        return FindByKey<int, STSuperMissionCondition>(_missionConditions[(int)conditionType], conditionId);
    }
}
