/*
 * Builds every server endpoint URL once by appending a path to HOST_NAME. HOST_NAME resolves
 * through HostFromSetting to the GAME_SERVER_URL environment variable when that is set, and
 * otherwise to the production host. The endpoint fields are static and take HOST_NAME's value when
 * the type initializes, so changing the variable later affects HOST_NAME reads but not the stored
 * URLs. Besides URLs, the class holds string key names for stored settings and credentials, client
 * version strings, a local data folder path, and a few writable shared values.
 */
using UnityEngine;

/// <summary>
/// Not a static class, but every member is static, so it is used through the type name.
/// </summary>
public class NetworkConstants
{
	#region API通信確認用
	/// <summary>
	/// 通信が成功したか確認するためのフラグ
	/// </summary>
	public static bool isSuccessRequestTest = false;
	#endregion

	#region Host name
	/// <summary>
	/// サーバの切り替え用
	/// </summary>
	private enum HOST
	{
		/// <summary>
		/// A private enum, so only code inside this class can name these members. The URLs below
		/// are built from the string host fields, not from these values.
		/// </summary>
		PRODUCTION_HOST,
		STAGING_HOST,
		DEVELOPMENT_HOST
	};
	/// <summary>
	/// 本番用
	/// </summary>
	public static readonly string PRODUCTION_HOST_NAME = "https://api.rhythm-game.example/";
	/// <summary>
	/// ステージング用
	/// </summary>
	public static readonly string STAGING_HOST_NAME = "https://staging.rhythm-game.example/";
	/// <summary>
	/// 開発検証用
	/// </summary>
	public static readonly string DEVELOPMENT_HOST_NAME = "https://development.rhythm-game.example/";
    /// <summary>
    /// ローカルテスト用
    /// </summary>
    public static readonly string LOCAL_HOST_NAME = HostFromSetting("http://127.0.0.1:8000/");
    /// <summary>
    /// ホスト名
    /// </summary>
    public static string HOST_NAME { get { return HostFromSetting(PRODUCTION_HOST_NAME); } }
    /// <summary>
    /// The GAME_SERVER_URL setting (e.g. "http://127.0.0.1:8765/") when it is set, otherwise ownHost.
    /// </summary>
    public static string HostFromSetting(string ownHost)
    {
        // Reads the process environment on every call. HOST_NAME therefore re-evaluates on each
        // access, while fields initialized from it keep the value read at type initialization.
        string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // Null and empty both fall back to ownHost, so an empty variable behaves as if it were
        // unset.
        if (string.IsNullOrEmpty(url)) return ownHost;
        // A setting without a final slash gets one appended, and one that already ends in "/" is
        // returned unchanged. This way, appending paths like "api/..." gives a single separating
        // slash.
        return url.EndsWith("/") ? url : url + "/";
    }
    #endregion

    #region url ディレクトリ

    /// <summary>
    /// バックアップ用のデータを作成する
    /// </summary>
    public static readonly string CREATION_BACKUP_DATA = HOST_NAME + "api/create_backup_data/";
	/// <summary>
	/// バックアップでDLしたデータを復元する
	/// </summary>
	public static readonly string BACKUP = HOST_NAME + "api/restoration_backup/";
	/// <summary>
	/// バックアップで復元比較用にデータを整形
	/// </summary>
	public static readonly string CALLBACK_BACKUP = HOST_NAME + "api/callback_restoration_backup/";
	/// <summary>
	/// プレイログを保存する
	/// </summary>
	public static readonly string SAVE_PLAY_LOG = HOST_NAME + "api/resist_log/";
	/// <summary>
	/// クライアントのバージョンチェック
	/// </summary>
	public static readonly string CHECK_CLIENT_VERSION = HOST_NAME + "application/check_client_version/";

    /// <summary>
    /// デバイストークンをゲット
    /// </summary>
    public static readonly string GET_DEVICE_TOKEN = HOST_NAME + "device/get_device_token/";

    /// <summary>
    /// ユーザー名を作成
    /// </summary>
    public static readonly string CREATE_USER_NAME = HOST_NAME + "api/create_username/";

