/*
 * Shows a result score in a label as a seven-digit, zero-padded number. AddScore formats m_score
 * with scoreLength, so 4520 appears as 0004520.
 */
using UnityEngine;

// 最終リザルドのスコアカウントアップアニメーション : 最終リザルド
public class ScoreCountUpAnimationManager : MonoBehaviour 
{
    // アニメーション中か
	private bool    m_isCountUpAnimaiton = false;
	// アニメーション レート
	private float   m_countUpAnimationRate = 0f;
	
	public static ScoreCountUpAnimationManager s_instance;

    private int m_preScore;
    private int m_score;

    private float m_deltaTime = 0f;

    private string scoreLength = "D7";
    
    [SerializeField]
	private UILabel     m_scoreLabel;
	
	private bool        isAnimation = false;
    
    private System.Text.StringBuilder _textStrBuilder;
    
    public void Awake()
    {
        s_instance = this;
    }
    
    // スコアをラベルに表示する
	public void AddScore()
	{
	    // A new builder is created on each call, so no text carries over between calls.
	    _textStrBuilder = new System.Text.StringBuilder();
	    _textStrBuilder.Append(m_score.ToString(scoreLength));
	    m_scoreLabel.text = _textStrBuilder.ToString();
	}
}
