/*
 * Holds fixed strings for a collaboration event: hashtags and the share text built from them,
 * social account handles, per-platform store links, and the resource names of its sound effects.
 */
using UnityEngine;

public class CollaborationLanotaConstants{
	public static readonly string STE_HASHTAG = "#STELLIGHTS";
	public static readonly string LNT_HASHTAG = "#Lanota";
	/// <summary>
	/// Static readonly fields are initialised in text order, so the two hashtags must stay declared
	/// above this line or they would still be null when it is built.
	/// </summary>
	public static readonly string SHARETEXT   = STE_HASHTAG + " × " + LNT_HASHTAG + " 春のスペシャルコラボ！";

	public static readonly string STE_Twitter_UserName = "@collab_game_a";
	public static readonly string LNT_Twitter_UserName = "@collab_game_b";

	public static readonly string URL_IOS     = "https://links.example/ios";
	public static readonly string URL_ANDROID = "https://links.example/android";

	/// <summary>
	/// Sound-effect resource names for collaboration judgments and actions; the perfect flick sound
	/// has separate left and right versions.
	/// </summary>
	public static readonly string FULLCOMBO 			= "se_achieve_fullcombo_lanota";
	public static readonly string START 				= "se_button_start_lanota";
	public static readonly string SINGLE_NOTE_PERFECT 	= "se_tap_perfect_note_lanota";
	public static readonly string SINGLE_NOTE_GREAT 	= "se_tap_great_note_lanota";
	public static readonly string FLICK_NOTE_PERFECT_RIGHT 	= "se_tap_perfect_flicknote_right_lanota";
	public static readonly string FLICK_NOTE_PERFECT_LEFT 	= "se_tap_perfect_flicknote_left_lanota";
	public static readonly string FLICK_NOTE_GREAT 		= "se_tap_great_flicknote_lanota";
	public static readonly string HOLD_NOTE 			= "se_longtap_holdnote_lanota";
	public static readonly string HOLD_NOTE_OFF 		= "se_longtap_holdnote_off_lanota";
}
