/*
 * Score mission condition storing whether the score counts within one song and the required score.
 * The required score, not the count argument, is passed to the base as the long clear count.
 */
using UnityEngine;

/**
 * スコア系ミッション達成条件
 */
public class STScoreMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "score_mission_condition_table";
	private bool _isOneTime = false; // 1楽曲で集計するか
	private long _requiredScore; // 必要スコア

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 * @param requiredScoreCount : 本条件では使用しない
	 */
	public STScoreMissionCondition(int id, bool isOneTime, int requiredScoreCount, long requiredScore) : base(id, requiredScore)
	{
		_isOneTime = isOneTime;
		_requiredScore = requiredScore;
	}

	public bool isOneTime
	{
		get { return _isOneTime; }
	}

	public long requiredScore
	{
		get { return _requiredScore; }
	}
}
