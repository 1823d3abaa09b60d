/*
 * Static wrapper over the Tapjoy Unity SDK. Setup subscribes logging handlers to the connection
 * success and failure events, and the Send methods pass the user id, player rank and rating to the
 * SDK. Each Send method does nothing while the SDK reports no connection, so values sent before
 * the connection succeeds are dropped rather than queued.
 */
using UnityEngine;

/// <summary>
/// アクセス解析（TapJoy）管理クラス
/// </summary>
public class STTapJoyUtility
{
	// 接続状態のカスタム変数 名
	private static readonly string CUSTOM_COHORT_RATING = "Rating";


	/// <summary>
	/// Each delegate is created once and kept, so the same instance can later be removed with -=.
	/// </summary>
	private static TapjoyUnity.Tapjoy.OnConnectSuccessHandler onConnectSuccessHandler = null;
	private static TapjoyUnity.Tapjoy.OnConnectFailureHandler onConnectFailureHandler = null;


	// General is TapJoy connected?
	public static bool isConnected
	{
		get { return TapjoyUnity.Tapjoy.IsConnected; }
	}


	// TapJoyセットアップ
	public static void Setup()
	{
		Debug.Log("[ANALYTICS - TAP JOY] Setup.");

		// 接続成功時の処理登録
		if (onConnectSuccessHandler == null)
		{
			onConnectSuccessHandler = () => HandleOnConnectSuccess();
		}
		// Each Setup call adds the handler again, so a second call makes each event log twice.
		TapjoyUnity.Tapjoy.OnConnectSuccess += onConnectSuccessHandler;

		// 接続失敗時の処理登録
		if (onConnectFailureHandler == null)
		{
			onConnectFailureHandler = () => HandleOnConnectFailure();
		}
		TapjoyUnity.Tapjoy.OnConnectFailure += onConnectFailureHandler;
	}

	// 成功時処理
	private static void HandleOnConnectSuccess()
	{
		Debug.Log("[ANALYTICS - TAP JOY] Connection success.");
	}

	// 失敗時処理
	private static void HandleOnConnectFailure()
	{
		Debug.Log("[ANALYTICS - TAP JOY] Connection failure.");
	}

	/// <summary>
	/// ユーザーIDをTapJoyに送信
	/// </summary>
	/// <param name="userId">ユーザーID</param>
	public static void SendUserId(string userId)
	{
		// Tapjoy接続中でなければなにもしない
		if (!isConnected)
		{
			return;
		}

		Debug.Log("[ANALYTICS - TAP JOY] SendUserId : " + userId);
		TapjoyUnity.Tapjoy.SetUserID(userId);
	}

	/// <summary>
	/// プレイヤーランクをTapJoyに送信
	/// </summary>
	/// <param name="playerRank">プレイヤーランク値</param>
	public static void SendPlayerRank(int playerRank)
	{
		// Tapjoy接続中でなければなにもしない
		if (!isConnected)
		{
			return;
		}

		Debug.Log("[ANALYTICS - TAP JOY] SendPlayerRank : " + playerRank);
		TapjoyUnity.Tapjoy.SetUserLevel(playerRank);
	}

	/// <summary>
	/// レイティングをTapJoyに送信
	/// </summary>
	/// <param name="rating">レイティング値</param>
	public static void SendRating(int rating)
	{
		// Tapjoy接続中でなければなにもしない
		if (!isConnected)
		{
			return;
		}

		Debug.Log("[ANALYTICS - TAP JOY] SendRating : " + rating );
		// The rating is passed as the first argument, with the fixed label Rating as the second.
		TapjoyUnity.Tapjoy.SetUserCohortVariable(rating, CUSTOM_COHORT_RATING);
	}
}
