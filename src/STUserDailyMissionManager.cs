/*
 * Tracks the user's daily missions by mission id, with two counters for how many more missions can
 * be executed and how many shuffles are left. Missions are registered with override, change state
 * through ChangeState, and can get a completion time computed from the mission master's level
 * cost. Receiving a mission removes it from the map instead of storing the received state, so
 * later lookups for that id return null.
 */
using System.Collections.Generic;
using System;

public class STUserDailyMissionManager : STModelManager<STUserDailyMissionManager> {
	private Dictionary<int, STUserDailyMission> _userDailyMissionMap = new Dictionary<int, STUserDailyMission>();
	/// <summary>
	/// Number of missions that can still be executed; DecrementCanExecuteCount lowers it by one
	/// without a floor check.
	/// </summary>
	private int _canExecuteCount;
	/// <summary>
	/// Remaining shuffle count; the setter logs every new value before storing it.
	/// </summary>
	private int _dailyMissionShuffleCount;

	public Dictionary<int, STUserDailyMission> userDailyMissionMap {
		get { return _userDailyMissionMap; }
		set { _userDailyMissionMap = value; }
	}

	public void ClearUserDailyMission() {
		_userDailyMissionMap.Clear();
	}

	public int canExecuteCount {
		get { return _canExecuteCount; }
		set { _canExecuteCount = value; }
	}

	public int dailyMissionShuffleCount {
		get {
			return _dailyMissionShuffleCount;
		}
		set {
			UnityEngine.Debug.Log ("check dailyMissionShuffleCount " + value);
			_dailyMissionShuffleCount = value;
		}
	}

	/// <summary>
	/// デイリーミッションを追加する
	/// </summary>
	/// <returns><c>true</c>, if user daily mission was registered, <c>false</c> otherwise.</returns>
	/// <param name="userDailyMission">User daily mission.</param>
	public bool RegisterUserDailyMission(STUserDailyMission userDailyMission) {
		// Uses override, so re-registering a mission id replaces the stored entry and returns
		// true.
		return Register(_userDailyMissionMap, userDailyMission.missionId, userDailyMission, true);
	}

	/// <summary>
	/// 実行可能な件数をデクリメントする
	/// </summary>
	public void DecrementCanExecuteCount() {
		_canExecuteCount--;
	}

	/// <summary>
	/// シャッフル可能な件数をデクリメントする
	/// </summary>
	public void DecrementShuffleCount() {
		_dailyMissionShuffleCount--;
	}

	/// <summary>
	/// IDに指定するミッションを持っているか
	/// </summary>
	/// <returns>The user daily mission, or <c>null</c> if not found.</returns>
	/// <param name="missionId">Mission identifier.</param>
	public STUserDailyMission FindUserDailyMissionById(int missionId) {
		return FindByKey(_userDailyMissionMap, missionId, null);
	}

	/// <summary>
	/// ミッションのステートを変更する
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	/// <param name="statement">状態.</param>
	public void ChangeState(int missionId, MissionState statement) {
		// An unknown mission id is logged as an error and nothing changes.
		if(!_userDailyMissionMap.ContainsKey(missionId)) {
			UnityEngine.Debug.LogError("Not Found Key. missionId : " + missionId);
			return;
		}
		// The received state removes the mission entry instead of being stored on it.
		if(statement == MissionState.RECIEVED) {
			_userDailyMissionMap.Remove(missionId);
			return;
		}
		_userDailyMissionMap[missionId].status = statement;
	}

	/// <summary>
	/// 完了時間の情報を保存する
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	/// <param name="startExecuteDateTime">Start execute date time.</param>
	public void SetTimeToComplete(int missionId, DateTime startExecuteDateTime) {
		// All of the following must hold or nothing is written: the user mission exists, the
		// master mission exists, the user mission is EXECUTING, and a cost exists for the
		// mission's level.
		STUserDailyMission usermission = STUserDailyMissionManager.instance.FindUserDailyMissionById(missionId);
		STDailyMission mission = STMissionMaster.instance.FindDailyMissionById(missionId);
		if(usermission == null) {
			return;
		}
		if(mission == null) {
			return;
		}
		if(usermission.status != MissionState.EXECUTING) {
			return;
		}
		STDailyMissionEnforceCompleteCost enforceCost = STMissionMaster.instance.FindMissionEnforceCompleteCostByMissionLevel(mission.level);
		if(enforceCost == null) {
			return;
		}
		// The cost time is added as minutes, so a start of 10:00 with a time of 30 gives 10:30.
		DateTime completeDateTime = startExecuteDateTime.AddMinutes(enforceCost.time);
		usermission.timeToComplete = completeDateTime;
	}
}
