/// <summary>
/// Rank of a play, lowest first, so a higher value is a better rank. NONE is no rank (not played,
/// or game over); D is a finished play below the C border, like the old "D" rank. STUserScore
/// works the rank out from the score.
/// </summary>
public enum ScoreRank
{
	NONE = 0,
	D = 1,
	C = 2,
	B = 3,
	A = 4,
	S = 5,
	SS = 6,
}
