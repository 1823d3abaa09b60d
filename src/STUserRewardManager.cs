/*
 * Keeps the user's reward progress in an outer dictionary keyed by reward type, with one inner
 * dictionary each for PLAY, LOGIN and VIDEO rewards. The constructor runs Init to create the inner
 * maps. The typed accessors, Register calls and lists index the outer map directly and need those
 * inner maps to exist. Video reward selection compares each reward's master hour with the current
 * hour to find the current slot, the next slot or the earliest slot. Play rewards are counted as
 * receivable when the play count reaches the master count and the reward is not yet received.
 */
using UnityEngine;
using System.Collections.Generic;

public class STUserRewardManager : STModelManager<STUserRewardManager> {
	/// <summary>
	/// Outer key is the int value of STRewardConstants.RewardType; inner key is the reward id of
	/// that type.
	/// </summary>
	private Dictionary<int, Dictionary<int, STUserSuperReward>> _userRewardMap = new Dictionary<int, Dictionary<int, STUserSuperReward>>();

	/// <summary>
	/// Login reward count, only stored and returned here.
	/// </summary>
	private int _rewardLoginCount;
	private bool _showLoginRewardDialog;

	//インスタンス
	public STUserRewardManager() {
		Init();
	}
	//プレイ可能回数リワードリストの取得
	public Dictionary<int, STUserSuperReward> userPlayRewardMap {
		get { return _userRewardMap[(int)STRewardConstants.RewardType.PLAY]; }
	}
	//連続プレイ回数リワードリストの取得
	public Dictionary<int, STUserSuperReward> userLoginRewardMap {
		get { return _userRewardMap[(int)STRewardConstants.RewardType.LOGIN]; }
	}
	//ビデオ再生回数リワードリストの取得
	public Dictionary<int, STUserSuperReward> userVideoRewardMap {
		get { return _userRewardMap[(int)STRewardConstants.RewardType.VIDEO]; }
	}

	//ログイン報酬の月間取得カウントを取得
	public int rewardLoginCount {
		get { return _rewardLoginCount; }
		set { _rewardLoginCount = value; }
	}

	//ログイン報酬Dialogを表示するか
	public bool showLoginRewardDialog {
		get { return _showLoginRewardDialog; }
		set { _showLoginRewardDialog = value; }
	}

	// 初期処理
	public void Init() {
		// Add throws on an existing key, so Init must only run when the outer map is empty, for
		// example after Clear.
		_userRewardMap.Add((int)STRewardConstants.RewardType.PLAY, new Dictionary<int,STUserSuperReward>());
		_userRewardMap.Add((int)STRewardConstants.RewardType.LOGIN, new Dictionary<int,STUserSuperReward>());
		_userRewardMap.Add((int)STRewardConstants.RewardType.VIDEO, new Dictionary<int,STUserSuperReward>());
	}
		
	// クリアする
	public void Clear() {
		// Removes the inner maps themselves. Until Init runs again, the typed accessors and
		// Register calls here fail on the missing key, while FindUseReward returns null.
		_userRewardMap.Clear();
	}
		
	//プレイ可能回数リワードの登録
	public void RegisterUserPlayRewardData(STUserPlayReward userReward, bool isOverride) {
		// Stored as the base reward type and keyed by playRewardId; the return value of Register
		// is discarded.
		Register(_userRewardMap [(int)STRewardConstants.RewardType.PLAY], userReward.playRewardId, userReward, isOverride);
	}

	//VIDEOリワードの登録
	public void RegisterUserVideoRewardData(STUserVideoReward userReward, bool isOverride) {
		Register(_userRewardMap [(int)STRewardConstants.RewardType.VIDEO], userReward.videoRewardId, userReward, isOverride);
	}

	//VIDEO再生回数リワードを取得
	public STUserVideoReward FindUserVideoRewardById(int rewardId) {
		// The base entry is cast back to the video type; the VIDEO map is filled only through
		// RegisterUserVideoRewardData here.
		return (STUserVideoReward)FindUseReward(STRewardConstants.RewardType.VIDEO, rewardId);
	}

	//リワードIDからプレイ回数リワードを取得
	public STUserPlayReward FindUserPlayRewardById(int rewardId) {
		return (STUserPlayReward)FindUseReward(STRewardConstants.RewardType.PLAY, rewardId);
	}

	//プレイ回数リワードリストを取得
	public List<STUserPlayReward> GetUserPlayRewardList() {
		List<STUserPlayReward> list = new List<STUserPlayReward>();
		// Each entry is cast to the play type while the list is built, in the dictionary's
		// enumeration order.
		foreach(STUserSuperReward data in _userRewardMap[(int)STRewardConstants.RewardType.PLAY].Values) {
			list.Add((STUserPlayReward)data);
		}
		return list;
	}

