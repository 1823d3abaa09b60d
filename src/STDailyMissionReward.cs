/*
 * Daily mission reward; all of its data lives in the shared mission reward base.
 */
using UnityEngine;

/**
 * 妖精来店報酬マスタデータ
 */
public class STDailyMissionReward : STSuperMissionReward
{
	public STDailyMissionReward(int id, int itemId, int itemCount, int missionLevel) : base(id, itemId, itemCount, missionLevel)
	{
	}
}