	/// <summary>
	/// 公開鍵を送る
	/// </summary>
	public static readonly string SEND_PUBLIC_KEY = HOST_NAME + "api/send_public_key/";
	/// <summary>
	/// 共通鍵を受け取る
	/// </summary>
	public static readonly string RECEIVE_ASSIGNED_CLIENT_KEY = HOST_NAME + "api/receive_assigned_client_key/";
	/// <summary>
	/// バックアップ日付をゲット
	/// </summary>
	public static readonly string CHECK_BACKUP_DATA = HOST_NAME + "api/check_backup_data/";

	/// <summary>
	/// 更新中かゲット
	/// </summary>
	public static readonly string GET_MAINTENANCE_FLAG = HOST_NAME + "api/check_maintenance/";

	/// <summary>
	/// マスターデータをゲット
	/// </summary>
	public static readonly string GET_MASTER_DATA = HOST_NAME + "api/get_master_data/";
	/// <summary>
	/// マスターデータを受け取ったよ報告
	/// </summary>
	public static readonly string GET_MASTER_DATA_SUCCESS = HOST_NAME + "api/get_master_data_success/";

	/// <summary>
	/// ユーザーデータをゲット
	/// </summary>
	public static readonly string GET_USER_DATA = HOST_NAME + "api/sync_user_data_begin/";
	/// <summary>
	/// ユーザーデータを受け取ったよ
	/// </summary>
	public static readonly string GET_USER_DATA_SUCCESS = HOST_NAME + "api/sync_user_data_success/";

	/// <summary>
	/// イベントリストをゲット
	/// </summary>
	public static readonly string GET_EVENT_LIST = HOST_NAME + "api/get_event_list/";
	/// <summary>
	/// お知らせ用
	/// </summary>
	public static readonly string NEWS = HOST_NAME + "api/request_information/";

	/// <summary>
	/// 購入処理用
	/// </summary>
	public static readonly string PURCHASE = HOST_NAME + "payment/check_receipt/";
	/// <summary>
	/// 購入リストアのログを保存
	/// </summary>
	public static readonly string CREATE_RESTORE_PURCHASE_LOG = HOST_NAME + "payment/create_restore_purchase_log/";

	/// <summary>
	/// スコア送信開始話ましたメソッド
	/// </summary>
	public static readonly string SCORE_FILES = HOST_NAME + "api/send_score_files/";
	/// <summary>
	/// スコア送信終了話ましたメソッド
	/// </summary>
	public static readonly string SCORE_FILES_SUCCESS = HOST_NAME + "api/send_score_files_success/";

	/// <summary>
	/// GetScoreManagementVersion
	/// </summary>
	public static readonly string GET_SCORE_MANAGEMENT_VERSION = HOST_NAME + "api/get_score_management_version/";

	/// <summary>
	/// Connect device id and facebook id
	/// </summary>
	public static readonly string ASSOCIATE_ACCOUNT = HOST_NAME + "device/api/associate/facebook/";

	/// <summary>
	/// 身分認証Facebook
	/// </summary>
	public static readonly string AUTH_ACCOUNT = HOST_NAME + "device/api/auth/facebook/";

    /// <summary>
    /// お問い合わせ
    /// </summary>
    public static readonly string CONTACT = HOST_NAME + "api/receive_contact/";

    /// <summary>
    /// プレイヤーのアクティビティをチェック
    /// </summary>
    public static readonly string CHECK_PLAYER_ACTIVITY = HOST_NAME + "api/check_player_activity/";

    /// <summary>
    /// ユーザーデータをアップデート
    /// </summary>
    public static string UPDATE_USER_DATA = HOST_NAME + "api/update_user_score_list/";

    /// <summary>
    /// アプリストリンク
    /// </summary>
    public static string APP_STORE_LINK = "http://appstore.com/stellights/";

	/// <summary>
	/// デイリーミッションの情報をゲット
	/// </summary>
	public static string DAILY_MISSION_INFORMATION = HOST_NAME + "api/get_daily_mission_information/";

