/// <summary>
/// Songs of collaborations, by music id (the value is used as the music id). The id of the song
/// is not given in the code, so it stays a placeholder here.
/// </summary>
public enum CollaborationMusic
{
	Lanota_1 = 0,
}
