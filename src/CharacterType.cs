/// <summary>
/// Playable characters by character id: a character id is cast straight to this enum, and the
/// value indexes the six view-model slots of STCharacterViewModelManager (ids 0 to 5).
/// SILENNIA is the first character, shown by default and to guests.
/// </summary>
public enum CharacterType
{
	CHARACTER_ID_01 = 1,
	SILENNIA = CHARACTER_ID_01,
}
