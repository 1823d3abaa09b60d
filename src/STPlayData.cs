/*
 * Holds the state of one song play: the music, the difficulty score, the note list, judgement
 * counts, score and flags, plus fever thresholds. Fever note counts are read lazily from
 * FeverParameterTable for the current difficulty and cached until ResetData clears both the cache
 * and the table. Most counters and flags are stored XORed with MemoryDescription.GetKey() and
 * decoded in their accessors, so the backing fields only mean something through those accessors.
 * ResetData writes encoded zeros into every counter; a fresh field of 0 decodes to the key rather
 * than to 0, so it must run before the counters are read.
 */
using System.Collections.Generic;


public class STPlayData
{
    // 楽曲
    public STMusic music;
    // 楽曲ごとの難易度を管理するクラス
    public STScore score;
    public float SongLatency;
    // プレイ中に使用するノーツリスト
    public List<NoteVariables> NotesList;


    
    // フィーバー準備中のノーツ数
    private int _feverPrepareNotesCount = 0;
    void SettingFeverPrepareNotesCount()
    {
		// Zero doubles as "not loaded", so a table value of 0, or a difficulty not listed below,
		// is looked up again on every call.
		if(_feverPrepareNotesCount > 0)
		{
			return;
		}

        switch (score.difficulty)
        {
            case Difficulty.EASY:
                _feverPrepareNotesCount = FeverParameterTable.GetInstance().eFeverPrepareNotesCount;
                break;
            case Difficulty.NORMAL:
                _feverPrepareNotesCount = FeverParameterTable.GetInstance().nFeverPrepareNotesCount;
                break;
            case Difficulty.HARD:
                _feverPrepareNotesCount = FeverParameterTable.GetInstance().hFeverPrepareNotesCount;
                break;
            case Difficulty.SPECIAL:
                _feverPrepareNotesCount = FeverParameterTable.GetInstance().sFeverPrepareNotesCount;
                break;
            case Difficulty.EXTRA_HARD:
                _feverPrepareNotesCount = FeverParameterTable.GetInstance().exFeverPrepareNotesCount;
                break;
		}
	}
	/// <summary>
	/// These getters fill the cache on first use and return the cached value afterwards.
	/// </summary>
	public int GetFeverPrepareNotesCount()
	{
		SettingFeverPrepareNotesCount();
		return _feverPrepareNotesCount;
	}
	public int GetFeverNotesCount()
	{
		SettingFeverNotesCount();
		return _feverNotesCount;
	}


	int _feverNotesCount = 0;
	void SettingFeverNotesCount()
	{
		if(_feverNotesCount > 0)
		{
			return;
		}

		switch (score.difficulty)
		{
			// フィーバー
			case Difficulty.EASY:
				this._feverNotesCount = FeverParameterTable.GetInstance().eFeverNotesCount;
				break;
			case Difficulty.NORMAL:
				this._feverNotesCount = FeverParameterTable.GetInstance().nFeverNotesCount;
				break;
			case Difficulty.HARD:
				this._feverNotesCount = FeverParameterTable.GetInstance().hFeverNotesCount;
				break;
			case Difficulty.SPECIAL:
				this._feverNotesCount = FeverParameterTable.GetInstance().sFeverNotesCount;
				break;
			case Difficulty.EXTRA_HARD:
				this._feverNotesCount = FeverParameterTable.GetInstance().exFeverNotesCount;
				break;
		}
    }


    private int _playScore;
    private ScoreRank _scoreRank;
    private int _perfectCount;
    private int _greatCount;
    private int _badCount;
    private int _missCount;
	private int _comboCount;
    /// <summary>
    /// These three flags keep a bool as an int so the same XOR encoding applies to them.
    /// </summary>
    private int _isFullCombo;
    private int _isAllPerfect;
    private int _continueCount;
    private int _isGameOver;
    private PlayMode _playMode;


    // 計算に使用するための倍率
    private float _missMag = 0;
    /// <summary>
    /// Weights for each judgement in the achievement rate: Perfect counts fully, Great half, Bad a
    /// tenth, Miss nothing.
    /// </summary>
    private float _perfectMag = 1;
    private float _greatMag = 0.5f;
    private float _badMag = 0.1f;



	public float GetAchivementPercentage()
	{
		float h_perfect_mag = (perfectCount * _perfectMag);
		float h_great_mag   = (greatCount   * _greatMag);
		float h_bad_mag     = (badCount     * _badMag);
		float h_miss_mag    = (missCount    * _missMag);

		float num = NotesList.Count;

		// Example: 100 notes with 80 Perfect, 10 Great, 5 Bad and 5 Miss give 80 + 5 + 0.5 + 0 =
		// 85.5, and formatting to one decimal and parsing back rounds the result to 85.5.
		string calStr = ((h_perfect_mag + h_great_mag + h_bad_mag + h_miss_mag) / num * 100).ToString("f1");

		float retNum = float.Parse(calStr);
		return retNum;
	}

