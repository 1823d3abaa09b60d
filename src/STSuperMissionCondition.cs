using UnityEngine;

/**
 * ミッションの達成条件種別の基底
 */
public class STSuperMissionCondition : STSuperMasterDataModel
{
	/// <summary>
	/// Held as a long so that a score-sized target such as requiredScore fits.
	/// </summary>
	private long _clearCount; // 条件達成にかかるプレイ回数

	/**
	 * コンストラクタ
	 * @param id : マスタID
	 * @param clearCount : 条件達成時に上げる進捗
	 */
	public STSuperMissionCondition(int id, int clearCount) : base(id)
	{
		// The int overload widens the value to long, so both constructors store the same kind.
		_clearCount = clearCount;
	}

	/**
	 * コンストラクタ
	 * @param id : マスタID
	 * @param clearCount : 条件達成時に上げる進捗
	 */
	public STSuperMissionCondition(int id, long clearCount) : base(id)
	{
		_clearCount = clearCount;
	}

	public long clearCount { get { return _clearCount; } }
}
