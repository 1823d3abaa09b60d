/*
 * Permanent mission master row that adds a step number and a default-appearance flag to the shared
 * condition ID and title.
 */
using UnityEngine;

/**
 * 常設ミッションマスタデータ
 */
public class STNormalMission : STSuperMission
{
	public static readonly string TABLE_NAME = "permanent_mission_table";

	private int _step;
	private bool _isDefaultAppear = false;

	public STNormalMission(int id, int step, int conditionId, string title, bool isDefaultAppear) : base(id, conditionId, title)
	{
		_step = step;
		_isDefaultAppear = isDefaultAppear;
	}

	public int step
	{
		get { return _step; }
	}

	public bool isDefaultAppear
	{
		get { return _isDefaultAppear; }
	}
}
