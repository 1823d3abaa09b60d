/// <summary>
/// Chart difficulty, in the order of the old string codes E, N, H, EH, SP (STScore converts
/// between the two). The value indexes per-difficulty arrays and is passed as an int in intents.
/// MASTER is the list screen's name for the fourth normal-list difficulty, Extra Hard.
/// </summary>
public enum Difficulty
{
	EASY = 0,
	NORMAL = 1,
	HARD = 2,
	EXTRA_HARD = 3,
	SPECIAL = 4,
	MASTER = EXTRA_HARD,

	MAX_DIFFICULTY_COUNT = 5,
}