	//VIDEO再生回数リワードリストを取得
	public List<STUserVideoReward> GetUserVideoRewardList() {
		List<STUserVideoReward> list = new List<STUserVideoReward>();
		foreach(STUserSuperReward data in _userRewardMap[(int)STRewardConstants.RewardType.VIDEO].Values) {
			list.Add((STUserVideoReward)data);
		}
		return list;
	}

	//現在応募中のビデオ報酬を取得(noneならnull);
	public STUserVideoReward FindCurrentVideoReward() {
		STUserVideoReward ret = null;
		STVideoReward nextMaster = null;
		// Picks the reward whose master hour is the latest one not after the current hour. With
		// hours 0, 8 and 16 at 10 o'clock, it picks 8. Rewards with no master are skipped, and on
		// equal hours the first one found is kept.
		foreach(STUserVideoReward userReward in _userRewardMap[(int)STRewardConstants.RewardType.VIDEO].Values) {
			STVideoReward master = STRewardMaster.instance.FindVideoReward(userReward.videoRewardId);
			if(master == null) {
				continue;
			}
			// Only the hour of the current time is compared, so minutes are ignored: an 8 o'clock
			// reward counts as current from 8:00.
			if(master.time <= STTimeHelper.GetNow().Hour) {
				if(nextMaster == null || nextMaster.time < master.time) {
					ret = userReward;
					nextMaster = master;
				}
			}
		}
		return ret;
	}

	//次回以降の応募を取得(noneならnull);
	public STUserVideoReward FindNextVideoReward() {
		STUserVideoReward ret = null;
		STVideoReward nextMaster = null;
		foreach(STUserVideoReward userReward in _userRewardMap[(int)STRewardConstants.RewardType.VIDEO].Values) {
			STVideoReward master = STRewardMaster.instance.FindVideoReward(userReward.videoRewardId);
			if(master == null) {
				continue;
			}
			// Picks the earliest master hour strictly after the current hour. With hours 0, 8 and
			// 16 at 10 o'clock, it picks 16. After the last slot of the day, it returns null.
			if(STTimeHelper.GetNow().Hour < master.time) {
				if(nextMaster == null || master.time < nextMaster.time) {
					ret = userReward;
					nextMaster = master;
				}
			}
		}
		return ret;
	}

	//最も早い時間にもらえるビデオ報酬を取得（確認は行わない）
	public STUserVideoReward FindEarliestVideoReward() {
		STUserVideoReward ret = null;
		STVideoReward nextMaster = null;
		foreach(STUserVideoReward userReward in _userRewardMap[(int)STRewardConstants.RewardType.VIDEO].Values) {
			STVideoReward master = STRewardMaster.instance.FindVideoReward(userReward.videoRewardId);
			if(master == null) {
				continue;
			}
			// Ignores the current time and keeps the smallest master hour, which is 0 in the
			// example above.
			if(nextMaster == null || master.time < nextMaster.time) {
				ret = userReward;
				nextMaster = master;
			}
		}
		return ret;
	}

	//Playかvideo報酬を取得
	private STUserSuperReward FindUseReward(STRewardConstants.RewardType type, int rewardId) {
		// Uses FindByKey on the outer map, so a missing type map gives null instead of throwing.
		Dictionary<int, STUserSuperReward> typeReward = FindByKey(_userRewardMap, (int)type, null);
		if(typeReward == null) {
			return null;
		}
		return FindByKey(typeReward, rewardId, null);
	}

	//プレイ回数リワードリストから、指定したリワードを削除する
	public void RecievePlayReward(int rewardId) {
		STUserPlayReward reward = FindUserPlayRewardById(rewardId);
		if(reward == null) {
			return;
		}
		// The reward is only marked as received and stays in the play map, so it still shows in
		// GetUserPlayRewardList.
		reward.isReceived = true;
	}

	//受取可能なプレイ回数リワード数を取得する
	public int GetCanReceivePlayRewardCount(int playCount) {
		int ret = 0;
		// With playCount 25 and master counts 10, 20 and 30, where 10 is already received, the
		// result is 1.
		foreach(STUserPlayReward userReward in _userRewardMap[(int)STRewardConstants.RewardType.PLAY].Values) {
			STPlayReward master = STRewardMaster.instance.FindPlayReward(userReward.playRewardId);
			if(master == null) {
				continue;
			}
			Debug.LogFormat("GetCanReceivePlayRewardCount count = {0}, master = {1}",playCount, master.count);
			if(master != null && playCount >= master.count && ! userReward.isReceived) {
				ret ++;
			}
		}
		return ret;
	}

	//受取可能なVIDEO報酬
	public bool CanReceiveVideoReward() {
		// True only when a current-slot video reward exists and has not been received; a reward
		// for a later slot does not count.
		STUserVideoReward userReward = FindCurrentVideoReward();
		if(userReward != null && ! userReward.isReceived) {
			return true;
		}
		return false;
	}
}
