/*
 * Holds the state of one play: the song and chart being played, latency, notes, and score counters
 * plus full-combo and all-perfect flags. The counters and flags are kept in memory XORed with
 * MemoryDescription.GetKey() and recovered by the same XOR on read. ResetData or ResetScoreData
 * should run before the counters are first read, because a fresh field holds 0 and reads back as
 * the key itself. GetSNSShareText builds the shared result text from the score, song name and
 * difficulty.
 */
using System.Collections.Generic;
using System.Text;

public class PlayData
{
	public Music music;
	public EventMusicModel eventMusic;
	public Score score;
	public float SongLatency;
	public List<NoteVariables> NotesList;
	public bool isDailyChallenge = false;

	private int _playScore;
	private int _perfectCount;
	private int _greatCount;
	private int _missCount;
	private int _comboCount;
	private int _isFullCombo;
	private int _isAllPerfect;

	/// <summary>
	/// データをリセット
	/// </summary>
	public void ResetData()
	{
		this.playScore = 0;
		this.perfectCount = 0;
		this.greatCount = 0;
		this.missCount = 0;
		this.comboCount = 0;
		this.SetIsFullCombo(false);
		this.SetIsAllPerfect(false);
	}

	/// <summary>
	/// XOR is its own inverse, so as long as GetKey returns the same value between set and get, the
	/// number comes back unchanged. With a key of 5, setting 3 stores 6, and reading gives 6 ^ 5 =
	/// 3; the four counters below work the same way.
	/// </summary>
	public int playScore
	{
		get { return _playScore ^ MemoryDescription.GetKey(); }
		set { _playScore = value ^ MemoryDescription.GetKey(); }
	}
	
	public int perfectCount
	{
		get { return _perfectCount ^ MemoryDescription.GetKey(); }
		set { _perfectCount = value ^ MemoryDescription.GetKey(); }
	}
	
	public int greatCount
	{
		get { return _greatCount ^ MemoryDescription.GetKey(); }
		set { _greatCount = value ^ MemoryDescription.GetKey(); }
	}
	
	public int missCount
	{
		get { return _missCount ^ MemoryDescription.GetKey(); }
		set { _missCount = value ^ MemoryDescription.GetKey(); }
	}
	
	public int comboCount
	{
		get { return _comboCount ^ MemoryDescription.GetKey(); }
		set { _comboCount = value ^ MemoryDescription.GetKey(); }
	}

	/// <summary>
	/// The flag is kept as the int from DataUtility.ConvertBoolToInt, XORed like the counters, and
	/// turned back into a bool once the key is removed.
	/// </summary>
	public bool GetIsFullCombo()
	{
		return DataUtility.ConvertIntToBool( _isFullCombo ^ MemoryDescription.GetKey() );
	}

	public void SetIsFullCombo(bool value)
	{
		_isFullCombo = DataUtility.ConvertBoolToInt( value ) ^ MemoryDescription.GetKey();
	}

	public bool GetIsAllPerfect()
	{
		return DataUtility.ConvertIntToBool( _isAllPerfect ^ MemoryDescription.GetKey() );
	}

	public void SetIsAllPerfect(bool value)
	{
		_isAllPerfect = DataUtility.ConvertBoolToInt( value ) ^ MemoryDescription.GetKey();

	}

	/// <summary>
	/// スコアデータのみをリセット
	/// </summary>
	public void ResetScoreData()
	{
		this.playScore = 0;
		this.perfectCount = 0;
		this.greatCount = 0;
		this.missCount = 0;
		this.comboCount = 0;
		this.SetIsFullCombo(false);
		this.SetIsAllPerfect(false);
	}

	public string GetSNSShareText()
	{
		return GetDefaultShareText();
	}

	private string GetDefaultShareText()
	{
		StringBuilder topStr = new StringBuilder();
		topStr.AppendLine(ResultSceneController.GetSNSShareText(playScore));
		topStr.AppendLine();
		// 曲名 - 難易度 - スコア
		topStr.AppendFormat("{0} - {1} {2}", music.name, Score.GetDifficulty(score.difficulty), playScore.ToString("D7")).AppendLine();
		topStr.AppendLine("http://game-site.example");
		topStr.AppendLine("#STELLIGHTS");
		return topStr.ToString();
	}

	private string GetCollaborationShareText()
	{
		StringBuilder topStr = new StringBuilder();
		topStr.AppendLine(CollaborationLanotaConstants.SHARETEXT);
		topStr.AppendFormat("STELLIGHTS: {0}", CollaborationLanotaConstants.STE_Twitter_UserName).AppendLine();
		topStr.AppendFormat("Lanota: {0}", CollaborationLanotaConstants.LNT_Twitter_UserName).AppendLine();
		topStr.AppendLine();
		// 曲名 - 難易度 - スコア
		topStr.AppendFormat("{0} - {1} {2}", music.name, Score.GetDifficulty(score.difficulty), playScore.ToString("D7")).AppendLine();
		return topStr.ToString();
	}
}
