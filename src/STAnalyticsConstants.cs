/// <summary>
/// Fixed string identifiers for analytics. There is one key for each first-time milestone in a
/// player's progress: tapping to start, the tutorial, first play and first result, screen visits,
/// missions, rewards, and plays at higher difficulties. Alongside them sit the app and hash keys
/// and the ad placement ids for each platform. The event keys and placement ids are readonly, while
/// the two iOS app keys are plain statics that code can reassign. Only the string values matter to
/// whatever receives them, so an identifier can be renamed but a value cannot be changed.
/// </summary>
public class STAnalyticsConstants
{
	// アクセス解析 : 初回体験項目
	public static readonly string FIRST_TIME_EXPERIENCE_TAP_TO_START = "TapToStart"; // TapToStartφしたユーザー数
	public static readonly string FIRST_TIME_EXPERIENCE_TUTORIAL_COMPLETE = "TutorialComplete"; // チュートリアルしたユーザー数
	public static readonly string FIRST_TIME_EXPERIENCE_REGISTER_NICKNAME = "RegisterNickname"; // ニックネLム登o
	public static readonly string FIRST_TIME_EXPERIENCE_FIRST_MUSIC_PLAY = "FirstMusicPlay"; // 楽jをはじめてプレイ
	public static readonly string FIRST_TIME_EXPERIENCE_FIRST_RESULT = "FirstResult"; // 楽jをはじめてプレイし、リザルトに遷移
	public static readonly string FIRST_TIME_EXPERIENCE_HOME = "Home"; // ホaに遷移
	public static readonly string FIRST_TIME_EXPERIENCE_MUSIC_LIST = "MusicList"; // 楽jリスト画面に遷移
	public static readonly string FIRST_TIME_EXPERIENCE_GAME_START_SCENE = "GameStartScene"; // 楽jをはじめてプレイ (楽j開始画面表示)
	public static readonly string FIRST_TIME_EXPERIENCE_CHARACTER_POWER_UP = "CharacterPowerUp"; // キャラ強化画面に遷移
	public static readonly string FIRST_TIME_EXPERIENCE_RATING_MODE = "RatingMode"; // ランクマッチに遷移
	public static readonly string FIRST_TIME_EXPERIENCE_DAILY_MISSION_START = "DailyMissionStart"; // デイリーミッション開始
	public static readonly string FIRST_TIME_EXPERIENCE_VIDEO_REWARD_START = "VideoRewardStart"; // 動画広告視聴開始
	public static readonly string FIRST_TIME_EXPERIENCE_VIDEO_REWARD_RECEIVE = "VideoRewardReceive"; // 動画広告視聴完了
	public static readonly string FIRST_TIME_EXPERIENCE_PLAY_REWARD_RECEIVE = "PlayRewardReceive"; // プレイ報酬視聴完了
	public static readonly string FIRST_TIME_EXPERIENCE_MUSIC_PLAY_NORMAL = "MusicPlayNormal"; // NORMAL以上の楽曲をプレイ開始
	public static readonly string FIRST_TIME_EXPERIENCE_MUSIC_PLAY_HARD = "MusicPlayHard"; // HARD以上の楽曲をプレイ開始

	// ADBRIX
	public static string ADBRIX_APP_KEY_IOS = "YOUR_ADBRIX_APP_KEY_IOS";
	public static string ADBRIX_HASH_KEY_IOS = "YOUR_ADBRIX_HASH_KEY_IOS";
	
	// パブリッシャー名 アフィリエイト 接頭  
	public static readonly string AD_GENERATION_PLACEMENT_ID_ANDROID = "YOUR_AD_GENERATION_PLACEMENT_ID_ANDROID"; // アフィリエイト IDandroid
	public static readonly string AD_GENERATION_PLACEMENT_ID_IOS = "YOUR_AD_GENERATION_PLACEMENT_ID_IOS"; // アフィリエイト IDios
}
