/*
 * Master-data row holding three integers: a management ID, a condition type and a condition ID. It
 * does no lookup itself.
 */
using UnityEngine;

/**
 * ミッション達成条件を管理するためのモデルベース
 */
public class STMissionCondition : STSuperMasterDataModel
{
	public static readonly string TABLE_NAME = "mission_condition_table";

	private int _managementId; // モデル管理用のID
	/// <summary>
	/// Kept as a raw int rather than an enum, so no range is enforced here.
	/// </summary>
	private int _conditionType; // ミッション達成条件の種類
	private int _conditionId; // ミッション達成条件のID

	/**
	 * コンストラクタ
	 */
	public STMissionCondition(int id, int managementId, int conditionType, int conditionId) : base(id)
	{
		_managementId = managementId;
		_conditionType = conditionType;
		_conditionId = conditionId;
	}

	public int managementId
	{
		get { return _managementId; }
	}

	public int conditionType
	{
		get { return _conditionType; }
	}

	public int conditionId
	{
		get { return _conditionId; }
	}
}
