/*
 * Point event reward made of the shared reward item list plus the point total required to earn it.
 */
using UnityEngine;

/**
 * ポイントイベント報酬
 */
public class STEventPointReward : STBaseEventReward
{
	public static readonly string TABLE_NAME = "event_point_reward_table";
	private int _requiredPoint; // 必要ポイント数

	/**
	 * コンストラクタ
	 * @param requiredPoint : 必要ポイント数
	 */
	public STEventPointReward(int requiredPoint)
	{
		_requiredPoint = requiredPoint;
	}

	public int requiredPoint
	{
		get { return _requiredPoint; }
	}
}
