/// <summary>
/// プレイ終了時のSTDetailPlayData生成のためだけに必要なクラス
/// プレイ終了時にSTDetailPlayDataを生成しサーバに送信する。
/// </summary>
public class STDetailPlayDataManager
{
	private static STDetailPlayDataManager _instance;
	/// <summary>
	/// Null until the first SetIsEnteredFever or CountupNoteCount call, and null again after
	/// DestroyDetailPlayData. Readers treat null as no data and return false or a null JSON.
	/// </summary>
	private STDetailPlayData _detailPlayData;

	public STDetailPlayDataManager()
	{
	}

	public static STDetailPlayDataManager instance{
		get {
			if(_instance == null) {
				_instance = new STDetailPlayDataManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 詳細データ初期化
	/// </summary>
	private void InitDetailPlayData()
	{
		_detailPlayData = null;
		_detailPlayData = new STDetailPlayData();
	}

	/// <summary>
	/// フィーバーに入ったか記録
	/// </summary>
	public void SetIsEnteredFever(bool value)
	{
		if(_detailPlayData == null) {
			InitDetailPlayData();
		}
		_detailPlayData.isEnteredFever = value;
	}
	/// <summary>
	/// フィーバータイムに入ったか取得
	/// </summary>
	public bool GetIsEnteredFever()
	{
		if(_detailPlayData == null)
		{
			return false;
		}

		return	_detailPlayData.isEnteredFever;
	}


	public void CountupNoteCount(NoteVariables.NoteType noteType, GameSceneConstants.JudgeType judgment)
	{
		// Creates the record lazily, so counting works without a setup call. The map only holds
		// keys 0 through 8, so a note type whose int value is outside that range throws
		// KeyNotFoundException from the dictionary indexer.
		if(_detailPlayData == null) {
			InitDetailPlayData();
		}

		// DetailPalyDataにプレイデータを格納していく
		STNoteJudgment noteJudgment = FindNoteJudgmentsByNoteType((int)noteType);

		// NOT_JUDGE, and any judgment not listed, leaves every count unchanged.
		switch(judgment)
		{
		case GameSceneConstants.JudgeType.PERFECT: //パーフェクト
			noteJudgment.PerfectCountup();
			break;
		case GameSceneConstants.JudgeType.GREAT: //グレート
			noteJudgment.GreatCountup();
			break;
		case GameSceneConstants.JudgeType.BAD: //ずらし
			noteJudgment.BadCountup();	
			break;
		case GameSceneConstants.JudgeType.MISS: //ミス			
			noteJudgment.MissCountup();			
			break;
		case GameSceneConstants.JudgeType.NOT_JUDGE: //判定なし
			break;
		}
	}

	private STNoteJudgment FindNoteJudgmentsByNoteType(int noteType)
	{
		return _detailPlayData.noteJudgmentsMap[noteType];
	}

	/// <summary>
	/// プレイ終了時のノートのプレイ情報を作成
	/// </summary>
	public JSONObject CreateNoteListJson()
	{
		// Returns null rather than an empty list when nothing has been recorded since the start or
		// since DestroyDetailPlayData.
		if(_detailPlayData == null) {
			return null;
		}

		JSONObject noteListJson = new JSONObject ();
		// Emits one object per map entry, so all nine note types appear even when their counts are
		// zero.
		foreach(STNoteJudgment noteData in _detailPlayData.noteJudgmentsMap.Values) {
            JSONObject noteJson = new JSONObject();
            noteJson.AddField("note_type", (int)noteData._noteType);
            noteJson.AddField("perfect_count", noteData.perfectCount);
            noteJson.AddField("great_count", noteData.greatCount);
            noteJson.AddField("bad_count", noteData.badCount);
            noteJson.AddField("miss_count", noteData.missCount);
            noteListJson.Add (noteJson);
		}
		return noteListJson;
	}

	public void DestroyDetailPlayData()
	{
		// The next count or fever flag then starts a fresh all-zero record.
		_detailPlayData = null;
	}
}
