/*
 * Mission condition for acquiring an item, holding an item ID and a required count through the
 * shared item condition.
 */
using UnityEngine;

/**
 * アイテム取得ミッションの達成条件
 */
public class STAcquiringItemMissionCondition : STItemMissionCondition
{
	public static readonly string TABLE_NAME = "acquiring_item_mission_condition_table";

	/**
	 * コンストラクタ
	 */
	public STAcquiringItemMissionCondition(int id, int itemId, int count) : base(id, itemId, count)
	{
	}
}
