/*
 * Point event built on the ranking event. It holds the point and ranking reward lists and the tips
 * given at construction, a point image model from the event-button bundle, and the player's
 * current points. The top and surrounding ranking lists start empty and are filled only by the Add
 * methods, and GetCurrentRank scans the surrounding list for the logged-in player's username.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * ポイントイベント
 */
public class STPointEvent : STRankingEvent
{
	public static readonly string TABLE_NAME = "point_event_table";
	/// <summary>
	/// The reward lists and the tips are stored exactly as passed, so they stay null if the caller
	/// passes null.
	/// </summary>
	private List<STEventPointReward> _pointRewardList = null; // ポイント報酬リスト
	private List<STEventRankingReward> _rankingRewardList = null; // ランキング報酬リスト
	private STTips _tips = null; // 注意事項

	private List<STRankingData> _topRankingDataList = new List<STRankingData>(); // 上位ユーザ情報のリスト
	private List<STRankingData> _userRankingDataList = new List<STRankingData>(); // 周囲のユーザ情報のリスト

	private STAssetBundleImageModel _pointImageModel = null; // ポイント画像のモデル
	
	private int _currentUserPoint = 0; // プレイヤーが獲得しているポイント

	
	public STPointEvent(int id, string title,
		System.DateTime startDate, System.DateTime finishDate, string buttonImageName,
		System.DateTime resultHideDate, STEventContent.STEventStatus status,
		List<STEventPointReward> pointRewardList,
		List<STEventRankingReward> rankingRewardList,
		STTips tips, string pointFileImageName)
		: base(id, title, startDate, finishDate, buttonImageName, resultHideDate, status)
	{
		_pointRewardList = pointRewardList;
		_rankingRewardList = rankingRewardList;
		_tips = tips;

		// Uses the same event-button bundle as the base class's button image.
		_pointImageModel = new STAssetBundleImageModel(AssetBundleId.EVENT_BUTTON, pointFileImageName);
	}

	/**
	 * ポイント報酬リスト
	 */
	public List<STEventPointReward> pointRewardList
	{
		get { return _pointRewardList; }
	}

	/**
	 * ランキング報酬リスト
	 */
	public List<STEventRankingReward> rankingRewardList
	{
		get { return _rankingRewardList; }
	}

	/**
	 * 注意事項
	 */
	public STTips tips
	{
		get { return _tips; }
	}

	public STAssetBundleImageModel pointImageModel
	{
		get { return _pointImageModel; }
	}

	/**
	 * 上位ユーザ情報リスト
	 */
	public List<STRankingData> topRankingDataList
	{
		get { return _topRankingDataList; }
	}

	/**
	 * 周囲のユーザ情報リスト
	 */
	public List<STRankingData> userRankingDataList
	{
		get { return _userRankingDataList; }
	}

	public int currentUserPoint
	{
		// Plain setter with no range check; any value is stored as given.
		set { _currentUserPoint = value; }
		get { return _currentUserPoint; }
	}

	/**
	 * 保持しているランキングデータのリストをクリア
	 * ※常駐しっぱなしになるのを避けるため、ランキング画面進入時にクリアしてサーバから受けとった
	 *  最新のデータをセットするようにする
	 */
	public void Clear()
	{
		_userRankingDataList.Clear();
		_topRankingDataList.Clear();
	}

	/**
	 * 上位ランキングリストに追加
	 */
	public void AddTopRankingDataList(STRankingData topRankingData)
	{
		_topRankingDataList.Add(topRankingData);
	}

	/**
	 * 現在ユーザのランキング近郊リストに追加
	 */
	public void AddUserRankingDataList(STRankingData userRankingData)
	{
		_userRankingDataList.Add(userRankingData);
	}

	/**
	 * 本人の順位を返す
	 */
	public int GetCurrentRank()
	{
		string userName = STPlayer.instance.playerData.username;

		// Matches by username, not nickname, and returns the rank of the first matching entry.
		foreach (var temp in _userRankingDataList)
		{
			if(userName == temp.username)
			{
				return temp.rank;
			}
		}

		// -1 means the player is not in the surrounding list, including after Clear when the list
		// has not been refilled.
		return -1;
	}

	/**
	 * ポイント画像を返す
	 */
	public Sprite GetEventPointSprite()
	{
		return _pointImageModel.image;
	}
}
