/// <summary>
/// Judgement of a note as the ST views see it. The judge int that reaches them comes from
/// GameSceneConstants.JudgeType, so the shared values keep its numbers (PERFECT 0, GREAT 1,
/// MISS 2, NOT_JUDGE 3); BAD and FAIL come after them.
/// </summary>
public enum JudgeType
{
	PERFECT = 0,
	GREAT = 1,
	MISS = 2,
	NOT_JUDGE = 3,
	BAD = 4,
	FAIL = 5,
}
