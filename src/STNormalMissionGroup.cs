/*
 * Permanent mission group with a title and mission IDs appended in order. The getter returns the
 * same list, and duplicate IDs are not rejected.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 常設ミッショングループマスタデータ
 */
public class STNormalMissionGroup : STSuperMasterDataModel
{
	public static readonly string TABLE_NAME = "permanent_mission_group_table";

	private string _title = string.Empty;
	private List<int> _missionList = new List<int>();

	public STNormalMissionGroup(int id, string title) : base(id)
	{
		_title = title;
	}

	public string title
	{
		get { return _title; }
	}

	public List<int> missionList
	{
		get { return _missionList; }
	}

	public void AddMissionId(int missionId)
	{
		_missionList.Add(missionId);
	}
}