	/// <summary>
	/// デイリーミッションのスコアを送信
	/// </summary>
	public static string SEND_DAILY_MISSION_SCORE = HOST_NAME + "api/send_daily_mission_score/";

	/// <summary>
	/// デイリーミッションの結果をゲット
	/// </summary>
	public static string DAILY_MISSION_RESULT = HOST_NAME + "api/get_daily_mission_result/";

	#region ST
	/// <summary>
	/// Like every endpoint above, these are fixed when the class is first touched. Each one follows
	/// the HOST_NAME + "api/&lt;name&gt;/" pattern, ending in a slash.
	/// </summary>
	public static readonly string ACCOMPLISH_EACH_TIME_VIDEO_REWARD = HOST_NAME + "api/accomplish_each_time_video_reward/";
	public static readonly string CALLBACK_DATA_RESTORE = HOST_NAME + "api/callback_data_restore/";
	public static readonly string CHANGE_CHARACTER = HOST_NAME + "api/change_character/";
	public static readonly string CHANGE_CHARACTER_SKIN = HOST_NAME + "api/change_character_skin/";
	public static readonly string CHANGE_EMBLEM = HOST_NAME + "api/change_emblem/";
	public static readonly string CHANGE_NICKNAME = HOST_NAME + "api/change_nickname/";
	public static readonly string CHANGE_USER_PROFILE = HOST_NAME + "api/change_user_profile/";
	public static readonly string CHECK_EACH_TIME_VIDEO_REWARD = HOST_NAME + "api/check_each_time_video_reward/";
	public static readonly string CHECK_HOME_SCENE_UPDATE_COUNT = HOST_NAME + "api/check_home_scene_update_count/";
	public static readonly string CHECK_PLAY_REWARD = HOST_NAME + "api/check_play_reward/";
	public static readonly string COMPLETE_EACH_DAY_MISSION_RUNE = HOST_NAME + "api/complete_each_day_mission_rune/";
	public static readonly string COMPLETE_EACH_DAY_MISSION_TIME = HOST_NAME + "api/complete_each_day_mission_time/";
	public static readonly string DATA_RESTORE = HOST_NAME + "api/data_restore/";
	public static readonly string EXECUTE_EACH_DAY_MISSION = HOST_NAME + "api/execute_each_day_mission/";
	public static readonly string EXTEND_FRIEND_COUNT = HOST_NAME + "api/extend_friend_count/";
	public static readonly string FRIEND_APPLY = HOST_NAME + "api/friend_apply/";
	public static readonly string FRIEND_APPLY_FOR_USER_LIST = HOST_NAME + "api/friend_apply_for_user_list/";
	public static readonly string FRIEND_APPLY_FROM_USER_LIST = HOST_NAME + "api/friend_apply_from_user_list/";
	public static readonly string FRIEND_APPROVAL = HOST_NAME + "api/friend_approval/";
	public static readonly string FRIEND_CANCEL = HOST_NAME + "api/friend_cancel/";
	public static readonly string FRIEND_CANCEL_APPLY = HOST_NAME + "api/friend_cancel_apply/";
	public static readonly string FRIEND_DENY = HOST_NAME + "api/friend_deny/";
	public static readonly string FRIEND_EXPANSION = HOST_NAME + "api/friend_expansion/";
	public static readonly string FRIEND_GET_APPLAY_COUNT = HOST_NAME + "api/friend_get_apply_count/";
	public static readonly string FRIEND_GET_FRIEND_LIST = HOST_NAME + "api/friend_get_friend_list/";
	public static readonly string FRIEND_GET_RANKING = HOST_NAME + "api/friend_get_ranking/";
	public static readonly string FRIEND_SEARCH = HOST_NAME + "api/friend_search/";
	public static readonly string GAME_CONTINUE = HOST_NAME + "api/game_continue/";
	public static readonly string GET_ASSETBUNDLE_VERSIONS = HOST_NAME + "api/get_assetbundle_versions/";
	public static readonly string GET_DYNAMIC_USER_DATA = HOST_NAME + "api/get_dynamic_user_data/";
	public static readonly string GET_EACH_DAY_MISSION_LIST = HOST_NAME + "api/get_each_day_mission_list/";
	public static readonly string GET_MAIL_LIST = HOST_NAME + "api/get_mail_list/";
	public static readonly string GET_MASTER_DATA_URL = HOST_NAME + "api/get_master_data_url/";
	public static readonly string GET_PERMANENT_MISSION_LIST = HOST_NAME + "api/get_permanent_mission_list/";
	public static readonly string GET_POINT_EVENT_DATA = HOST_NAME + "api/get_point_event_data/";
	public static readonly string GET_USER_EMBLEM_LIST = HOST_NAME + "api/get_user_emblem_list/";
	public static readonly string GET_USER_HONORARY_TITLE_LIST = HOST_NAME + "api/get_user_honorary_title_list/";
	public static readonly string PURCHASE_FREE_ITEM = HOST_NAME + "api/purchase_free_item/";
	public static readonly string PURCHASE_ORB_ITEM = HOST_NAME + "api/purchase_orb_item/";
	public static readonly string RECEIVE_ALL_MAIL_ITEM = HOST_NAME + "api/receive_all_mail_item/";
	public static readonly string RECEIVE_EACH_DAY_MISSION_REWARD = HOST_NAME + "api/receive_each_day_mission_reward/";
	public static readonly string RECEIVE_EACH_TIME_VIDEO_REWARD = HOST_NAME + "api/receive_each_time_video_reward/";
	public static readonly string RECEIVE_LOGIN_REWARD = HOST_NAME + "api/receive_login_reward/";
	public static readonly string RECEIVE_MAIL_ITEM = HOST_NAME + "api/receive_mail_item/";
	public static readonly string RECEIVE_PERMANENT_MISSION_REWARD = HOST_NAME + "api/receive_permanent_mission_reward/";
	public static readonly string RECEIVE_PLAY_REWARD = HOST_NAME + "api/receive_play_reward/";
	public static readonly string SHUFFLE_EACH_DAY_MISSION = HOST_NAME + "api/shuffle_each_day_mission/";
	public static readonly string USE_CHARACTER_EXP_ITEM = HOST_NAME + "api/use_character_exp_item/";
	#endregion

	

