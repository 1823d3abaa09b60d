/*
 * Ranking entry for one player: username, nickname, rank, points, description, icon and title IDs,
 * and player rank. All fields are private and set once by the constructor, so the -1 and empty
 * defaults never reach a reader.
 */
using UnityEngine;

/**
 * ランキングデータクラス
 */
public class STRankingData
{
	/// <summary>
	/// Point events compare this to the logged-in player's username to find their rank, so it must
	/// match exactly.
	/// </summary>
	private string _username = string.Empty; // ユーザID
	private string _nickname = string.Empty; // ニックネーム
	private int _rank = -1; // 順位
	private int _point = -1; // 獲得ポイント
	private string _description = string.Empty; // 説明文
	private int _iconId = -1; // アイコン画像ID
	private int _honoraryTitleId = -1; // 肩書画像ID
	private int _playerRank = 1; // プレイヤーランク

	public STRankingData
	(
		string username,
		string nickname,
		int rank,
		int point,
		string description,
		int iconId,
		int honoraryTitleId,
		int playerRank
	)
	{
		_username = username;
		_nickname = nickname;
		_rank = rank;
		_point = point;
		_description = description;
		_iconId = iconId;
		_honoraryTitleId = honoraryTitleId;
		_playerRank = playerRank;
	}

	public string username
	{
		get { return _username; }
	}

	public string nickname
	{
		get { return _nickname; }
	}

	public int rank
	{
		get { return _rank; }
	}

	public int point
	{
		get { return _point; }
	}

	public string description
	{
		get { return _description; }
	}

	public int iconId
	{
		get { return _iconId; }
	}

	public int honoraryTitleId
	{
		get { return _honoraryTitleId; }
	}

	public int playerRank
	{
		get { return _playerRank; }
	}
}
