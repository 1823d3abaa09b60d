/*
 * Item-consumption mission condition that adds only a table name to the shared item condition.
 */
using UnityEngine;

/**
 * アイテム消費系ミッション達成条件
 */
public class STConsumptionMissionCondition : STItemMissionCondition
{
	public static readonly string TABLE_NAME = "consuming_item_mission_condition_table";

	/**
	 * コンストラクタ
	 */
	public STConsumptionMissionCondition(int id, int itemId, int count) : base(id, itemId, count)
	{
	}
}
