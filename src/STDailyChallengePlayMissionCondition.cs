/*
 * Play-count mission condition for the daily challenge; the clear count goes straight to the base.
 */
using UnityEngine;

/**
 * 妖精来店系ミッション達成条件
 */
public class STDailyChallengePlayMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "daily_mission_play_mission_condition_table";

	public STDailyChallengePlayMissionCondition(int id, int clearCount) : base(id, clearCount)
	{
	}
}
