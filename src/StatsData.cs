/// <summary>
/// Totals for the stats panel: S-rank, full-combo and all-perfect counts and the sum of best
/// scores.
/// </summary>
public struct StatsData
{
	public int ranksCount;
	public int fullcomboCount;
	public int allperfectCount;
	public int totalScore;
}
