/*
 * Singleton that keeps the user's video ad rewards in list order and returns the first one not yet
 * received. It also measures how much time has passed since a reward's update time using
 * STTimeHelper's current time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class STVideoRewardManager
{
	//動画ID更新時間定義
	public enum UpdateTime
	{
		Zero_Oclock,			//0時
		Four_Oclock,            //4時
		Eight_Oclock,           //8時
		Twelve_Oclock,          //12時
		Sixteen_Oclock,         //16時
		Twenty_Oclock,			//20時
	}

	//インスタンス
	private static readonly STVideoRewardManager _instance = new STVideoRewardManager();
	public static STVideoRewardManager instance { get { return _instance; } }

	//ユーザー動画リワード情報
	private List<STUserVideoReward> _userAdsRewardList = new List<STUserVideoReward>();
	public List<STUserVideoReward> userAdsRewardList {
		get{ return _userAdsRewardList; }
	}


	public STUserVideoReward GetLatestUserReward() {

		// An empty list logs a warning and returns null.
		if (_userAdsRewardList.Count <= 0) {
			UnityEngine.Debug.Log ("[WARNING] !!! _userAdsRewardList is empty");
			return null;
		}

		// 最新・前回のご褒美を取得
		STUserVideoReward nextData = null;
		// Returns the first unreceived reward in list order, or null when every reward has been
		// received.
		foreach (STUserVideoReward data in _userAdsRewardList) {
			if (data.isReceived) {
				continue;
			}
			nextData = data;
			break;
		}
		return nextData;
	}


	public TimeSpan GetTimeSpanByAdsReward(STVideoRewardUpdateTime model) {
		// 規定時間に収まっているか
		DateTime now = STTimeHelper.GetNow();
		// Positive when the table time has passed and negative when it lies ahead; for example,
		// 10:30 minus 8:00 gives 2.5 hours.
		TimeSpan timeSpan = now - model.timeTable;
		return timeSpan;
	}

}
