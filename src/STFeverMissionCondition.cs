/*
 * Fever mission condition recording whether the song must also be cleared; the fever count is
 * passed to the base as the clear count.
 */
using UnityEngine;

/**
 * フィーバ系ミッションの達成条件況クラス
 */
public class STFeverMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "fever_mission_condition_table";
	private bool _needClear = false;

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STFeverMissionCondition(int id, bool needClear, int feverCount) : base(id, feverCount)
	{
		_needClear = needClear;
	}

	public bool needClear
	{
		get { return _needClear; }
	}
}
