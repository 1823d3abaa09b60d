/*
 * Daily challenge ranking condition that stores a ranking value next to the clear count kept by
 * the base.
 */
using UnityEngine;

/**
 * 妖精来店ランキングミッション達成条件
 */
public class STDailyChallengeRankingMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "daily_mission_ranking_mission_condition_table";
	private int _ranking = 0;

	public STDailyChallengeRankingMissionCondition(int id, int clearCount, int ranking) : base(id, clearCount)
	{
		_ranking = ranking;
	}

	public int ranking
	{
		get { return _ranking; }
	}
}
