using UnityEngine;

/// <summary>
/// フレンドクラス
/// </summary>
public class STFriend : STUserData
{
	// フレンドID
	private int _friendId;

	// TotalScore
	private long _totalScore;

    // お気に入りフラグ
    private bool _isFavorite;

    // 最終ログイン
    private System.DateTime _lastLogin;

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
    public STFriend(int friendId, string username, string nickname, int rank, long totalScore, 
        bool isFavorite, System.DateTime lastLogin, int honoraryId, int iconId, int rating)
            : base(username, nickname, rank, 0, rating, string.Empty) {        

        _friendId = friendId;
        _totalScore = totalScore;
        _isFavorite = isFavorite;
        _lastLogin = lastLogin;

        // Assigned after the base constructor because the base constructor does not take these
        // values.
        _iconId = iconId;
        _honoraryId = honoraryId;
    }

	/// <summary>
	/// フレンドIDを返す
	/// </summary>
	public int friendId {
		get { return _friendId; }
	}

	/// <summary>
	/// 累計スコアを返す
	/// </summary>
	public long totalScore {
		get { return _totalScore; }
		set { _totalScore = value; }
	}

    /// <summary>
    /// お気に入りフラグを返す
    /// </summary>
    public bool isFavorite {
        get { return _isFavorite; }
        set { _isFavorite = value; }
    }

    /// <summary>
    /// 最終ログイン
    /// </summary>
    public System.DateTime lastLogin {
        get { return _lastLogin; }
        set { _lastLogin = value; }
    }
}
