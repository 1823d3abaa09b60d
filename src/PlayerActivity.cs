/// <summary>
/// State of the old-generation play session against the server: whether the user is logged in,
/// and the play log of the last result waiting to be sent. A play is reported as "start" and
/// "result" to the player-activity API; only after the server accepts the result is the score
/// (the save-play-log request) sent. A log that cannot go out is kept in the local database.
/// </summary>
public class PlayerActivity
{
	public static readonly PlayerActivity instance = new PlayerActivity();

	/// <summary>
	/// Set by a successful login; cleared when the server answers maintenance or an old version.
	/// </summary>
	public bool isLogin = false;

	/// <summary>
	/// Set when an activity request of this play failed.
	/// </summary>
	public bool isFailed = false;

	/// <summary>
	/// The log of the last result, until it is sent or saved.
	/// </summary>
	public UserPlayLogModel playLog;

	/// <summary>
	/// The save-play-log request of the last result, sent by SetScore.
	/// </summary>
	public CLHttpRequest request;

	/// <summary>
	/// A play starts: reports "start" while logged in.
	/// </summary>
	public void SetStart()
	{
		isFailed = false;
		if (!isLogin)
		{
			return;
		}
		PlayerActivityController.SendCheckPlayerActivityStartRequest("start");
	}

	/// <summary>
	/// The result is ready: reports "result". Offline, or after the start report failed, the log
	/// is kept in the local database for a later upload instead.
	/// </summary>
	public void SetResult()
	{
		if (!isLogin || isFailed)
		{
			if (playLog != null)
			{
				playLog.SetData();
			}
			SentScore();
			return;
		}
		PlayerActivityController.SendCheckPlayerActivityResultRequest("result");
	}

	/// <summary>
	/// The server accepted the result: sends the waiting play log.
	/// </summary>
	public void SetScore()
	{
		if (request != null)
		{
			request.send();
		}
	}

	/// <summary>
	/// The play log has been sent or saved; nothing is waiting any more.
	/// </summary>
	public void SentScore()
	{
		request = null;
		playLog = null;
	}
}
