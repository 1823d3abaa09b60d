using UnityEngine;

/// <summary>
/// オーブストアアイテムデータ
/// </summary>
public class STOrbStoreItem : STSuperStoreItem
{
    // テーブル名
    public static readonly string TABLE_NAME = "orb_store_item_table";

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">Table Id</param>
    /// <param name="itemId">アイテムID</param>
    /// <param name="count">取得可能数</param>
    /// <param name="value">値</param>
    /// <param name="imageFileName">イメージ画像のファイル名</param>
    /// <param name="description">アイテムの説明</param>
	public STOrbStoreItem(int id, int itemId, int count, int value, string imageFileName, string description) 
		: base(id, itemId, count, value, imageFileName, description) {}
}
