/*
 * Base mission master row with a condition ID, a title and a list of item-count IDs that AddItemId
 * appends in order. The getter returns that same list.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ミッションマスタデータベース
 */
public class STSuperMission : STSuperMasterDataModel
{
	private int _conditionId;
	private List<int> _itemCountIdList = new List<int>();
	private string _title = string.Empty;

	public STSuperMission(int id, int conditionId, string title) : base(id)
	{
		_conditionId = conditionId;
		_title = title;
	}

	public List<int> itemCountIdList
	{
		get { return _itemCountIdList; }
	}

	public int conditionId
	{
		get { return _conditionId; }
	}

	public string title
	{
		get { return _title; }
	}

	public void AddItemId(int id)
	{
		_itemCountIdList.Add(id);
	}
}
