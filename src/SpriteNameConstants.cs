/*
 * Holds result-screen sprite names for ranks S to C, a fail rank and two clear badges. Every name
 * shares the utility_main_img_ prefix.
 */
using UnityEngine;

public class SpriteNameConstants
{
	#region リザルトシーンのスプライトの名前
	// シーンに表示するランクの画像
	public static readonly string utility_ranks = "utility_main_img_ranks";
	public static readonly string utility_ranka = "utility_main_img_ranka";
	public static readonly string utility_rankb = "utility_main_img_rankb";
	public static readonly string utility_rankc = "utility_main_img_rankc";
	public static readonly string utility_rankfail = "utility_main_img_rankfail";

	public static readonly string utility_allperfect = "utility_main_img_allperfect";
	public static readonly string utility_fullcombo = "utility_main_img_fullcombo";
	#endregion
}
