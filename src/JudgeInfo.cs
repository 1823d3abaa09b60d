/// <summary>
/// Result of judging one note: how far off the touch was in seconds and the judgement it got.
/// </summary>
public struct JudgeInfo
{
	public float distance;
	public GameSceneConstants.JudgeType judgeType;
}
