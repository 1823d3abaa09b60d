/// <summary>
/// Scene name strings in two sets: an older set with plain names, and a newer set whose names begin
/// with ST, ending with a debug API test scene. Each constant is readonly. Its value, not its
/// identifier, is the name that counts, so every value must match exactly, including case.
/// </summary>
public class STSceneNameConstants
{
    // 旧シーン ここから
    public static readonly string START_SCENE = "StartScene";                    // 初期化シーン
    public static readonly string LIST_SCENE = "ListScene";                       // 楽曲リストシーン
    public static readonly string GAME_SCENE = "GameScene";                       // ゲームシーン
    public static readonly string RESULT_SCENE = "ResultScene";                   // リザルトシーン
    public static readonly string CREDIT_SCENE = "CreditScene";                   // クレジットシーン

    public static readonly string STFIRST_LOGIN_SCENE = "STFirstLoginScene";      // 初期ログインシーン ( データ移行用 )

    public static readonly string TUTORIAL_SCENE = "TutorialScene";
    public static readonly string STORE_SCENE = "StoreScene";
    public static readonly string NETWORK_CONNECTION_SCENE = "NetworkConnectionScene";
    public static readonly string JUDGE_ADJUST_SCENE = "JudgeAdjustScene";
    public static readonly string CUESHEET_LOADER_SCENE = "CueSheetLoaderScene";
    // 旧シーン ここまで


    // 新シーンここから
    public static readonly string STSTART_SCENE = "STStartScene";                //STInitializeManagerシーン
    /// <summary>
    /// The value spells NetWork with a capital W, unlike the identifier; references must use it as
    /// written.
    /// </summary>
    public static readonly string STNETWORK_CONNECTION_SCENE = "STNetWorkConnectionScene";
    //ホームシーン
    public static readonly string STHOME_SCENE = "STHomeScene";
    //楽曲リストシーン
    public static readonly string STLIST_SCENE = "STListScene";
    //オプションシーン
    public static readonly string STOPTION_SCENE = "STOptionScene";
    //フレンドシーン
    public static readonly string STFRIEND_SCENE = "STFriendScene";
    //ニュースシーン
    public static readonly string STNEWS_SCENE = "STNewsScene";
    //オンライン対戦シーン
    public static readonly string STCHALLENGE_SCENE = "STChallengeScene";
    //オンライン対戦カレンダーシーン
    public static readonly string STCHALLENGE_CALENDAR_SCENE = "STChallengeCalendarScene";
    //バックアップシーン
    public static readonly string STBACKUP_SCENE = "STBackupScene";
    //スタート画面シーン
    public static readonly string STGAMESTART_SCENE = "STGameStartScene";
    /// <summary>
    /// Game, result, tutorial and credit each also have an older counterpart in the first set.
    /// </summary>
    public static readonly string STGAME_SCENE = "STGameScene";
    public static readonly string STRESULT_SCENE = "STResultScene";
    public static readonly string STTUTORIAL_SCENE = "STTutorialScene";
    public static readonly string STCREDIT_SCENE = "STCreditScene";
    // コンタクトシーン
    public static readonly string STCONTACT_SCENE = "STContactScene";
    //クラップ選択シーン
    public static readonly string STCLAP_SELECTION_SCENE = "STClapSelectionScene";
    //プレイヤーレベルアップシーン
    public static readonly string STPLAYER_LEVEL_UP_SCENE = "STPlayerLevelUpScene";
    //プレイヤーシーン
    public static readonly string STPROFILE_SCENE = "STProfileScene";
    /// <summary>
    /// The value spells Permmision as written, and references must use it unchanged.
    /// </summary>
    public static readonly string STPERMMISION_REQUEST_SCENE = "STPermmisionRequestScene";
    public static readonly string STCUESHEET_LOADER_SCENE = "STCueSheetLoaderScene";
    /// <summary>
    /// The identifiers read CHARACER, and the animation scene's value is STCharacterExpScene rather
    /// than a name built from its identifier.
    /// </summary>
    public static readonly string STCHARACER_SCENE = "STCharacterScene";
    public static readonly string STCHARACER_EXP_ANIMATION_SCENE = "STCharacterExpScene";
    public static readonly string STSHOP_SCENE = "STShopScene";
    //MISSIONシーン
    public static readonly string STMISSION_SCENE = "STMissionScene";
    public static readonly string STNOTES_SKIN_SCENE = "STNotesSkinScene";
    public static readonly string STCHARACTER_SELECT_SCENE = "STCharacterSelectScene";
    // メール用シーン
    public static readonly string STMAIL_SCENE = "STMailScene";
    // ランキングイベント用シーン
    public static readonly string STEVENT_SCENE = "STEventScene";
    // ランキングイベント報酬ページ用シーン
    public static readonly string STEVENT_REWARD_SCENE = "STEventRewardScene";
    // ランキングイベントランキングシーン
    public static readonly string STEVENT_RANKING_SCENE = "STEventRankingScene";
    public static readonly string STCHARACTER_SKIN_SCENE = "STCharacterSkinScene";

    // API TEST for Debug
    public static readonly string STAPI_TEST_SCENE = "STApiTestScene";
}
