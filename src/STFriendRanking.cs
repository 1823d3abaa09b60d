using UnityEngine;

/// <summary>
/// フレンドランキング用クラス
/// </summary>
public class STFriendRanking : STFriend
{
    // ランキング順位
    private int _ranking;
    // 自身のユーザか
    private bool _userFlag;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="friendId">フレンドID</param>
    /// <param name="username">システム上のユーザ名</param>
    /// <param name="nickname">プロフィール上のユーザ名</param>
    /// <param name="rank">所属クラス</param>
    /// <param name="totalScore">累計スコア</param>
    /// <param name="isFavorite">お気に入りフラグ</param>
    /// <param name="lastLogin">最終ログイン</param>
    /// <param name="honoraryId">称号ID</param>
    /// <param name="iconId">アイコンID</param>
    /// <param name="rating">称号レート</param>
    /// <param name="ranking">ランキングの順位</param>
    /// <param name="userFlag">ユーザーフラグ</param>
	public STFriendRanking(int friendId, string username, string nickname,
        int rank, long totalScore, bool isFavorite, System.DateTime lastLogin,
        int honoraryId, int iconId, int rating, int ranking, bool userFlag)
            : base(friendId, username, nickname, rank, totalScore, isFavorite, lastLogin, honoraryId, iconId, rating)
    {
        _ranking = ranking;
        _userFlag = userFlag;
    }

    /// <summary>
    /// ランキング順
    /// </summary>
    public int ranking
    {
        get { return _ranking; }
    }

    /// <summary>
    /// 自身のユーザーか取得
    /// </summary>
    public bool userFlag
    {
        get { return _userFlag; }
    }

    /// <summary>
    /// ランキングのテキスト表示用の文字を取得（「1st」等の書式）
    /// </summary>
    /// <returns></returns>
    public string GetRankingText()
    {
        string text = string.Empty;

        if(_ranking == 1)
        {
            text = "1st";
        }
        else if (_ranking == 2)
        {
            text = "2nd";
        }
        else if (_ranking == 3)
        {
            text = "3rd";
        }
        else
        {
            text = _ranking.ToString() + "th";
        }

        return text;
    }
}
