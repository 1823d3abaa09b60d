/*
 * Holds the names of audio cues and sound effects, animation states, movies, sprite paths,
 * note-skin folders and stored-settings keys used across scenes. Several values are built from
 * others during type initialization; for example, the skin folders come from
 * PATH_SKIN_FOLDERPREFIX and the item sprite paths from RESOURCES_PATH_COMMON_SPRITES. Because
 * initializers run in textual order, each of these must stay below the fields it uses.
 */
using UnityEngine;

/// <summary>
/// 各シーンで使用するリソースの名前を書いておくところ
/// </summary>
public class ResourceNameConstants
{
	#region CueSheetのキュー名
	public static readonly string CUENAME_BGM = "BGM";
	public static readonly string CUENAME_SE = "SE";
	public static readonly string CUENAME_MUSIC = "Music";
	public static readonly string CUENAME_CLAP = "ClapSound";
	#endregion

	#region StartSceneのリソース
	public static readonly string STARTMOVIE = "bgm_movie"; // スタート画面で流れるBGM
	#endregion

	#region ResultSceneのリソース
	public static readonly string RESULTBGM = "bgm_result"; // リザルト画面で流れるBGM
	#endregion

	#region CreditSceneのリソース
	public static readonly string CHANGESETTINGS = "se_setting_button"; // 設定を変更した時になるSE
	#endregion

	#region ListSceneのリソース
	public static readonly string PUSHTAPTOSTART = "se_button_start";	// スタートボタンを押した時のSE
	#endregion

	#region GameSceneのリソース
	public static readonly string CLOCKHAND = "se_clockhand";	// 時計の針の音
	public static readonly string FULLCOMBO = "se_achieve_fullcombo";	// フルコンボ成功時の音
	public static readonly string RANKS = "se_achieve_rank_s";	// ランクS成功時の音
	public static readonly string RANKA = "se_achieve_rank_a";	// ランクA成功時の音
	public static readonly string RANKB = "se_achieve_rank_b";	// ランクB成功時の音
	public static readonly string RANKC = "se_achieve_rank_c";	// ランクC成功時の音
	public static readonly string RANKD = "se_achieve_rank_d";  // ランクD成功時の音
	public static readonly string SCORECOUNTUP = "se_countup_score";	// スコアカウントアップの音
	#endregion

	#region SelectSceneのリソース
	public static readonly string PUSHPLAYBUTTON = "se_button_play";	// 曲選択画面でプレイボタンを押した時のSE
	public static readonly string LISTSCROLL = "se_scroll_list";	// 曲選択
	public static readonly string PAYMUSIC = "se_release_paymusic"; // 課金曲
	#endregion

	#region ちょとここに書きたいid類
	public static readonly string PUSHBUTTON = "se_button_normal"; // ボタン押下時の音
	public static readonly string PUSHBACKBUTTON = "se_button_back"; // ボタンバック時の音
	#endregion

	#region 起動オリジナルsesuのやつ
	public static readonly string LOGOANIMATION = "se_logo_animetion";
	#endregion

	#region ポーズ画面や遊び方ボタンで利用するもの
	/// <summary>
	/// BUTTONPAUSE and BUTTONPAUSEBACK hold the same string as PUSHBUTTON, so all three name one
	/// sound. Changing one alone makes them differ.
	/// </summary>
	public static readonly string BUTTONPAUSE = "se_button_normal";	// ポーズボタンを押したときのSE
	public static readonly string BUTTONPAUSEBACK = "se_button_normal"; // ポーズから戻るときのSE

	#endregion

	#region ListSceneのやつ
	public static readonly string PUSHCHANGEDIFFICULTYBUTTON = "se_button_difficulty"; // 難易度切り替え
	#endregion

	#region GameSceneのノーツ音
	/// <summary>
	/// ノートのミスのSE。イニシャルポジションはnoteの設定と一緒
	/// </summary>
	public static readonly string NOTEMISS = "se_tap_miss_note";
	/// <summary>
	/// ノートのパーフェクトのSE。イニシャルポジションはnoteの設定と一緒
	/// </summary>
	public static readonly string NOTEPERFECT = "se_tap_perfect_note";
	/// <summary>
	/// ロングノートロングタップ時のSE。押している間再生し続ける
	/// </summary>
	public static readonly string HOLDLONGTAP = "se_longtap_holdnote";
	/// <summary>
	/// フリックノートパーフェクト時のSE。フリックを開始した時に再生
	/// </summary>
	public static readonly string FLICKPERFECT = "se_tap_perfect_flicknote";
	/// <summary>
	/// ロングノートホールド外れた時のSE。
	/// </summary>
	public static readonly string HOLDLONGOFF = "se_longtap_holdnote_off";
	#endregion

