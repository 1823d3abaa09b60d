/*
 * Static helpers for the result scene. They merge a play into the stored score, send analytics
 * events, stop an Everyplay recording with score metadata, map a score to a letter rank, pick
 * share text, and trigger leaderboard reports. Most helpers catch and discard every exception, so
 * a failed side task does not stop the result flow.
 */
using System;
using UnityEngine;
using System.Text;

public class ResultSceneController
{
	#region public method

	public static void SendAnalyseResultData (PlayData data)
	{
		try {
			// Builds one event. The action is the music name followed by the difficulty, and the
			// label is "Score:" plus the score, for example "Score:987654".
			StringBuilder analysisBuilder_cc = new StringBuilder ();
			StringBuilder analysisBuilder_num = new StringBuilder ();

			// cc 曲名と難易度
			analysisBuilder_cc.Append (data.music.name);
			analysisBuilder_cc.Append (Score.GetDifficulty (data.score.difficulty));

			// x 得点
			analysisBuilder_num.Append ("Score:");
			analysisBuilder_num.Append (data.playScore);

			DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, "Play", data.music.name, 1);
			DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, analysisBuilder_cc.ToString (), analysisBuilder_num.ToString (), 1);

		} catch (Exception) {
			// アナリティクス情報の取得に失敗
		}
	}

	public static void UpdateDatabaseWithResultData (PlayData data)
	{

		try {
			// Merges this play so each stored field can only improve. The high score rises only
			// when it is beaten. The rank changes only when IsAchieveHiRank accepts it. The full
			// combo and all perfect flags are set but never cleared.
			UserScore userScore = UserScore.GetDataWithScoreId (data.score.id);

			//ハイスコア判定
			if (data.playScore > userScore.hiScore) {
				userScore.hiScore = data.playScore;
			}
			//ランク判定
			if (userScore.IsAchieveHiRank (GetRankWithScore (data.playScore))) {
				userScore.hiRank = GetRankWithScore (data.playScore);
			}
			//フルコンボ判定
			if (data.GetIsFullCombo ()) {
				userScore.isFullCombo = true;
			}
			//オールパーフェクト判定
			if (data.GetIsAllPerfect ()) {
				userScore.isAllPerfect = true;
			}

			userScore.UpdateData ();

		} catch (Exception) {
			// スコアデータ更新失敗
		}
	}

	public static void ShowAskReview ()
	{
		try {


		if(UserModel.GetUserData(false).playcount<1){
			return;
		}

		// Asks for a review on every tenth play, such as 10, 20 and 30. The check above stops a
		// count of 0 from matching.
		if(UserModel.GetUserData(false).playcount % 10 ==0){
			ClNativeCode.AskReview();
		}

		} catch (Exception) {
		}

	}

	public static void StopRecord ()
	{
		if (Everyplay.IsRecording () && DataManager.RecordFlag) {
			Everyplay.SetMetadata ("MUSIC_NAME", DataManager.GetInstance ().playData.music.name);
			Everyplay.SetMetadata ("MUSIC_DIFFICULTY", Score.GetDifficulty (DataManager.difficultyType));
			// Pads the score to seven digits and inserts commas: 1234567 gives "1,234,567", and
			// 12345 gives "0,012,345".
			string scoreString = DataManager.GetInstance ().playData.playScore.ToString ("D7");
			string formatScoreString = scoreString [0] + "," + scoreString.Substring (1, 3) + "," + scoreString.Substring (4, 3);
			Everyplay.SetMetadata ("SCORE", formatScoreString);
			Everyplay.SetMetadata ("MOVIE_TYPE", Localization.Get ("LOCALAZATION_EVERYPLAY_TITLE"));//録画の表題の決定
			Everyplay.StopRecording ();
		}
	}

	/// <summary>
	/// Checks the borders from highest to lowest, so the first one reached wins. A score below the
	/// D border returns an empty string.
	/// </summary>
	public static string GetRankWithScore (int score)
	{
		if (score >= GameSceneConstants.SCOREBORDER_RANK_S) {
			return "S";
		} else if (score >= GameSceneConstants.SCOREBORDER_RANK_A) {
			return "A";
		} else if (score >= GameSceneConstants.SCOREBORDER_RANK_B) {
			return "B";
		} else if (score >= GameSceneConstants.SCOREBORDER_RANK_C) {
			return "C";
		} else if (score >= GameSceneConstants.SCOREBORDER_RANK_D) {
			return "D";
		}
		return string.Empty;
	}

	/// <summary>
	/// Sends the same two events as the PlayData overload, built from STPlayData, whose difficulty
	/// comes from GetDifficultyChar.
	/// </summary>
	public static void SendAnalyseResultData (STPlayData data)
	{
		try {
			DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, "Play", data.music.name, 1);
			DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, data.music.name + Score.GetDifficulty (data.score.GetDifficultyChar ()), "Score:" + data.playScore, 1);
		} catch (Exception) {
			// アナリティクス情報の取得に失敗
		}
	}

	public static string GetSNSShareText (int score)
	{

		// Starts with the D rank keys, which also cover the empty rank.
		string[] textKeys = ResultSceneConstants.s_twitterTextkeys_DRank;
		string rank = GetRankWithScore (score);

		switch (rank) {

		case "S":
			textKeys = ResultSceneConstants.s_twitterTextkeys_SRank;
			break;
		case "A":
			textKeys = ResultSceneConstants.s_twitterTextkeys_ARank;
			break;
		case "B":
			textKeys = ResultSceneConstants.s_twitterTextkeys_BRank;
			break;
		case "C":
			textKeys = ResultSceneConstants.s_twitterTextkeys_CRank;
			break;
		case "D":
		case "":
			textKeys = ResultSceneConstants.s_twitterTextkeys_DRank;
			break;
		}


		// With int arguments, Random.Range excludes the upper bound, so the index runs from 0 to
		// Length minus 1.
		int index = UnityEngine.Random.Range (0, textKeys.Length);

		// 言語切り替え
		string text = Localization.Get (textKeys [index]);


		return text;
	}

	public static void SendGameCenterScoreData (PlayData data)
	{

		try {

			string difficulty = data.score.difficulty;

			// Sends both the overall total and the total for this play's difficulty.
			RankingUtility.SendRequestTotalScore (difficulty);

		} catch (Exception) {
		}

	}

	#endregion

}
