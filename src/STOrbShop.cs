using UnityEngine;

/// <summary>
/// オーブショップデータ
/// </summary>
public class STOrbShop : STSuperMasterDataModel
{
    // テーブル名
    public static readonly string TABLE_NAME = "store_orb_table";

    // コンポーネント
    // 購入価格IOS
    private int _priceIOS;
    // 購入価格Android
    private int _priceAndroid;
    // ストア順
    private int _order;
    // 取得個数
    private int _count;
    // 説明
    private string _description;
    // ストア個別ID
    private string _bundleId;
    // ストア画像
    private string _imageFileName = string.Empty;

    /// <summary>
    /// bundleId is the per-store product identifier used when buying; count is how many orbs the
    /// purchase grants.
    /// </summary>
    public STOrbShop(int id, int priceIOS, int priceAndroid, int order, int count, string description, string bundleId, string imageFileName) 
		: base(id)
    {
        _priceIOS = priceIOS;
        _priceAndroid = priceAndroid;
        _order = order;
        _count = count;
        _description = description;
        _bundleId = bundleId;
        _imageFileName = imageFileName;
    }

    /*プロパティ*/
    /// <summary>
    /// 購入価格iOS
    /// </summary>
    public int priceIOS
    {
        get { return _priceIOS; }
    }

    /// <summary>
    /// 購入価格Android
    /// </summary>
    public int priceAndroid
    {
        get { return _priceAndroid; }
    }

    /// <summary>
    /// 表示順
    /// </summary>
    public int order
    {
        get { return _order; }
    }

    /// <summary>
    /// 取得個数
    /// </summary>
    public int count
    {
        get { return _count; }
    }

    /// <summary>
    /// 説明
    /// </summary>
    public string description
    {
        get { return _description; }
    }

    /// <summary>
    /// ストア個別ID
    /// </summary>
    public string bundleId
    {
        get { return _bundleId; }
    }

    /// <summary>
    /// 画像ファイル名
    /// </summary>
    public string imageFileName
    {
        get { return _imageFileName; }
    }
}
