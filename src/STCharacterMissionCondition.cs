/*
 * Mission condition tied to one character ID; the required count is passed to the shared condition
 * base as its clear count.
 */
using UnityEngine;

/**
 * キャラミッションの達成条件
 */
public class STCharacterMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "character_mission_condition_table";
	private int _characterId;

	/**
	 * コンストラクタ
	 */
	public STCharacterMissionCondition(int id, int characterId, int count) : base(id, count)
	{
		_characterId = characterId;
	}

	public int characterId
	{
		get { return _characterId; }
	}
}
