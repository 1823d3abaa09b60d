/*
 * Shows experience progress as a gauge with a value label and a percent label. Setup clamps the
 * current and maximum values to zero or more, sets the gauge to whole numbers and subscribes
 * OnValueChanged. That handler keeps both labels in step whenever the gauge value moves. The level
 * label is set on its own through SetLevel.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ユーザー経験値ゲージビューコンポーネント
/// </summary>
public class STUserExpGaugeView : MonoBehaviour {
    /// <summary>
    /// ゲージコンポーネント
    /// </summary>
    [SerializeField]
    protected CLViews.CLGaugeView _gauge;

    /// <summary>
    /// 現在の経験値
    /// </summary>
    [SerializeField]
    protected CLViews.CLTextView _expValueText;

    /// <summary>
    /// ゲージの達成パーセンテージ表示テキスト
    /// </summary>
    [SerializeField]
    protected CLViews.CLTextView _percentText;

    /// <summary>
    /// レベル
    /// </summary>
    [SerializeField]
    protected CLViews.CLTextView _levelText;

    /// <summary>
    /// 現在の値
    /// </summary>
    protected int _current = -1;

    /// <summary>
    /// 最大値
    /// </summary>
    protected int _max = -1;

    /// <summary>
    /// 現在の値、最大値を指定して、ユーザー経験値ゲージビュー内の表示を行う
    /// </summary>
    /// <param name="current">現在の値</param>
    /// <param name="max">最大値</param>
    public void Setup(int current, int max) {
        // Negative inputs become 0; for example, Setup(-5, 100) shows 0 of 100.
        this._max     = max     >= 0 ? max     : 0;
        this._current = current >= 0 ? current : 0;

        if (this._gauge) {
            this._gauge.SetWholeNumbers(true);
            this._gauge.SetMax(this._max);
            this._gauge.SetValue(this._current);
            this._gauge.AddOnValueChangedListener(this.OnValueChanged);
        }
        if (this._expValueText) {
            this._expValueText.SetText(this._current.ToString());
        }
        if (this._percentText) {
            // The percent uses the gauge's normalized value with one decimal: 45 of 200 gives
            // 0.225, shown as 22.5%.
            this._percentText.SetText((this._gauge.GetNormalizedValue() * 100).ToString("0.0") + "%");
        }
    }

    /// <summary>
    /// ゲージの値を指定する
    /// </summary>
    /// <param name="value">ゲージの値</param>
    public void OnValueChanged(float value) {
        // The gauge passes a float; negatives become 0 and the rest is truncated toward zero, so
        // 12.9 shows 12.
        _current = (int)(value >= 0 ? value : 0);
        if (this._expValueText) {
            this._expValueText.SetText(this._current.ToString());
        }
        if (this._percentText) {
            this._percentText.SetText((this._gauge.GetNormalizedValue() * 100).ToString("0.0") + "%");
        }
    }

    /// <summary>
    /// テキストビューにレベルを表示させる
    /// </summary>
    /// <param name="level">レベル</param>
    public void SetLevel(int level) {
        if (this._levelText) {
            this._levelText.SetText(level.ToString());
        }
    }
}
