/*
 * Serializable master-data chapter with a name and a list of sub-chapters. The list is public and
 * serialized alongside the private name, and AddSubChapter appends without checking for
 * duplicates, keeping insertion order.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * マスタデータクラスチャプター
 */
[System.Serializable]
public class STChapter : STSuperMasterDataModel
{
	// オフラインSTLoadListJSONManageのTextAssetsListにこのテーブル名を記載すると、
	// 内部で展開してくれる
	public static readonly string TABLE_NAME = "chapter_table";

	[SerializeField]
	private string _name = string.Empty; // チャプター名

	[SerializeField]
	public List<STSubChapter> subChapterList = new List<STSubChapter>(); // チャプター配下のサブチャプターリスト

	public STChapter(int id, string name) : base(id)
	{
		_name = name;
	}

	public string name
	{
		get { return _name; }
	}

	public void AddSubChapter(STSubChapter subChapter)
	{
		subChapterList.Add(subChapter);
	}
}
