using UnityEngine;

/// <summary>
/// ストアアイテムのスーパークラス
/// </summary>
public class STSuperStoreItem : STSuperMasterDataModel
{
    // データコンポーネント
    // アイテムID
    private int _itemId;
    // 取得可能数
    private int _count;
    // 値
    private int _value;
    // イメージ画像のファイル名
    private string _imageFileName = string.Empty;
    // アイテムの説明
    private string _description = string.Empty;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">Table Id</param>
    /// <param name="itemId">アイテムID</param>
    /// <param name="count">取得可能数</param>
    /// <param name="value">値</param>
    /// <param name="imageFileName">イメージ画像のファイル名</param>
    /// <param name="description">アイテムの説明</param>
	public STSuperStoreItem(int id, int itemId, int count, int value, string imageFileName, string description) : base(id)
    {
        // Strings are stored as given, so a null argument replaces the empty-string defaults.
        _itemId = itemId;
        _count = count;
        _value = value;
        _imageFileName = imageFileName;
        _description = description;
    }

    /*プロパティ*/
    /// <summary>
    /// アイテムID
    /// </summary>
	public int itemId
    {
        get { return _itemId; }
    }

    /// <summary>
    /// 取得可能数
    /// </summary>
    public int count
    {
        get { return _count; }
    }

    /// <summary>
    /// 値
    /// </summary>
    public int value
    {
        get { return _value; }
    }

    /// <summary>
    /// イメージ画像のファイル名
    /// </summary>
    public string imageFileName
    {
        get { return _imageFileName; }
    }

    /// <summary>
    /// アイテムの説明
    /// </summary>
    public string description
    {
        get { return _description; }
    }
}
