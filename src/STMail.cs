/*
 * Notice-mail model carrying an attached item (kind and ID), a receive deadline, a title and a
 * description. The description is empty when omitted, and the deadline field starts at
 * DateTime.MinValue, but the constructor always overwrites it.
 */
using UnityEngine;

/**
 * お知らせメールに対応させたモデルクラス
 */
public class STMail : STSuperMasterDataModel
{
	private STItemKind _itemKind; // アイテム種別
	private int _itemId; // アイテムID
	private System.DateTime _limitTime = System.DateTime.MinValue; // 受け取り期限
	private string _title = string.Empty; // メールタイトル
	private string _description = string.Empty; // 説明文

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STMail(int id,
		System.DateTime limitTime,
		string title,
		STItemKind itemKind,
		int itemId,
		string description = "") : base(id)
	{
		_limitTime = limitTime;
		_title = title;
		_description = description;
		_itemKind = itemKind;
		_itemId = itemId;
	}

	public STItemKind itemKind
	{
		get { return _itemKind; }
	}

	public int itemId
	{
		get { return _itemId; }
	}

	public System.DateTime limitTime
	{
		get { return _limitTime; }
	}

	public string title
	{
		get { return _title; }
	}

	public string description
	{
		get { return _description; }
	}
}
