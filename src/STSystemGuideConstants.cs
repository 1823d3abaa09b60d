/*
 * Resource paths of the guide assets. Each is built from BASE_PATH plus the asset name and passed
 * to Resources.Load by the guide manager.
 */
using UnityEngine;

public class STSystemGuideConstants {
	/// <summary>
	/// Static initializers run in declaration order, so BASE_PATH must stay first. If it were moved
	/// below, the paths built before it would get a null prefix and contain only the asset name.
	/// </summary>
	public static readonly string BASE_PATH = "UI/STSystemGuide/";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_CHARACTER_MAIN = BASE_PATH + "STSystemGuideScriptCharacterMain";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_GAME_START = BASE_PATH + "STSystemGuideScriptGameStart";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_HOME = BASE_PATH + "STSystemGuideScriptHome";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_MAIL = BASE_PATH + "STSystemGuideScriptMail";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_MISSION = BASE_PATH + "STSystemGuideScriptMission";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_PLAY_REWARD = BASE_PATH + "STSystemGuideScriptPlayReward";
	/// <summary>
	/// Loaded by the shop scene controller on Start to show the shop guide if it hasn't been seen.
	/// </summary>
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_SHOP = BASE_PATH + "STSystemGuideScriptShop";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_VIDEO_REWARD = BASE_PATH + "STSystemGuideScriptVideoReward";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_FRIEND = BASE_PATH + "STSystemGuideScriptFriend";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_RATING_MODE = BASE_PATH + "STSystemGuideScriptRatingMode";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_RANDOM_MODE = BASE_PATH + "STSystemGuideScriptRandomMode";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_CHALLENGE_MODE = BASE_PATH + "STSystemGuideScriptChallengeMode";
	public static readonly string SYSTEM_GUIDE_SCRIPT_PATH_LIST = BASE_PATH + "STSystemGuideScriptList";
}
