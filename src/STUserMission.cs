/*
 * Models a user's mission progress. STBaseUserMission carries the mission id, the achieved and
 * received flags, and the count needed to clear. STUserDailyMission adds a state plus a start and
 * target time, and always starts with both flags false. STUserNormalMissionGroup tracks how far a
 * group has progressed and been claimed, and looks up the mission master to find the next
 * unclaimed step.
 */
using UnityEngine;

/// <summary>
/// ミッションのスーパークラス
/// </summary>
public class STBaseUserMission
{
    /*コンポーネント*/
    // ミッションId
    private int _missionId;
    // クリア状態
    private bool _isAchieved;
    // 報酬受け取り済みのフラグ
    private bool _isReceived;
    // クリアまでの必要な数
    private int _countForClear;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="missionId">ミッションId</param>
    /// <param name="isAchieved">クリア済みか</param>
    /// <param name="isReceived">報酬受け取り済みか</param>
    /// <param name="countForClear">クリア必要回数</param>
    public STBaseUserMission(int missionId, bool isAchieved, bool isReceived, int countForClear)
    {
        _missionId = missionId;
        _isAchieved = isAchieved;
        _isReceived = isReceived;
        _countForClear = countForClear;
    }

    /*プロパティ*/
    public int missionId
    {
        get { return _missionId; }
    }

    public bool isAchieved
    {
        get { return _isAchieved; }
        // The achieved and received flags are plain settable fields, and nothing here links one to
        // the other.
        set { _isAchieved = value; }
    }

    public bool isReceived
    {
        get { return _isReceived; }
        set { _isReceived = value; }
    }

    public int countForClear
    {
        get { return _countForClear; }
        set { _countForClear = value; }
    }
}

/// <summary>
/// ユーザーデイリーミッション
/// </summary>
public class STUserDailyMission : STBaseUserMission
{
    /*コンポーネント*/
    // ミッションの進行状態
    private MissionState _status;
    // ミッションの開始日時
    private System.DateTime _startDateTime;
    // ミッションの目標時間
    private System.DateTime _timeToComplete;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="missionId">ミッションId</param>
    /// <param name="countForClear">クリア必要回数</param>
    /// <param name="status">ミッション進行状態</param>
    /// <param name="startDateTime">開始日時</param>
    /// <param name="timeToComplete">目標時間</param>
    public STUserDailyMission(int missionId, int countForClear, MissionState status, System.DateTime startDateTime, System.DateTime timeToComplete)
        : base(missionId, false, false, countForClear)
    {
        // The daily mission's progress is kept in status; the base achieved and received flags
        // start false and are not derived from it here.
        _status = status;

        _startDateTime = startDateTime;
        _timeToComplete = timeToComplete;
    }

    /*プロパティ*/
    /// <summary>
    /// ミッションの状態を取得
    /// </summary>
    public MissionState status
    {
        get { 
            return _status;
        }
        set { _status = value; }
    }

    /// <summary>
    /// ミッションの開始日時を取得
    /// </summary>
    public System.DateTime startDateTime
    {
        get { return _startDateTime; }
    }

    /// <summary>
    /// ミッションの目標時間を取得
    /// </summary>
    public System.DateTime timeToComplete
    {
        get { return _timeToComplete; }
        set { _timeToComplete = value; }
    }
}

/// <summary>
/// ユーザ通常ミッショングループ
/// </summary>
public class STUserNormalMissionGroup
{
    /*コンポーネント*/
    // 通常ミッショングループID
    private int _groupId;

    // クリア回数
    private int _clearCount;

    // データベース上での最終進行度
    private int _completeProgressCount;

    // 実際に受け取ったボーナスの進行度
    private int _receivedProgressCount;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="groupId">ミッショングループID</param>
    /// <param name="clearCount">クリア回数</param>
    /// <param name="completeProgressCount">最終進行度</param>
    /// <param name="receivedProgressCount">受け取り済みの進行度</param>
    public STUserNormalMissionGroup(int groupId, int clearCount, int completeProgressCount, int receivedProgressCount)
    {
        _groupId = groupId;
        _clearCount = clearCount;
        // These two counts decide what can be claimed. IsCompletedCurrentNormalMission compares
        // them, and GetCurrentUserNormalMission looks for the step after the received one.
        _completeProgressCount = completeProgressCount;
        _receivedProgressCount = receivedProgressCount;
    }
    /*プロパティ*/
    /// <summary>
    /// 通常ミッショングループID
    /// </summary>
    public int groupId
    {
        get { return _groupId; }
    }

    /// <summary>
    /// クリア回数
    /// </summary>
    public int clearCount
    {
        get { return _clearCount; }
    }

    /// <summary>
    /// データベース上の最終進行度
    /// </summary>
    public int completeProgressCount
    {
        get { return _completeProgressCount; }
    }

    /// <summary>
    /// 実際に受け取ったボーナスの進行度
    /// </summary>
    public int receivedProgressCount
    {
        get { return _receivedProgressCount; }
        // Only the received count is writable, so claiming a step is recorded by raising it while
        // clearCount and completeProgressCount stay as loaded.
        set { _receivedProgressCount = value; }
    }

    /// <summary>
    /// 現在の通常ミッションを獲得
    /// </summary>
    public STNormalMission GetCurrentUserNormalMission()
    {
        // A group id missing from the mission master yields null rather than an exception.
        STNormalMissionGroup group = STModelManager<STMissionMaster>.instance.FindNormalMissionGroupById(_groupId);
        if (group == null)
        {
            return null;
        }

        int missionCount = group.missionList.Count;
        // Missions are checked in the group's list order, not sorted by step, so the first listed
        // match wins.
        for(int i = 0; i < missionCount; i++)
        {
            STNormalMission mission = STModelManager<STMissionMaster>.instance.FindNormalMissionById(group.missionList[i]);
            if(mission == null)
            {
                // A listed mission id with no master entry is skipped.
                continue;
            }

            //受け取り済みの次のステップ以降ならreturn
            if (mission.step >= _receivedProgressCount+1)
            {
                // With receivedProgressCount 2, the first listed mission with step 3 or higher is
                // returned; if none qualifies, the method returns null.
                return mission;
            }
        }
        return null;
    }

    /// <summary>
    /// 通常ミッションの達成状態を取得
    /// </summary>
    /// <returns></returns>
    public bool IsCompletedCurrentNormalMission()
    {
        // True while progress is ahead of what was claimed, as with complete 3 and received 2;
        // equal counts mean nothing is left to claim.
        return _completeProgressCount > _receivedProgressCount;
    }
}
