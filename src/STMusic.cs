/*
 * Holds one song's master data and the charts attached to it. Regular and event charts are kept in
 * two dictionaries keyed by the int value of their Difficulty, so a song holds at most one chart
 * per difficulty of each kind. The Register methods fill these dictionaries, and the Get and Find
 * methods read them back. GetMusicLength and chorusFinishTime derive display values from the
 * stored length.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class STMusic : STCategorizedModel
{
    public static readonly string TABLE_NAME = "music_table";

    [SerializeField]
    private int _subChapter;
    [SerializeField]
    private string _name = string.Empty;
    [SerializeField]
    private int _author;
    [SerializeField]
    private string _filename = string.Empty;
    [SerializeField]
    private float _length;
    [SerializeField]
    private float _bpm;
    [SerializeField]
    private float _previewStart;
    [SerializeField]
    private float _previewEnd;
    [SerializeField]
    private string _coverImage = string.Empty;
    [SerializeField]
    private int _order;
    [SerializeField]
    private float _beat;
    [SerializeField]
    private float _displayBpm;
    [SerializeField]
    private float _chorusStartTime;
    [SerializeField]
    private float _chorusFinishTime;

    [SerializeField]
    private Dictionary<int, STRegularScore> _scoreList = new Dictionary<int, STRegularScore>();
    [SerializeField]
    private Dictionary<int, STEventScore> _eventScoreList = new Dictionary<int, STEventScore>();

    /// <summary>
    /// Numeric columns arrive as double and are narrowed to float, so very precise values lose
    /// digits.
    /// </summary>
    public STMusic(int id, 
        int subChapter, string name, int author, string filename, double length, double bpm, double previewStart, double previewEnd, string coverImage, int order, double beat, double displayBpm, double chorusStartTime, double chorusFinishTime) 
        : base(id) 
    {
        _subChapter = subChapter;
        _name = name;
        _author = author;
        _filename = filename;
        _length = (float)length;
        _bpm = (float)bpm;
        _previewStart = (float)previewStart;
        _previewEnd = (float)previewEnd;
        _coverImage = coverImage;
        _order = order;
        _beat = (float)beat;
        _displayBpm = (float)displayBpm;
        _chorusStartTime = (float)chorusStartTime;
        _chorusFinishTime = (float)chorusFinishTime;
    }

    /// <summary>
    /// 楽曲の長さを「x:xx」のフォーマットで取得
    /// </summary>
    /// <returns></returns>
    public string GetMusicLength()
    {
        string str = string.Empty;
        // Fractional seconds are dropped before formatting, so 125.7 becomes 125.
        int length = (int)this.length;

        // Under a minute only the seconds are padded: 7 gives "0:07" and 45 gives "0:45".
        if (length < 60)
        {
            if (length < 10)
            {
                return "0:0" + length.ToString();
            }
            else
            {
                return "0:" + length.ToString();
            }
        }
        else
        {
            // For 125 seconds, min is 2 and the remainder is 5, which is padded to give "2:05";
            // 180 gives "3:00".
            int min = (int)(length / 60);
            str = min.ToString() + ":";
            if (length % 60 == 0)
            {
                str += "00";
            }
            else if((length % 60) < 10)
            {
                str += "0" + (length % 60).ToString();
            }
            else
            {
                str += (length % 60).ToString();
            }
            return str;
        }
    }

    public int subChapter
    {
        get { return _subChapter; }
    }

    public string name
    {
        get
        {
            // 七つの大罪自体が半角に変換されてしまう可能性
            // DBその他側で修正をかけるのが面倒で、一旦は暫定的にここで処理
            if(_name == "七つ@旋桜")
            {
                // One exact stored name is returned with a different character in its middle;
                // every other name passes through unchanged.
                return "七つ一旋桜";
            }

            return _name;
        }
    }

    public int author
    {
        get { return _author; }
    }

    public string filename
    {
        get { return _filename; }
    }

    public float length
    {
        get { return _length; }
    }

    public float bpm
    {
        get { return _bpm; }
    }

    public float previewStart
    {
        get { return _previewStart; }
    }

    public float previewEnd
    {
        get { return _previewEnd; }
    }

    public string coverImage
    {
        get { return _coverImage; }
    }

    public int order
    {
        get { return _order; }
    }

    public float beat
    {
        get { return _beat; }
    }

    public float displayBpm
    {
        get { return _displayBpm; }
    }

    public float chorusStartTime
    {
        get { return _chorusStartTime; }
    }

    public float chorusFinishTime
    {
        get {
            // A finish time of exactly zero is read as unset, and the chorus is then taken to run
            // to the end of the song.
            if(_chorusFinishTime == 0)
            {
                return _length;
            }
            return _chorusFinishTime;
        }
    }

    public Dictionary<int, STRegularScore> scoreList
    {
        get { return _scoreList; }
    }

    public Dictionary<int, STEventScore> eventScoreList
    {
        get { return _eventScoreList; }
    }

    public void RegisterScore(STRegularScore score)
    {
        // Keying by the difficulty's int value makes a second chart of the same difficulty replace
        // the first instead of throwing on Add.
        int key = (int)score.difficulty;
        if (_scoreList.ContainsKey(key))
        {
            _scoreList[key] = score;
        }
        else
        {
            _scoreList.Add(key, score);
        }
    }

    public void RegisterEventScore(STEventScore score)
    {
        // Applies the same replace-or-add rule as RegisterScore to the separate event chart
        // dictionary.
        int key = (int)score.difficulty;
        if (_eventScoreList.ContainsKey(key))
        {
            _eventScoreList[key] = score;
        }
        else
        {
            _eventScoreList.Add(key, score);
        }
    }

    // 通常譜面
    public STScore GetScoreData(Difficulty diff)
    {
        // Returns null when no regular chart was registered for that difficulty.
        if (_scoreList.ContainsKey((int)diff))
        {
            return _scoreList[(int)diff];
        }

        return null;
    }

    // イベント譜面
    public STScore GetEventScoreData(Difficulty diff)
    {
        if (_eventScoreList.ContainsKey((int)diff))
        {
            return _eventScoreList[(int)diff];
        }

        return null;
    }

    public STRegularScore FindScoreDataById(int scoreId)
    {
        // Scans all regular charts one by one, because the dictionary is keyed by difficulty
        // rather than chart id. Returns null if no chart has that id.
        foreach(STRegularScore score in _scoreList.Values)
        {
            if(scoreId == score.id)
            {
                return score;
            }
        }

        return null;
    }

    public STEventScore FindEventScoreDataById(int scoreId)
    {
        // Runs the same linear scan over the event charts, so a chart id found only among the
        // regular charts is not returned here.
        foreach (STEventScore score in _eventScoreList.Values)
        {
            if (scoreId == score.id)
            {
                return score;
            }
        }

        return null;
    }

    public bool HasSpecialScore()
    {
        // True only when a regular chart was registered under Difficulty.SPECIAL;
        // HasSpecialEventScore checks the event charts separately.
        return _scoreList.ContainsKey((int)Difficulty.SPECIAL);
    }

    public bool HasSpecialEventScore()
    {
        return _eventScoreList.ContainsKey((int)Difficulty.SPECIAL);
    }
}
