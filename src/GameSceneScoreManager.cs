/*
 * Keeps the judgement counts, current and highest combo, and score for one play. Each counter is
 * stored XORed with a key taken in Start and is read back through properties that XOR again, so
 * reading the underscore fields directly gives encoded values. UpdateScore is the entry point for
 * each judgement: it updates counts and combo, then checks for combo milestones. CreatePlayData
 * copies the totals into the shared play data at the end.
 */
using UnityEngine;

public class GameSceneScoreManager : MonoBehaviour 
{
    #region Private value
        
    /// <summary>
    /// Set once in Start before the counters are zeroed. Changing it later would make every stored
    /// counter decode wrongly.
    /// </summary>
    private int key;
    // 楽曲中の最大コンボ数
    private int _hicombo;
    
    // 現在のコンボ数
    private int _currentCombo;
    // スコア
    private int _currentScore;
    
    // Judgeに基づいたCountの集計
    private int _perfectCount;
    private int _greatCount;
    private int _missCount;
    
    // 楽曲のノート数
    private int _noteLength;
    
    // 楽曲の難易度によるコンボのレート
    private float _difficultComboRate;
    #endregion
    
    #region Public value
    public static GameSceneScoreManager s_instance;
    #endregion

    private int m_hicombo
    {
        get
        {
            return _hicombo ^ key;
        }
        set
        {
            _hicombo = value ^ key;
        }
    }
    
    public int m_currentCombo
    {
        get
        {
            return _currentCombo ^ key;
        }
        set
        {
            _currentCombo = value ^ key;
        }
    }
    
    public int m_currentScore
    {
        get
        {
            return 　_currentScore ^　key;
        }
        set
        {
            _currentScore = value ^ key;
        }
    }
    
    private int m_perfectCount
    {
        get
        {
            return _perfectCount ^ key;
        }
        set
        {
            _perfectCount = value ^ key;
        }
    }
    
    private int m_greatCount
    {
        get
        {
            return _greatCount ^　key;
        }
        set
        {
            _greatCount = value ^ key;
        }
    }
    
    private int m_missCount
    {
        get
        {
            return _missCount　^ key;
        }
        set
        {
            _missCount = value ^ key;
        }
    }
    
    
    private void Awake()
    {
        s_instance = this;
    }
    
    void OnDestroy()
    {
        s_instance = null;
    }
    
    // Use this for initialization
    void Start () 
    {
        key = MemoryDescription.GetKey();
        
        m_hicombo = 0;
        m_currentCombo = 0;
        m_currentScore = 0;
        m_perfectCount = 0;
        m_greatCount = 0;
        m_missCount    = 0;
        
        // Local storageから選択してきたレベルによって、Comboからスコアを加える計算を異ならせる
        switch(DataManager.difficultyType)
        {
            case "E":
                break;
                
            case "N":
                _difficultComboRate = GameSceneConstants.NORMAL_COMBO_RATE;
                break;
            
            case "H":
            case "EH":
            case "SP":
                _difficultComboRate = GameSceneConstants.HARD_COMBO_RATE;
                break;
        }
        
        // Used as the divisor in GetScore and as the end condition in IsFinishedGame.
        _noteLength = DataManager.GetInstance().playData.NotesList.Count;
    }
    
    // Judge計算　結果の演出システム
    public void UpdateScore(int judgeType)
    {
        switch(judgeType)
        {
            case (int)GameSceneConstants.JudgeType.PERFECT:
                m_perfectCount++;
                AddCombo();
                break;
            case (int)GameSceneConstants.JudgeType.GREAT:
                m_greatCount++;
                AddCombo();
                break;
            case (int)GameSceneConstants.JudgeType.MISS:
                m_missCount++;
                // A miss resets the combo but not m_hicombo.
                m_currentCombo = 0;
                
                GameSceneMenuManager.s_instance.FadeOutComboBG();
                break;
            default:
                break;
        }
        
        // This runs after every judgement, so a combo reaching exactly 50, 100, 200, 400 or 600
        // triggers the milestone effect.
        JudgeRoundNumber();
    }
    
    public void AddCombo()
    {
        m_currentCombo++;
        if(m_currentCombo > m_hicombo)
        {
            m_hicombo = m_currentCombo;
        }
    }
    
    public int GetScore()
    {
        // Example with 100 notes, 80 perfect, 20 great and a best combo of 60: judgeRate is (80 +
        // 15) / 100 = 0.95 and comboRate is 0.6. The score is then MAX_SCORE times 0.95 weighted
        // by (1 - rate) plus 0.6 weighted by rate.
        float judgeRate = (m_perfectCount + m_greatCount * 0.75f) / _noteLength;
        float comboRate = (float)m_hicombo / (float)_noteLength;
        
        // The result is also written back to m_currentScore, so each call refreshes the stored
        // score.
        m_currentScore = Mathf.RoundToInt(GameSceneConstants.MAX_SCORE * (judgeRate * (1 - _difficultComboRate) + comboRate * (_difficultComboRate)));
        
        return m_currentScore;
    }
    
    // コンボ数が50, 100, 200, 400, 600になる時に演出を出す
    private void JudgeRoundNumber()
    {
        int roundNumberIndex = 0;
        
        switch(m_currentCombo)
        {
            case 50:
                roundNumberIndex = 0;
                break;
            case 100:
                roundNumberIndex = 1;
                break;
            case 200:
                roundNumberIndex = 2;
                break;
            case 400:
                roundNumberIndex = 3;
                break;
            case 600:
                roundNumberIndex = 4;
                break;
            default:
                return;
        }
        
        GameSceneEffectManager.s_instance.PlayRoundNumberAnimation(m_currentCombo, roundNumberIndex);
    }
    
    // Local storageに保存するプレイデータを作るメソッド
    public void CreatePlayData()
    {
        var playData = DataManager.GetInstance().playData;
        
        playData.playScore = GetScore();
        playData.perfectCount = m_perfectCount;
        playData.greatCount = m_greatCount;
        playData.missCount = m_missCount;
        playData.comboCount = m_hicombo;
        
	    // All-perfect follows from the score reaching exactly MAX_SCORE, and full combo follows
	    // from a miss count of zero.
	    if(playData.playScore == GameSceneConstants.MAX_SCORE)
	    {
	        playData.SetIsAllPerfect(true);
	    }
	    else
	    {
	        playData.SetIsAllPerfect(false);
	    }
	    
	    if(playData.missCount == 0)
	    {
	        playData.SetIsFullCombo(true);
	    }
	    else
	    {
	        playData.SetIsFullCombo(false);
	    }
    }
    
    // すべてのNoteが流れ消えたら結果シーンに飛ぶ
    public bool IsFinishedGame()
    {
        // Each judged note counts once, so play ends when the number of judgements reaches the
        // chart's note count.
        return m_perfectCount + m_greatCount + m_missCount >= _noteLength;
    }
    
    // FullComboの判定
    public bool IsFullCombo()
    {
        // Uses the current combo, which only reaches the note count if no miss has reset it.
        return m_currentCombo >= _noteLength;
    }
}
