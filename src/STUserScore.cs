using UnityEngine;

/// <summary>
/// A user's best result on one chart (score id): best score, best rank and whether the chart was
/// ever full-comboed or all-perfected. The ST counterpart of the old UserScore.
/// </summary>
public class STUserScore
{
	/// <summary>
	/// Rank sprites are loaded from Resources as this folder plus "rank_" and the rank name.
	/// </summary>
	public static readonly string RANK_SPRITE_PATH = "UI/Common/Sprites/Rank/";

	private int _scoreId;
	private int _highScore;
	private ScoreRank _rank = ScoreRank.NONE;
	private bool _isFullCombo;
	private bool _isAllperfect;

	public STUserScore()
	{
	}

	public STUserScore(int scoreId, int highScore, ScoreRank rank, bool isFullCombo, bool isAllperfect)
	{
		_scoreId = scoreId;
		_highScore = highScore;
		_rank = rank;
		_isFullCombo = isFullCombo;
		_isAllperfect = isAllperfect;
	}

	public int scoreId
	{
		get { return _scoreId; }
		set { _scoreId = value; }
	}

	public int highScore
	{
		get { return _highScore; }
	}

	public ScoreRank rank
	{
		get { return _rank; }
	}

	public bool isFullCombo
	{
		get { return _isFullCombo; }
	}

	public bool isAllperfect
	{
		get { return _isAllperfect; }
	}

	/// <summary>
	/// Records a finished play: the best score and the best rank are each kept, and full combo and
	/// all perfect stay once reached.
	/// </summary>
	public void UpdateScore(int playScore, ScoreRank playRank, bool isFullCombo, bool isAllPerfect)
	{
		if (playScore > _highScore)
		{
			_highScore = playScore;
		}
		if (playRank > _rank)
		{
			_rank = playRank;
		}
		if (isFullCombo)
		{
			_isFullCombo = true;
		}
		if (isAllPerfect)
		{
			_isAllperfect = true;
		}
	}

	/// <summary>
	/// Scores needed for ranks C, B, A, S and SS on a chart of this level. SS is the score of a
	/// standard character (STGameUtility's base power) hitting every note at the level's base note
	/// score; the lower borders are the old rank borders' shares of the maximum score (70, 80, 90
	/// and 95 percent). The level already stands for the chart's difficulty, which changes
	/// nothing further.
	/// </summary>
	public static void GetNecessaryScore(int level, Difficulty difficulty, out int scoreC, out int scoreB, out int scoreA, out int scoreS, out int scoreSS)
	{
		float perfectScore = STGameUtility.GetBaseCharacterPower() * STGameUtility.GetScoreMusicFactor(level) * STGameUtility.BASE_SCORE_FACTOR;
		scoreSS = (int)perfectScore;
		scoreS = GetBorder(perfectScore, GameSceneConstants.SCOREBORDER_RANK_S);
		scoreA = GetBorder(perfectScore, GameSceneConstants.SCOREBORDER_RANK_A);
		scoreB = GetBorder(perfectScore, GameSceneConstants.SCOREBORDER_RANK_B);
		scoreC = GetBorder(perfectScore, GameSceneConstants.SCOREBORDER_RANK_C);
	}

	private static int GetBorder(float perfectScore, int oldBorder)
	{
		return (int)(perfectScore * oldBorder / GameSceneConstants.MAX_SCORE);
	}

	/// <summary>
	/// The highest rank whose border the score reaches; below the C border a finished play is D.
	/// </summary>
	public static ScoreRank GetScoreRankWithLevelAndDifficulty(int score, int level, Difficulty difficulty)
	{
		int scoreC, scoreB, scoreA, scoreS, scoreSS;
		GetNecessaryScore(level, difficulty, out scoreC, out scoreB, out scoreA, out scoreS, out scoreSS);
		if (score >= scoreSS)
		{
			return ScoreRank.SS;
		}
		if (score >= scoreS)
		{
			return ScoreRank.S;
		}
		if (score >= scoreA)
		{
			return ScoreRank.A;
		}
		if (score >= scoreB)
		{
			return ScoreRank.B;
		}
		if (score >= scoreC)
		{
			return ScoreRank.C;
		}
		return ScoreRank.D;
	}

	/// <summary>
	/// The sprite of a rank, or null for NONE (no rank is shown).
	/// </summary>
	public static Sprite GetRankSprite(ScoreRank rank)
	{
		if (rank == ScoreRank.NONE)
		{
			return null;
		}
		return Resources.Load<Sprite>(RANK_SPRITE_PATH + "rank_" + rank.ToString().ToLower());
	}
}
