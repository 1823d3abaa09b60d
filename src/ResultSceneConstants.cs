/*
 * Holds result-screen data: an ordered table of score character indexes, and per-rank arrays of
 * localized share-text keys built from one prefix.
 */
using UnityEngine;

public class ResultSceneConstants
{
	/// <summary>
	/// スコアの文字の順番
	/// </summary>
	public static readonly int[] ScoreSENum =
	{	
		13,  // カンマ
		9,   // 0
		10,  // 1
		11,  // 2
		12,	 // 3
	};

	public static readonly string KEY_PREFIX_TWITTER_TEXT = "LOCALAZATION_TWITTER_";		// Twitter用テキストを検索するときのキーのprefix

	/// <summary>
	/// Built from the prefix above, which must stay declared first. Rank S gets keys 1 to 3, and
	/// ranks A to D get one each, 4 to 7.
	/// </summary>
	public static readonly string[] s_twitterTextkeys_SRank = {
		KEY_PREFIX_TWITTER_TEXT + "1",		// ランクSのツイート文章のキー
		KEY_PREFIX_TWITTER_TEXT + "2",		// ランクSのツイート文章のキー
		KEY_PREFIX_TWITTER_TEXT + "3"		// ランクSのツイート文章のキー
	};

	public static readonly string[] s_twitterTextkeys_ARank = {
		KEY_PREFIX_TWITTER_TEXT + "4"		// ランクAのツイート文章のキー
	};

	public static readonly string[] s_twitterTextkeys_BRank = {
		KEY_PREFIX_TWITTER_TEXT + "5"		// ランクBのツイート文章のキー
	};

	public static readonly string[] s_twitterTextkeys_CRank = {
		KEY_PREFIX_TWITTER_TEXT + "6"		// ランクCのツイート文章のキー
	};

	public static readonly string[] s_twitterTextkeys_DRank = {
		KEY_PREFIX_TWITTER_TEXT + "7"		// ランクDのツイート文章のキー
	};
}
