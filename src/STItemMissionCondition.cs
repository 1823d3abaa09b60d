/*
 * Base for item-related mission conditions, adding an item ID to the clear count kept by the
 * shared base.
 */
using UnityEngine;

/**
 * アイテム系ミッションの達成条件状態クラス
 */
public class STItemMissionCondition : STSuperMissionCondition
{
	private int _itemId = 0;

	/**
	* コンストラクタ
	*/
	public STItemMissionCondition(int id, int itemId, int count) : base(id, count)
	{
		_itemId = itemId;
	}

	public int itemId
	{
		get { return _itemId; }
	}
}
