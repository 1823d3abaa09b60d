/*
 * Song score mission condition holding a difficulty, a score rank and whether only that exact
 * difficulty counts, with the clear count passed to the base. Difficulty and rank are raw integers
 * with no range check here.
 */
using UnityEngine;

/**
 * 楽曲スコアミッション条件
 */
public class STMusicScoreMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "music_score_mission_condition_table";

	private int _difficulty = 0; // 難易度
	private int _scoreRank = 0; // スコアランク
	private bool _isJustDifficulty = false; // 指定する難易度をそれのみにするかどうか

	/**
	 * コンストラクタ
	 */
	public STMusicScoreMissionCondition(int id, int difficulty, int scoreRank, int clearCount, bool isJustDifficulty) : base(id, clearCount)
	{
		_difficulty = difficulty;
		_scoreRank = scoreRank;
		_isJustDifficulty = isJustDifficulty;
	}

	public int difficulty
	{
		get { return _difficulty; }
	}

	public int scoreRank
	{
		get { return _scoreRank; }
	}

	public bool isJustDifficulty
	{
		get { return _isJustDifficulty; }
	}
}
