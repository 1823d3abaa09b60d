using UnityEngine;

/// <summary>
/// プレイヤー報酬のスーパークラス
/// </summary>
public class STUserSuperReward
{
    /*コンポーネント*/
    // 既に受け取ったか
    protected bool _isReceived;
    // 受取可能か
    protected bool _canReceive;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <returns>プレイヤー報酬</returns>
    /// <param name="isReceived">受け取り済み</param>
    /// <param name="canReceive">報酬獲得可能フラグ</param>
    public STUserSuperReward(bool isReceived, bool canReceive)
    {
        _isReceived = isReceived;
        _canReceive = canReceive;
    }

    /*プロパティ*/
    /// <summary>
    /// 受け取り済みのフラグを取得
    /// </summary>
    /// <value>受け取り済みフラグ</value>
    public bool isReceived
    {
        get { return _isReceived; }
        set { _isReceived = value; }
    }

    /// <summary>
    /// 報酬獲得可能フラグを取得
    /// </summary>
    /// <value>ログイン時の報酬可能時刻になったかを返す</value>
    public bool canReceive
    {
        get { return _canReceive; }
        set { _canReceive = value; }
    }
}
