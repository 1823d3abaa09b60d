/*
 * Tests STUserScore's score rules without an engine or server. UpdateScore keeps the best value of
 * each field across plays, GetNecessaryScore gives a level's and difficulty's rank borders, and
 * GetScoreRankWithLevelAndDifficulty maps a score onto those borders. Each test builds its own
 * values, so the tests share no state.
 */
using Xunit;

// Needs in the build: STUserScore, ScoreRank, Difficulty, STGameUtility (and STCharacterParameter), GameSceneConstants.
public class ScoreRulesTests
{
	[Fact]
	public void BestScoreRankAndFlagsAreKeptAcrossWorsePlays()
	{
		var us = new STUserScore();
		us.scoreId = 7;
		us.UpdateScore(60000, ScoreRank.B, false, false);
		// This play is worse, so score and rank stay at 60000 and B, yet its full combo still sets
		// the flag: a flag set by any play stays set.
		us.UpdateScore(40000, ScoreRank.D, true, false);

		Assert.Equal(60000, us.highScore);
		Assert.Equal(ScoreRank.B, us.rank);
		Assert.True(us.isFullCombo);
		Assert.False(us.isAllperfect);

		// Both score and rank are better here, so both move up, and full combo stays true even
		// though this play passed false.
		us.UpdateScore(70000, ScoreRank.A, false, true);
		Assert.Equal(70000, us.highScore);
		Assert.Equal(ScoreRank.A, us.rank);
		Assert.True(us.isFullCombo);
		Assert.True(us.isAllperfect);
	}

	[Fact]
	public void NecessaryScoresAtLevel10FollowTheBasePowerAndTheOldBorderShares()
	{
		int c, b, a, s, ss;
		STUserScore.GetNecessaryScore(10, Difficulty.HARD, out c, out b, out a, out s, out ss);

		// 1300 base power * (10 * 0.05 + 1.45) * 30 = 76050; then 95, 90, 80 and 70 percent of it.
		Assert.Equal(76050, ss);
		// 95% of 76050 is 72247.5, and the expected 72247 shows that the fraction is dropped.
		Assert.Equal(72247, s);
		Assert.Equal(68445, a);
		Assert.Equal(60840, b);
		Assert.Equal(53235, c);

		int c12, b12, a12, s12, ss12;
		STUserScore.GetNecessaryScore(12, Difficulty.HARD, out c12, out b12, out a12, out s12, out ss12);
		// Only checks that borders grow with the level, not their exact values at 12.
		Assert.True(c12 > c && ss12 > ss);
	}

	[Fact]
	public void RankIsTheHighestBorderReachedAndDBelowC()
	{
		int c, b, a, s, ss;
		STUserScore.GetNecessaryScore(10, Difficulty.NORMAL, out c, out b, out a, out s, out ss);

		// Each border is inclusive: exactly ss gives SS, and one point less falls to S.
		Assert.Equal(ScoreRank.SS, STUserScore.GetScoreRankWithLevelAndDifficulty(ss, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.S, STUserScore.GetScoreRankWithLevelAndDifficulty(ss - 1, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.S, STUserScore.GetScoreRankWithLevelAndDifficulty(s, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.A, STUserScore.GetScoreRankWithLevelAndDifficulty(s - 1, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.C, STUserScore.GetScoreRankWithLevelAndDifficulty(c, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.D, STUserScore.GetScoreRankWithLevelAndDifficulty(c - 1, 10, Difficulty.NORMAL));
		Assert.Equal(ScoreRank.D, STUserScore.GetScoreRankWithLevelAndDifficulty(0, 10, Difficulty.NORMAL));
	}
}