	#endregion

	#region 最新のクライアントバージョンの管理
    /// <summary>
    /// iPhoneのバージョン
    /// </summary>
    public static readonly string IOS_CLIENT_VERSION = "1.5";
	/// <summary>
	/// Androidのバージョン
	/// </summary>
	public static readonly string ANDROID_CLIENT_VERSION = "1.5";

    #endregion

    /// <summary>
    /// Reads Application.persistentDataPath during type initialization, so whatever first touches
    /// this class triggers that Unity call. If any initializer here throws, every member of the
    /// type becomes unusable. The trailing slash lets file names be appended directly.
    /// </summary>
    public static readonly string folderPath = Application.persistentDataPath + "/ServerDatabase/";

	#region 合言葉の管理

	/// <summary>
	/// csrftoken
	/// </summary>
	public static readonly string CSRFTOKEN = "csrftoken";
    /// <summary>
    /// csrftoken_logined
    /// </summary>
    public static readonly string CSRFTOKEN_LOGINED = "csrftoken_logined";
    /// <summary>
    /// LOGINED_TOKEN
    /// </summary>
    public static readonly string LOGINED_TOKEN = "logined_token";

    /// <summary>
    /// username
    /// </summary>
    public static readonly string USERNAME = "username";
    /// <summary>
    /// password
    /// </summary>
    public static readonly string PASSWORD = "password";

	/// <summary>
	/// musicId
	/// </summary>
	public static readonly string MUSICID = "id";

    /// <summary>
    /// 魔法の言葉
    /// </summary>
    public static readonly string CLOUD_PHRASE = "cloud_phrase";

	/// <summary>
	/// バックアップ時に入力するユーザーネームを保存するプレフ
	/// </summary>
	public static readonly string BACKUP_USERNAME = "backup_username";

