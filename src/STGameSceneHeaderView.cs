using CLViews;
using UnityEngine;

/// <summary>
/// ゲーム中の上部領域（スコア表示、ヒットポイント表示など）の
/// 表示、挙動などの制御を行います。
/// </summary>
public class STGameSceneHeaderView : MonoBehaviour
{
    /// <summary>
    /// スコアの数値
    /// </summary>
    [SerializeField]
    private CLTextView _scoreText = null;

    /// <summary>
    /// コンボの数値のView
    /// </summary>
    [SerializeField]
    private CLTextView _comboCountText = null;

    /// <summary>
    /// 現在のコンボ数を表示するView
    /// </summary>
    [SerializeField]
    private CLTextView _comboRoundNumText = null;

    /// <summary>
    /// ヒットポイントのゲージ
    /// </summary>
    [SerializeField]
    private STGameHpGaugeView _hpGauge = null;

    /// <summary>
    /// スコアランクのゲージ
    /// </summary>
    [SerializeField]
    private STScoreRankGaugeView _scoreRankGauge = null;

    /// <summary>
    /// コンボ数などのアニメーション
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    // Use this for initialization
    void Start()
    {
        // Needs GameSceneManager and the current play data to exist before this view starts.
        Setup();
    }

    /// <summary>
    /// 各ゲージなどのセットアップを行う
    /// </summary>
    private void Setup()
    {
        // HPゲージのセットアップ
        this.SetMaxHp(GameSceneManager.Instance.hpManager.GetMaxHp());

        // スコアランクゲージのセットアップ
        // a play started from the old song list has only the old play data's score
        if (STPlayDataManager.instance.currentPlayData == null)
        {
            var oldScore = DataManager.GetInstance().playData.score;
            _scoreRankGauge.Setup(oldScore.level, STScore.GetDifficultyType(oldScore.difficulty));
            return;
        }
        var score = STPlayDataManager.instance.currentPlayData.score;
        _scoreRankGauge.Setup(score.level, score.difficulty);
    }

    /// <summary>
    /// スコアを更新する
    /// </summary>
    public void UpdateScore()
    {
        var score = GameSceneScoreManager.s_instance.GetScore();
        // Pads the score to seven digits, e.g. 1234 is shown as 0001234.
        _scoreText.SetText(score.ToString("D7"));
        _scoreRankGauge.SetScore(score);

    }

    /// <summary>
    /// コンボ数を更新する
    /// </summary>
    public void UpdateCombo()
    {
        var comboStr = string.Empty;
        var combo = GameSceneScoreManager.s_instance.m_currentCombo;
        // A combo of 0 or 1 shows an empty label and does not play the change animation.
        if (combo >= 2)
        {
            comboStr = combo.ToString();
            // Runs on animator layer 1; PlayRoundComboEffect uses layer 7, so both can play at the
            // same time.
            _animator.Play("ComboChange", 1, 0.0f);
        }
        _comboCountText.SetText(comboStr);
    }

    /// <summary>
    /// 最大HPを設定する
    /// </summary>
    /// <param name="max">HP最大値</param>
    private void SetMaxHp(int max)
    {
        _hpGauge.Setup(max);
    }

    /// <summary>
    /// 現在HPを更新する
    /// </summary>
    public void UpdateHp()
    {
        // Reads the current HP from the HP manager, so call this after each HP change to refresh
        // the gauge.
        _hpGauge.SetHp(GameSceneManager.Instance.hpManager.GetCurrentHp());
    }


    /// <summary>
    /// ノーダメージフラグを変更します。
    /// </summary>
    /// <param name="isNoDamage">ノーダメージフラグ</param>
    public void SetIsNoDamage(bool isNoDamage)
    {
        _hpGauge.SetIsNoDamage(isNoDamage);
    }

    /// <summary>
    /// ゲームオーバー表示時HPゲージの点滅エフェクトを無くします。
    /// </summary>
    public void OnGameOver()
    {
        _hpGauge.OnGameOver();
    }

    /// <summary>
    /// ゲーム中にシーンから抜ける時のハンドリング処理を行います。
    /// </summary>
    public void OnRetire()
    {
    }

    /// <summary>
    /// コンボ数に応じたエフェクトを表示します。
    /// </summary>
    /// <param name="combo">コンボ数</param>
    public void PlayRoundComboEffect(int combo)
    {
        _comboRoundNumText.SetText(combo.ToString());
        // Restarts from the beginning on animator layer 7 every time it is called.
        _animator.Play("ComboRoundNum", 7, 0f);
    }
}
