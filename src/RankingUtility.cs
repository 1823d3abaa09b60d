/*
 * Reports leaderboard scores to Game Center after a play. One report is an overall total read from
 * the database. The other is a total for one difficulty, summed from the player's stored high
 * scores. SendRequestTotalScore is the only public entry point, and it sends both.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RankingUtility {

	private static readonly string TOTAL_BEST_SCORE = "com.belmelix.StellightMusicGame.leaderbord.TotalBestScore";
	private static readonly string TOTAL_BEST_SCORE_EASY = "com.belmelix.StellightMusicGame.leaderbord.TotalBestScoreEasy";
	private static readonly string TOTAL_BEST_SCORE_NORMAL = "com.belmelix.StellightMusicGame.leaderbord.TotalBestScoreNormal";
	private static readonly string TOTAL_BEST_SCORE_HARD = "com.belmelix.StellightMusicGame.leaderbord.TotalBestScoreHard";
	private static readonly string TOTAL_BEST_SCORE_SPECIAL = "com.belmelix.StellightMusicGame.leaderbord.TotalBestScoreSpecial";

	public static void SendRequestTotalScore (string difficulty)
	{
		SendTotalScore ();
		SendTotalScoreAtDiffculty (difficulty);
	}

	private static void SendTotalScore ()
	{
		GameCenterUtils.ReportScore (DatabaseManager.GetInstance ().GetTotalScore (), TOTAL_BEST_SCORE);
	}


	/// <summary>
	/// Sums hiScore over every score id of the given difficulty and skips ids that have no
	/// UserScore record. For example, ids with 900000 and 850000 plus one unplayed id give 1750000.
	/// </summary>
	private static void SendTotalScoreAtDiffculty (string diff)
	{
		int ttlScore = 0;
		List<DataRow> idList = DatabaseManager.GetInstance ().GetScoreIdListAtDifficulty (diff);

		for (int i = 0; i < idList.Count; i++) {
			int j = (int)idList [i] ["id"];
			if (!UserScore.IsConstains (j)) {
				continue;
			}
			ttlScore += UserScore.GetDataWithScoreId (j).hiScore;
		}

		// Only "E", "N", "H" and "SP" map to a leaderboard. "EH" and any other code report
		// nothing, although the sum is still computed.
		switch (diff) {
		case "E":
			GameCenterUtils.ReportScore (ttlScore, TOTAL_BEST_SCORE_EASY);
			break;
		case "N":
			GameCenterUtils.ReportScore (ttlScore, TOTAL_BEST_SCORE_NORMAL);
			break;
		case "H":
			GameCenterUtils.ReportScore (ttlScore, TOTAL_BEST_SCORE_HARD);
			break;
		case "EH":
			break;
		case "SP":
			GameCenterUtils.ReportScore (ttlScore, TOTAL_BEST_SCORE_SPECIAL);
			break;
		}

		return;
	}
}
