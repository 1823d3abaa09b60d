using UnityEngine;

/// <summary>
/// マスターデータ系データベースクラスのスーパークラス
/// </summary>
public class STSuperMasterDataModel
{
    /*コンポーネント*/
    // Id
    protected int _id;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public STSuperMasterDataModel(int id)
    {
        // Id is the table id; subclasses expose it read-only.
        _id = id;
    }

    /*プロパティ*/
    public int id
    {
        get { return _id; }
    }
}
