/*
 * Master-data row naming an item ID and how many of that item are consumed; both values are fixed
 * at construction.
 */
using UnityEngine;

/**
 * 消費アイテムと個数のデータ
 */
public class STConsumptionItemCount : STSuperMasterDataModel
{
	private int _itemId;
	private int _itemCount;

	public static readonly string TABLE_NAME = "consumption_item_count_table";

	/**
	 * コンストラクタ
	 */
	public STConsumptionItemCount(int id, int itemId, int itemCount) : base(id)
	{
		_itemId = itemId;
		_itemCount = itemCount;
	}

	public int itemId
	{
		get { return _itemId; }
	}

	public int itemCount
	{
		get { return _itemCount; }
	}
}