	#region 個別手拍子音設定
	public static readonly string CLAPOFF = "se_tap_none";
	// オブジェクトを引っ張るOnOffをつけるためのKey
	public static readonly string CLAP_SELECTION_KEY_SINGLE = "SINGLE_SECTION";
	/// <summary>
	/// These section keys end in _SECTION. The load keys below are different strings, each equal to
	/// its own field name.
	/// </summary>
	public static readonly string CLAP_SELECTION_KEY_DOUBLE = "DOUBLE_SECTION";
	public static readonly string CLAP_SELECTION_KEY_SCRATCH = "SCRATCH_SECTION";
	public static readonly string CLAP_SELECTION_KEY_FLICK = "FLICK_SECTION";
	public static readonly string CLAP_SELECTION_KEY_HOLD = "HOLD_SECTION";
	public static readonly string CLAP_SELECTION_KEY_HOLDOFF = "HOLDOFF_SECTION";
	public static readonly string CLAP_SELECTION_KEY_MISS = "MISS_SECTION";

	// 設定を読み込む時用のKey
	public static readonly string CLAP_SELECTION_KEY_SINGLE_MISS = "CLAP_SELECTION_KEY_SINGLE_MISS";
	public static readonly string CLAP_SELECTION_KEY_DOUBLE_MISS = "CLAP_SELECTION_KEY_DOUBLE_MISS";
	public static readonly string CLAP_SELECTION_KEY_SCRATCH_MISS = "CLAP_SELECTION_KEY_SCRATCH_MISS";
	public static readonly string CLAP_SELECTION_KEY_FLICK_MISS = "CLAP_SELECTION_KEY_FLICK_MISS";
	public static readonly string CLAP_SELECTION_KEY_HOLD_MISS = "CLAP_SELECTION_KEY_HOLD_MISS";

	// 音量読み込み用のKeyに管理してる値(0f - 1f)
	public static readonly string MISSVOLUME = "missvolume";
	/// <summary>
	/// These four strings are storage keys for the 0f–1f volumes. Changing one leaves previously
	/// saved volumes under the old key.
	/// </summary>
	public static readonly string PERFECTVOLUME = "perefectvolume";
	public static readonly string HOLDVOLUME = "holdvolume";
	public static readonly string FLICKVOLUME = "flickvolume";
	#endregion

	#region ノーツスキンの選択と読み込みのための定数
	/// <summary>
	/// Display names and folders are separate strings: "Flare" pairs with the ThinFlare/ folder and
	/// "Quartz" with Square/.
	/// </summary>
	public static readonly string NAME_SKIN_DEFAULT = "Default";
	public static readonly string NAME_SKIN_THINFLARE = "Flare";
	public static readonly string NAME_SKIN_SQUARE = "Quartz";
	/// <summary>
	/// Ends in a slash, so the composed folders do too; for example, PATH_SKIN_DEFAULT becomes
	/// "Sprites/GameScene/Note/Default/".
	/// </summary>
	public static readonly string PATH_SKIN_FOLDERPREFIX = "Sprites/GameScene/Note/";
	public static readonly string PATH_SKIN_DEFAULT = PATH_SKIN_FOLDERPREFIX + "Default/";
	public static readonly string PATH_SKIN_THINFLARE = PATH_SKIN_FOLDERPREFIX + "ThinFlare/";
	public static readonly string PATH_SKIN_SQUARE = PATH_SKIN_FOLDERPREFIX + "Square/";

	/// <summary>
	/// All three skins use the same sprite sheet names and differ only by folder. Default and
	/// Square define a hold-effect sprite name, while ThinFlare defines only the two sheets.
	/// </summary>
	public static readonly string NAME_SKIN_DEFAULT_NORMALSPRITE = "game_notespritesheetDither";
	public static readonly string NAME_SKIN_DEFAULT_COLORSCHEMESPRITE = "game_note_colorschemeDither";
	public static readonly string NAME_SKIN_DEFAULT_HOLDEFFECTSPRITE = "game_holdnote_arroweffectDither";

	public static readonly string NAME_SKIN_THINFLARE_NORMALSPRITE = "game_notespritesheetDither";
	public static readonly string NAME_SKIN_THINFLARE_COLORSCHEMESPRITE = "game_note_colorschemeDither";

	public static readonly string NAME_SKIN_SQUARE_NORMALSPRITE = "game_notespritesheetDither";
	public static readonly string NAME_SKIN_SQUARE_COLORSCHEMESPRITE = "game_note_colorschemeDither";
	public static readonly string NAME_SKIN_SQUARE_HOLDEFFECTSPRITE = "game_holdnote_arroweffectDither";
	#endregion

