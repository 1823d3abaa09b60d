using UnityEngine;
using System;

/// <summary>
/// Game Center Utils.
/// </summary>
public static class GameCenterUtils {

	/// <summary>
	/// 認証する
	/// </summary>
	public static void Authenticate()
	{
		// Avoids a second platform login prompt once the local user is signed in.
		if(IsAuthenticated()){
			return;
		}
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// 認証の結果を取る
	/// </summary>
	private static void ProcessAuthentication(bool success)
	{
		if(success){
			Debug.Log("Authenticated, checking achievements");
		} else {
			Debug.Log("Failed to authenticate");
		}
	}

	/// <summary>
	/// リーダーボードを表示する
	/// </summary>
	public static void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// 認証済みか確認する
	/// </summary>
	public static bool IsAuthenticated()
	{
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// スコアを報告する
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="board">報告するLeaderboard名</param>
	public static void ReportScore(int score, string board)
	{
		ReportScore (score, board, ProcessRequest);
	}

	/// <summary>
	/// スコアを報告する
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="board">報告するLeaderboard名</param>
	/// <param name="callback">成功は変わったらをコールバック関数</param>
	public static void ReportScore(int score, string board, Action<bool> callback)
	{
		// Without login the report is skipped and the callback is never called.
		if (!IsAuthenticated ()) {
			return;
		}
		Social.ReportScore (score, board, callback);
	}

	/// <summary>
	/// スコアを報告する
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="board">報告するLeaderboard名</param>
	public static void ReportScore(float score, string board)
	{
		ReportScore (score, board, ProcessRequest);
	}

	/// <summary>
	/// スコアを報告する
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="board">報告するLeaderboard名</param>
	/// <param name="callback">成功は変わったらをコールバック関数</param>
	public static void ReportScore(float score, string board, Action<bool> callback)
	{
		if (!IsAuthenticated ()) {
			return;
		}
		// Float scores are sent as thousandths, so 12.3456 becomes 12345; the fraction beyond
		// three places is truncated.
		Social.ReportScore ((long)(score * 1000), board, callback);
	}
		
	/// <summary>
	/// スコア報酬の結果を取る
	/// </summary>
	private static void ProcessRequest(bool success)
	{
		if (success) {
			Debug.Log ("スコア報告は成功しました");
		} else {
			Debug.Log ("スコア報告は失敗しました");
		}
	}
}
