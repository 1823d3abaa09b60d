using UnityEngine;

/// <summary>
/// プレイヤー報酬
/// ノーツボーナス
/// </summary>
public class STUserPlayReward : STUserSuperReward
{
    /*コンポーネント*/
    // ノーツボーナス報酬Id
    private int _playRewardId;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="playRewardId">ノーツボーナス報酬Id</param>
    /// <param name="isReceived">受け取り済み</param>
    /// <param name="canReceive">報酬獲得可能フラグ</param>
    public STUserPlayReward(int playRewardId, bool isReceived, bool canReceive)
        : base(isReceived, canReceive)
    {
        // Id of the play reward this state belongs to.
        _playRewardId = playRewardId;
    }

    public int playRewardId
    {
        get { return _playRewardId; }
    }

}
