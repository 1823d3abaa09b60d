/*
 * Player level mission condition; the required level is passed to the base as the clear count.
 */
using UnityEngine;

/**
 * ユーザランク系ミッションの達成条件
 */
public class STPlayerRankMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "player_level_mission_condition_table";

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STPlayerRankMissionCondition(int id, int level) : base(id, level)
	{
	}
}
