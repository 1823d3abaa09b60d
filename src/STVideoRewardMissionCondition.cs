/*
 * Video-reward mission condition; the count goes straight to the base as the clear count.
 */
using UnityEngine;

/**
 * 動画報酬系ミッション達成条件
 */
public class STVideoRewardMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "video_reward_mission_condition_table";

	public STVideoRewardMissionCondition(int id, int count) : base(id, count)
	{
	}
}