	/// <summary>
	/// 初期アクセスかどうか
	/// </summary>
	public static readonly string IS_FIRST_ACCESS = "is_firstAccess";

	/// <summary>
	/// 初回ダウンロードかどうか
	/// </summary>
	public static readonly string IS_FIRST_DOWNLOAD = "is_first_download";

	/// <summary>
	/// 作成中かどうか
	/// </summary>
	public static readonly string CREATION_STATUS = "creation_status";

	/// <summary>
	/// クライアントのマスターのバージョン
	/// </summary>
	public static readonly string CLIENT_MASTERDATA_VERSION = "client_masterdata_version";

	/// <summary>
	/// サーバーのマスターのバージョン
	/// </summary>
	public static readonly string SERVER_MASTERDATA_VERSION = "last_sync_data";

    /// <summary>
    /// 強制リセットかどうか
    /// </summary>
    public static readonly string FORCE_RESET = "force_reset";

	/// <summary>
	/// クレジットを表示するかどうか
	/// </summary>
	public static readonly string CREDIT_SHOW_FLAG = "credit_show_flag";

    /// <summary>
    /// 開発者かどうか
    /// </summary>
    public static readonly string IS_STAFF = "is_staff";

    /// <summary>
    /// 選択中のホストネーム
    /// </summary>
    public static readonly string HOST_SELECTED = "host_selected";

	/// <summary>
	/// Client Score management version
	/// </summary>
	public static readonly string CLIENT_SCORE_MANAGE_VERSION = "scoreManageVersion";

	/// <summary>
	/// 前回送ったサーバのscore_management_version
	/// </summary>
	public static readonly string SERVER_SCORE_MANAGE_VERSION = "score_management_version";

	/// <summary>
	/// ルート衰退を判別するためのサーバのscore_management_version
	/// </summary>
	public static readonly string ROOT_SCORE_MANAGE_VERSION = "root_score_management_version";

	/// <summary>
	/// 公開鍵
	/// </summary>
	public static readonly string PUBLIC_KEY = "public_key";
	/// <summary>
	/// プライマリーキー
	/// </summary>
	public static readonly string PRIMARY_KEY = "primary_key";
	/// <summary>
	/// サーバからもらったキー
	/// </summary>
	public static readonly string USER_ASSIGNED_KEY = "user_assigned_key";

	/// <summary>
	/// 共通鍵断定用
	/// </summary>
	public static readonly string HAVE_ASSIGNED_KEY = "have_assign_key";
	/// <summary>
	/// バックアップ作成済みかどうか
	/// </summary>
	public static readonly string BACKUP_CREATED = "backup_created";
	/// <summary>
	/// フレンド検索結果のキー
	/// </summary>
	public static readonly string FRIEND_SEARCHSTATUS = "friend_search_status";
	#endregion

	/// <summary>
	/// A writable shared string, unlike the readonly key names above. It holds whatever value a
	/// caller last assigned.
	/// </summary>
	public static string _encAssignKey = string.Empty;

    #region フルurl
    /// <summary>
    /// 初期アクセス
    /// </summary>
    public static readonly string FIRST_ACCESS = HOST_NAME + "api/requestCSRFToken/";

    /// <summary>
    /// 新規作成
    /// </summary>
    public static readonly string REGISTRATION = HOST_NAME + "api/registration/";

    /// <summary>
    /// ログイン
    /// </summary>
    public static readonly string LOGIN = HOST_NAME + "api/cllogin/";

    /// <summary>
    /// csrftokenの取得
    /// </summary>
    public static readonly string CSRF_TOKEN = HOST_NAME + "api/requestCSRFToken/";

    /// <summary>
    /// 共通鍵交換するための鍵を送る
    /// </summary>
    public static readonly string REQUEST_PUBLIC_KEY = HOST_NAME + "api/send_public_key/";

    /// <summary>
    /// 共通鍵を受け取る
    /// </summary>
    public static readonly string SET_ASSIGN_KEY = HOST_NAME + "api/receive_assigned_client_key/";

    #endregion
}
