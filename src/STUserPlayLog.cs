/// <summary>
/// Log of one finished play, sent to the server after the result (save play log). It copies the
/// play's numbers when made, so it can be sent again after the play data is gone. The ST
/// counterpart of the old UserPlayLogModel.
/// </summary>
public class STUserPlayLog
{
	// 送信元のプレイヤーアクティビティ
	public int playerActivityId;
	// 送信元の画面
	public string from_scene_key = string.Empty;
	// ノーツ種別ごとの判定数（無い場合はnull）
	public JSONObject noteListJson;

	private int _musicId;
	private int _scoreId;
	private int _playScore;
	private int _comboCount;
	private int _perfectCount;
	private int _greatCount;
	private int _badCount;
	private int _missCount;
	private bool _isFullCombo;
	private bool _isAllPerfect;
	private ScoreRank _rank;

	public STUserPlayLog(STPlayData data)
	{
		_musicId = data.music.id;
		_scoreId = data.score.id;
		_playScore = data.playScore;
		_comboCount = data.comboCount;
		_perfectCount = data.perfectCount;
		_greatCount = data.greatCount;
		_badCount = data.badCount;
		_missCount = data.missCount;
		_isFullCombo = data.GetIsFullCombo();
		_isAllPerfect = data.GetIsAllPerfect();
		_rank = data.scoreRank;
	}

	/// <summary>
	/// The request body, with the old play log's fields plus the bad count, the activity, the
	/// scene and the per-note-type counts. The rank goes as its letters, "" for none, as in the
	/// old log.
	/// </summary>
	public JSONObject ToJsonData()
	{
		JSONObject jsonData = new JSONObject();
		jsonData.AddField("player_activity_id", playerActivityId);
		jsonData.AddField("from_scene_key", from_scene_key);
		jsonData.AddField("music_id", _musicId);
		jsonData.AddField("score_id", _scoreId);
		jsonData.AddField("play_score", _playScore);
		jsonData.AddField("combo_count", _comboCount);
		jsonData.AddField("perfect_count", _perfectCount);
		jsonData.AddField("great_count", _greatCount);
		jsonData.AddField("bad_count", _badCount);
		jsonData.AddField("miss_count", _missCount);
		jsonData.AddField("is_fullcombo", DataUtility.ConvertBoolToInt(_isFullCombo));
		jsonData.AddField("is_allperfect", DataUtility.ConvertBoolToInt(_isAllPerfect));
		jsonData.AddField("rank", _rank == ScoreRank.NONE ? string.Empty : _rank.ToString());
		if (noteListJson != null)
		{
			jsonData.AddField("note_list", noteListJson);
		}
		return jsonData;
	}
}
