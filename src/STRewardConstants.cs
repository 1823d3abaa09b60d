/// <summary>
/// 報酬記録でのStam報酬発行の種類
/// </summary>
public class STRewardConstants
{
	/// <summary>
	/// 送信先
	/// サーバーの定義を参照される際にはstam_reward_typeを参照して下さい
	/// </summary>
	public enum RewardType
	{
		// スタミナ報酬LOGIN(ログイン)
		LOGIN = 0,
		// スタミナ報酬PLAY(プレイ)
		PLAY = 1,
		// スタミナ報酬VIDEO(動画)
		VIDEO = 2,
		// スタミナ報酬の数
		MAX_REWARD_TYPE = 3,
	}
}
