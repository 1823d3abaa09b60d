/*
 * Shared mission reward row giving an item ID, its count and the mission level it belongs to; the
 * daily and permanent rewards add nothing more.
 */
using UnityEngine;

/**
 * ミッション達成時の報酬共通のマスタデータ
 */
public class STSuperMissionReward : STSuperMasterDataModel
{
	private int _itemId;
	private int _itemCount;
	private int _missionLevel;

	public STSuperMissionReward(int id, int itemId, int itemCount, int missionLevel) : base(id)
	{
		_itemId = itemId;
		_itemCount = itemCount;
		_missionLevel = missionLevel;
	}

	public int itemId
	{
		get { return _itemId; }
	}

	public int itemCount
	{
		get { return _itemCount; }
	}

	public int missionLevel
	{
		get { return _missionLevel; }
	}
}
