/*
 * Shared string keys and defaults for the mission screens: localization keys for the two tab
 * titles, name prefixes that rows combine with a mission id, the key string named LAST_TAB, and
 * NORMAL as the default tab.
 */
using UnityEngine;

public class STMissionContents
{
    public static readonly string LOCALIZE_KEY_NORMAL      = "LOCALIZATION_NORMAL_MISSION";
    public static readonly string LOCALIZE_KEY_DAILY       = "LOCALIZATION_DAILY_MISSION";
    public static readonly string NORMAL_MISSION_INSTANCE_NAME = "NormalMissionItem_";
    public static readonly string DAILY_MISSION_INSTANCE_NAME  = "DailyMissionItem_";
    public static readonly string LAST_TAB                     = "LAST_MISSION_TAB";
    public static readonly MissionCategoryTab DEFAULT_TAB      = MissionCategoryTab.NORMAL;
}
