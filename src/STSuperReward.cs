using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 報酬のスーパークラス
/// </summary>
public class STSuperReward : STSuperMasterDataModel
{
    /*コンポーネント*/
    // アイテムと個数のIDリスト
    private List<int> _itemCountIdList = new List<int>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public STSuperReward(int id) : base(id)
    {
    }

    /*プロパティ*/
    /// <summary>
    /// アイテムと個数のIDリスト
    /// </summary>
    public List<int> itemCountIdList
    {
        get { return _itemCountIdList; }
    }

    /// <summary>
    /// アイテムと個数のIDをリストに追加
    /// </summary>
    /// <param name="id"></param>
    public void AddToItemCountIdList(int id)
    {
        _itemCountIdList.Add(id);
    }
}