    public int playScore { 
        // The setter stores value ^ key and the getter applies the same XOR to recover it; this
        // only gives back the stored value while GetKey returns the same key for both calls.
        get { return _playScore ^ MemoryDescription.GetKey(); } 
        set { _playScore = value ^ MemoryDescription.GetKey(); }
    }
    public int perfectCount { 
        get { return _perfectCount ^ MemoryDescription.GetKey(); }
        set { _perfectCount = value ^ MemoryDescription.GetKey(); }
    }
    public int greatCount { 
        get { return _greatCount ^ MemoryDescription.GetKey(); }
        set { _greatCount = value ^ MemoryDescription.GetKey(); }
    }
    public int badCount { 
        get { return _badCount ^ MemoryDescription.GetKey(); }
        set { _badCount = value ^ MemoryDescription.GetKey(); }
    }
    public int missCount { 
        get { return _missCount ^ MemoryDescription.GetKey(); }
        set { _missCount = value ^ MemoryDescription.GetKey(); }
    }
    public int comboCount { 
        get { return _comboCount ^ MemoryDescription.GetKey(); }
        set { _comboCount = value ^ MemoryDescription.GetKey(); }
    }
    public int continueCount {
        get { return _continueCount ^ MemoryDescription.GetKey(); }
        set { _continueCount = value ^ MemoryDescription.GetKey(); }
    }
    public bool isGameOver {
        // DataUtility turns the bool into an int before encoding and back into a bool after
        // decoding.
        get { return DataUtility.ConvertIntToBool(_isGameOver ^ MemoryDescription.GetKey()); }
        set { _isGameOver = DataUtility.ConvertBoolToInt(value) ^ MemoryDescription.GetKey(); }
    }
    
    public bool GetIsFullCombo()
    {
        return DataUtility.ConvertIntToBool(_isFullCombo ^ MemoryDescription.GetKey());
    }

    public void SetIsFullCombo(bool value)
    {
        _isFullCombo = DataUtility.ConvertBoolToInt(value) ^ MemoryDescription.GetKey();
    }

    public bool GetIsAllPerfect()
    {
        return DataUtility.ConvertIntToBool(_isAllPerfect ^ MemoryDescription.GetKey());
    }

    public void SetIsAllPerfect(bool value)
    {
        _isAllPerfect = DataUtility.ConvertBoolToInt(value) ^ MemoryDescription.GetKey();
    }

    /// <summary>
    /// Rank and play mode are stored as plain values, without the XOR encoding.
    /// </summary>
    public ScoreRank scoreRank { get { return _scoreRank; } }

    public void SetScoreRank(ScoreRank scoreRank)
    {
        _scoreRank = scoreRank;
    }

    public PlayMode playMode { get { return _playMode; } }

    public void SetPlayMode(PlayMode playMode)
    {
        _playMode = playMode;
    }
    
	public void ResetData()
	{
		this.playScore = 0;
		_scoreRank = ScoreRank.NONE;
		this.perfectCount = 0;
		greatCount = 0;
		badCount = 0;
		missCount = 0;
		comboCount = 0;
		this.SetIsFullCombo(false);
		this.SetIsAllPerfect(false);
		// Clearing the table and both caches makes the next fever lookup load the table for the
		// song now in music.
		FeverParameterTable.ResetInstance();
        _feverPrepareNotesCount = 0;
        _feverNotesCount = 0;
        continueCount = 0;
        isGameOver = false;
    }

    public void ResetScoreData()
    {
        ResetData();
    }
    
    public string GetSNSShareText() {
        return GetDefaultShareText();
    }

    private string GetDefaultShareText()
    {
        System.Text.StringBuilder shareTextBuilder = new System.Text.StringBuilder();
        shareTextBuilder.AppendLine(ResultSceneController.GetSNSShareText(playScore));
        shareTextBuilder.AppendLine();
        // D7 pads the score to seven digits, so 12345 becomes 0012345.
        shareTextBuilder.AppendFormat("{0} - {1} {2}", music.name, score.GetDifficultyChar(), playScore.ToString("D7")).AppendLine();
        shareTextBuilder.AppendLine("http://rhythmgame.example");
        shareTextBuilder.AppendLine("#STELLIGHTS");

        return shareTextBuilder.ToString();
    }
}
