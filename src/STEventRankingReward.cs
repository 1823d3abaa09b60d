/*
 * Ranking event reward made of the shared reward item list plus the lower and upper rank bounds it
 * covers.
 */
using UnityEngine;

public class STEventRankingReward : STBaseEventReward
{
	public static readonly string TABLE_NAME = "event_ranking_reward_table";
	private int _minRank; // 順位下限
	private int _maxRank; // 順位上限

	public STEventRankingReward(int minRank, int maxRank)
	{
		_minRank = minRank;
		_maxRank = maxRank;
	}

	public int minRank
	{
		get { return _minRank; }
	}

	public int maxRank
	{
		get { return _maxRank; }
	}
}
