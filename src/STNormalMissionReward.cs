/*
 * Permanent mission reward; all of its data lives in the shared mission reward base.
 */
using UnityEngine;

/**
* 常設ミッション報酬マスタデータ
*/
public class STNormalMissionReward : STSuperMissionReward
{
	public STNormalMissionReward(int id, int itemId, int itemCount, int missionLevel) : base(id, itemId, itemCount, missionLevel)
	{
		
	}
}
