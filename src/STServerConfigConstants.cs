/// <summary>
/// Key strings that name values held in server configuration. They cover guest character power, the
/// login reset time, recommended levels and reward multipliers for each difficulty in random mode,
/// unlock ranks for each mode, the continue cost, daily mission shuffle limits and a side menu
/// switch. Keys mix upper and lower case, and only the value string matters.
/// </summary>
public class STServerConfigConstants
{
    public static readonly string GUEST_CHARACTER_TOTAL_POWER = "guest_character_total_power";
    
    // ログインのリセット時刻
    public static readonly string LOGIN_RESET_TIME_INT = "LOGIN_RESET_TIME";

	// フリーモードのおすすめレベルの "のりのり" の基準
	public static readonly string RANDOM_EASY_RECOMMEND_LEVEL = "RANDOM_EASY_RECOMMEND_LEVEL";
	public static readonly string RANDOM_NORMAL_RECOMMEND_LEVEL = "RANDOM_NORMAL_RECOMMEND_LEVEL";
	public static readonly string RANDOM_HARD_RECOMMEND_LEVEL = "RANDOM_HARD_RECOMMEND_LEVEL";

	public static readonly string RATING_MODE_UNLOCK_RANK = "RATING_MODE_UNLOCK_RANK";
	public static readonly string RANDOM_MODE_UNLOCK_RANK = "RANDOM_MODE_UNLOCK_RANK";
	public static readonly string CHALLENGE_MODE_UNLOCK_RANK = "CHALLENGE_MODE_UNLOCK_RANK";

    // ゲーム中のコンティニュー時に消費するスタミナ量
    public static readonly string GAME_CONTINUE_COST = "continue_cost";
	
	// デイリーミッションMissionの中での使用量
	// シャッフルの無料回数 "each_day_mission_free_shuffle"
	public static readonly string DAILY_MISSION_FREE_SHUFFLE_COUNT = "each_day_mission_free_shuffle";
	// シャッフルの消費コスト "each_day_mission_shuffle_cost"
	public static readonly string DALIY_MISSION_SHUFFLE_COST = "each_day_mission_shuffle_cost";

	// 全楽曲結果画面から遷移したフリーモードリザルト報酬倍率
	public static readonly string RANDOM_EASY_REWARD_MAGNIFICATION = "RANDOM_EASY_REWARD_MAG";
	public static readonly string RANDOM_NORMAL_REWARD_MAGNIFICATION = "RANDOM_NORMAL_REWARD_MAG";
	public static readonly string RANDOM_HARD_REWARD_MAGNIFICATION = "RANDOM_HARD_REWARD_MAG";

	public static readonly string SIDEMENU_NEWS_BUTTON_VISIBLE = "sidemenu_news_button_visible";
}
