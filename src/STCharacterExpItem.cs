/*
 * Plain record for an item that grants character experience, holding its ID, cost and experience
 * increment. Unlike the master-data models, it has no base class.
 */
using UnityEngine;

/**
 * キャラ経験消費アイテムクラス
 */
public class STCharacterExpItem
{
	public static readonly string TABLE_NAME = "character_exp_item_table";
	/**
	 * キャラ経験消費アイテムタイプ
	 * !!! マスタデータと合わせること !!!
	 */
	public enum CharacterExpItemType
	{
		NORMAL = 0,

		/// <summary>
		/// This trailing member counts the types, so new types must go before it.
		/// </summary>
		MAX_CHARACTER_EXP_ITEM_TYPE_COUNT
	}

	private int _id = -1; // アイテムID
	private int _cost; // コスト
	private int _increment; // 増加経験値量

	public STCharacterExpItem(int id, int cost, int increment)
	{
		_id = id;
		_cost = cost;
		_increment = increment;
	}

	public int id
	{
		get { return _id; }
	}

	public int cost
	{
		get { return _cost; }
	}

	public int increment
	{
		get { return _increment; }
	}
}
