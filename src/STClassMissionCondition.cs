/*
 * Rank mission condition; the rank is stored here and also passed to the base as the clear count,
 * so the two always match.
 */
using UnityEngine;

/**
 * ランク系ミッションの達成条件況クラス
 */
public class STClassMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "rank_mission_condition_table";
	private int _rank = 0; // ユーザランク

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STClassMissionCondition(int id, int rank) : base(id, rank)
	{
		_rank = rank;
	}

	public int rank
	{
		get { return _rank; }
	}
}
