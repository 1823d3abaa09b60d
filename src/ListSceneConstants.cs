using UnityEngine;

public class ListSceneConstants
{
	#region リストシーンの定数
	/// <summary>
	/// 選択された曲のパネルを動かす距離
	/// </summary>
	public static readonly float s_listItemMoveLengthX = 19;

	/// <summary>
	/// リストアイテムのデフォルトのポジション
	/// </summary>
	public static readonly float s_listItemDefaultPosition = -300f;

	/// <summary>
	/// メニューボタンが動く時間
	/// </summary>
	public static readonly float s_menuButtonsMoveAnimationTime = 0.15f;

	/// <summary>
	/// リストアイテムが画面からアウトするのにかける時間
	/// </summary>
	public static readonly float s_listItemMoveOutAnimationTime = 0.4f;

	/// <summary>
	/// メニューボタンのアニメーションの開始の遅延時間
	/// </summary>
	public static readonly float s_menuButtonsMoveAnimationDelayTime = 0.08f;

	/// <summary>
	/// expertのスプライトの名前
	/// </summary>
	public static readonly string FocusNormal = "FocusImage_Normal";
	/// <summary>
	/// masterのスプライトの名前
	/// </summary>
	public static readonly string FocusHard = "FocusImage_Hard";
	/// <summary>
	/// 未購入曲用のスプライトの名前
	/// </summary>
	public static readonly string FocusNonBuy = "FocusImage_NonBuy";
	/// <summary>
	/// expertのプレイボタンのスプライトの名前
	/// </summary>
	public static readonly string PlayButtonNormal = "PlayButton_Normal";
	/// <summary>
	/// masterのプレイボタンのスプライトの名前
	/// </summary>
	public static readonly string PlayButtonHard = "PlayButton_Hard";
	/// <summary>
	/// 未購入曲用のプレイボタンのスプライトの名前
	/// </summary>
	public static readonly string PlayButtonNonBuy = "PlayButton_Buy";
	/// <summary>
	/// expertのフッターのスプライトの名前
	/// </summary>
	public static readonly string FooterNormal = "FooterImage_Normal";
	/// <summary>
	/// masterのフッターのスプライトの名前
	/// </summary>
	public static readonly string FooterHard = "FooterImage_Hard";
	/// <summary>
	/// 未購入曲用のフッターのスプライトの名前
	/// </summary>
	public static readonly string FooterNonBuy = "FooterImage_NonBuy";
	/// <summary>
	/// expertのリストアイテムのスプライトの名前
	/// </summary>
	public static readonly string ListItemNormal = "selectscene_list_small_normal_0";
	/// <summary>
	/// masterのリストアイテムのスプライトの名前
	/// </summary>
	public static readonly string ListItemHard = "selectscene_list_small_hard_0";
	/// <summary>
	/// 未購入曲用のリストアイテムのスプライトの名前
	/// </summary>
	public static readonly string ListItemNonBuy = "selectscene_list_small_locked_0";
	/// <summary>
	/// expert
	/// </summary>
	public static readonly string DiffTextNormal = "Normal";
	/// <summary>
	/// master
	/// </summary>
	public static readonly string DiffTextHard = "Hard";
	/// <summary>
	/// 未購入曲
	/// </summary>
	public static readonly string DiffTextLocked = "selectscene_lockedtext";

	/// <summary>
	/// メニューボタンのスプライトの名前
	/// </summary>
	public static readonly string MenuButtonSpriteName = "MenuButton";
	/// <summary>
	/// メニューボタン押下中のスプライトの名前
	/// </summary>
	public static readonly string IsPushedMenuButtonSpriteName = "pushedMenuButton";

	/// <summary>
	/// それぞれのランクのスプライトの名前
	/// </summary>
	public static readonly string[] RankImage =
	{
		"JEWEL_S",		// 0
		"JEWEL_A",		// 1
		"JEWEL_B",		// 2
		"JEWEL_C",		// 3
		"JEWEL_D",		// 4
		"JEWEL_N",		// 5
	};

	/// <summary>
	/// それぞれの星座のスプライトの名前
	/// </summary>
	public static readonly string[] ChapterBatchImage =
	{
		"ZodiacMark_Stellight",		// 0
		"ZodiacMark_Pisces",		// 1
		"ZodiacMark_Sagitarius",	// 2
		"ZodiacMark_Virgo",			// 3
		"ZodiacMark_Aries"			// 4
	};

	/// <summary>
	/// ユーザーが初期プレイしたかどうか
	/// </summary>
	public static readonly string IS_FIRST_PLAY = "is_first_play";

	/// <summary>
	/// デバイストークンの自動登録が成功したかどうか
	/// </summary>
	public static readonly string IS_RESIST_DEVICE_TOKEN = "is_resist_deviceToken";
	#endregion
}
