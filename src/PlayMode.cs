/// <summary>
/// How a song is played; chosen on the home screen's mode buttons. The value indexes the
/// buttons' unlock tables.
/// </summary>
public enum PlayMode
{
	FREE = 0,
	RATING = 1,
	RANDOM = 2,
	CHALLENGE = 3,
}
