/*
 * Serializable master-data record that pairs an ID with the name of the photographer of a bonus
 * image; the name is read-only after construction.
 */
using UnityEngine;

/**
 * おまけ画像の撮影者のデータクラス
 */
[System.Serializable]
public class STAuthor : STSuperMasterDataModel
{
	// オフラインSTLoadListJSONManageのTextAssetsListにこのテーブル名を記載すると、
	// 内部で展開してくれる
	public static readonly string TABLE_NAME = "author_table";

	[SerializeField]
	private string _name = string.Empty; // 撮影者の名前

	public STAuthor(int id, string name) : base(id)
	{
		_name = name;
	}

	public string name
	{
		get { return _name; }
	}
}
