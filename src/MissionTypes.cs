/// <summary>
/// State of a user's daily mission.
/// </summary>
public enum MissionState
{
	SELECT,
	NOTHING,
	EXECUTING,
	COMPLETED,
	CANCEL,
	RECIEVED,
	ENFORCED_COMPLETED,
}

/// <summary>
/// Tabs of the mission screen; the last one shown is kept in PlayerPrefs as its int value.
/// </summary>
public enum MissionCategoryTab
{
	NORMAL = 0,
	DAILY = 1,
}

/// <summary>
/// Kind of a mission condition, one condition table each. The values run from 0 without gaps:
/// STMissionMaster keeps one bucket per value below Length, and the server's condition type is
/// cast to this enum.
/// </summary>
public enum MissionConditionType
{
	MusicScore = 0,
	Notes,
	Combo,
	Fever,
	Score,
	AcquiringItem,
	Consumption,
	Character,
	VideoReward,
	DailyChallengePlay,
	DailyChallengeRanking,
	AchievementPlayerRank,
	Class,

	Length,
}
