/*
 * Daily mission master row that adds a difficulty level to the shared mission fields, condition ID
 * and title.
 */
using UnityEngine;

/**
 * Y-30:妖精来店マスタデータ
 */
public class STDailyMission : STSuperMission
{
	public static readonly string TABLE_NAME = "each_day_mission_table";

	private int _level; // 難易度

	public STDailyMission(int id, int level, int conditionId, string title) : base(id, conditionId, title)
	{
		_level = level;
	}

	public int level
	{
		get { return _level; }
	}
}
