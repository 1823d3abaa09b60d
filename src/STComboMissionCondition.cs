/*
 * Combo mission condition holding whether combos are counted within a single song and the combo
 * count needed, with a separate count passed to the base as clear count.
 */
using UnityEngine;

/**
 * コンボ数系のミッション達成条件
 */
public class STComboMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "combo_mission_condition_table";
	private bool _isOneTime = false; // 1楽曲で集計するか
	private int _requiredComboCount; // 必要コンボ数

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STComboMissionCondition(int id, bool isOneTime, int requiredComboCount, int count) : base(id, count)
	{
		_isOneTime = isOneTime;
		_requiredComboCount = requiredComboCount;
	}

	public bool isOneTime
	{
		get { return _isOneTime; }
	}

	public int requiredComboCount
	{
		get { return _requiredComboCount; }
	}
}