	#region STシーンのSE
	public static readonly string RANKSS = "se_achieve_rank_ss";	// ランクSS成功時の音
	public static readonly string SE_COMMON_POSITIVE = "se_button_positive";
	public static readonly string SE_COMMON_NEGATIVE = "se_button_negative";
	public static readonly string SE_GAME_SUCCESS = "se_game_success";
	public static readonly string SE_GAME_FAIL = "se_game_failed";
	public static readonly string SE_CHARACTER_LEVEL_UP = "se_character_levelup";
	public static readonly string SE_CHARACTER_LEVEL_UP_FLARE = "se_character_levelup_flare";
	public static readonly string SE_PLAYER_LEVEL_UP2 = "se_player_levelup_02";
	public static readonly string SE_RANDOM_MODE_ROULETTE = "se_random_roulette";
	public static readonly string SE_TOAST = "se_toast";
	#endregion

	#region STシーンのアニメーションステート名
	/// <summary>
	/// State names must match the Animator states exactly, since lookups by name find nothing
	/// otherwise.
	/// </summary>
	public static readonly string RESOURCES_FADE_IN_STARTSCENE_TITLE = "FadeInTitle";
	public static readonly string RESOURCES_FADE_OUT_REMOVE_ANIMATION = "FadeOutRemove";
	public static readonly string RESOURCES_HOME_PRESENT_ICON_LIST_ENTER_ANIMAITON = "PresentIconListEnter";
	public static readonly string RESOURCES_HOME_PRESENT_ICON_LIST_EXIT_ANIMAITON = "PresentIconListExit";
	public static readonly string RESOURCES_LIST_COVER_ENTER_ANIMATION = "CoverEnter";
	#endregion

	#region STシーンのムービー (StreamingAssetsからの相対パス)
	public static readonly string RESOURCES_PATH_CLASS_UP_MOVIE = "class_up.usm";
	public static readonly string RESOURCES_PATH_CLASS_DOWN_MOVIE = "class_down.usm";
	#endregion

	#region STシーンのスプライト (Resourcesからのパス、フォルダは"/"で終わる)
	public static readonly string RESOURCES_PATH_COMMON_SPRITES = "UI/Common/Sprites/";
	/// <summary>
	/// Composed from the common folder declared just above it: "UI/Common/Sprites/Class/".
	/// </summary>
	public static readonly string RESOURCES_PATH_CLASS_SPRITES = RESOURCES_PATH_COMMON_SPRITES + "Class/";
	public static readonly string RESOURCES_SPRITE_DIFFICULTY_EASY = "common_difficulty_easy";
	public static readonly string RESOURCES_SPRITE_DIFFICULTY_NORMAL = "common_difficulty_normal";
	public static readonly string RESOURCES_SPRITE_DIFFICULTY_HARD = "common_difficulty_hard";
	public static readonly string RESOURCES_SPRITE_DIFFICULTY_SPECIAL = "common_difficulty_special";
	/// <summary>
	/// Item sprites are named by ItemType value: common_item_img0{id} (the "_small" ones beside
	/// them are used by reward dialogs).
	/// </summary>
	public static readonly string ITEM_SPRITE_PATH_ORB = RESOURCES_PATH_COMMON_SPRITES + "items/common_item_img00";
	/// <summary>
	/// Same prefix as the orb path, with the trailing digits counting up. For example, this
	/// resolves to "UI/Common/Sprites/items/common_item_img01", with no file extension.
	/// </summary>
	public static readonly string ITEM_SPRITE_PATH_RUNE = RESOURCES_PATH_COMMON_SPRITES + "items/common_item_img01";
	public static readonly string ITEM_SPRITE_PATH_BOOST = RESOURCES_PATH_COMMON_SPRITES + "items/common_item_img02";
	public static readonly string ITEM_SPRITE_PATH_PLAYER_EXP = RESOURCES_PATH_COMMON_SPRITES + "items/common_item_img03";
	public static readonly string ITEM_SPRITE_PATH_CHARA_EXP = RESOURCES_PATH_COMMON_SPRITES + "items/common_item_img04";
	/// <summary>
	/// カバー画像アセットバンドルの既定の画像名
	/// </summary>
	public static readonly string RESOURCES_LIST_COVER_DEFAULT = "cover_default";
	#endregion

	#region 名前が無い時
	/// <summary>
	/// Fallback string for cases where a name is missing.
	/// </summary>
	public static readonly string NAME_UNKNOWN = "Unknown";
	#endregion
}
