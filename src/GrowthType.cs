/// <summary>
/// Growth curve of a character. The master data gives it as an int, which indexes the max-level
/// and exp tables of STCharacterMaster; the game names none of the curves.
/// </summary>
public enum GrowthType
{
}
