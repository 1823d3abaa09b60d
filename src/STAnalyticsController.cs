using UnityEngine;

/// <summary>
/// 外部解析サービス接続（アクセス解析）コントローラークラス
/// </summary>
public class STAnalyticsController : SingletonMonoBehaviour<STAnalyticsController>
{
	/// <summary>
	/// Must be assigned in the inspector; Awake dereferences it without a null check.
	/// </summary>
	[SerializeField]
	private GameObject _tapJoyObj;

	/// <summary>
	/// The Tapjoy object is activated before the three Setup calls so its handlers exist when
	/// Tapjoy setup registers callbacks.
	/// </summary>
	private void Awake()
	{
		_tapJoyObj.SetActive(true);

		// 各ツールの初期化処理
		STTapJoyUtility.Setup();
		STAdBrixUtility.Setup();
		STAdGenerationUtility.Setup();
	}

	/// <summary>
	/// 初回体験情報送信 for AdBrix
	/// </summary>
	/// <param name="key"></param>
	public void SendFirstTimeExperience(string key)
	{
		// ゲストログイン時は無処理
		if (STPlayer.instance.isGuestUser == false)
		{
			// Guest players are never reported, so milestone counts cover registered players only.
			STAdBrixUtility.SendFirstTimeExperience(key);
		}
	}

	/// <summary>
	/// ユーザーID送信 for TapJoy
	/// </summary>
	/// <param name="userId"></param>
	public void SendUserId(string userId)
	{
		// ゲストログイン時は無処理
		if (STPlayer.instance.isGuestUser == false)
		{
			// Each sender below repeats the guest check, so callers need not test for guests
			// themselves.
			STTapJoyUtility.SendUserId(userId);
		}
	}
	
	/// <summary>
	/// プレイヤーランク送信 for TapJoy
	/// </summary>
	/// <param name="playerRank">プレイヤーランク値</param>
	public void SendPlayerRank(int playerRank)
	{
		// ゲストログイン時は無処理
		if (STPlayer.instance.isGuestUser == false)
		{
			STTapJoyUtility.SendPlayerRank(playerRank);
		}
	}

	/// <summary>
	/// レイティング送信 for TapJoy
	/// </summary>
	/// <param name="rating">レイティング値</param>
	public void SendRating(int rating)
	{
		// ゲストログイン時は無処理
		if (STPlayer.instance.isGuestUser == false)
		{
			STTapJoyUtility.SendRating(rating);
		}
	}
}
