using CLViews;
using UnityEngine;

/// <summary>
/// 演奏設定画面の個々のパーツの制御を行うViewの基底クラス。
/// </summary>
public class STSuperSettingContainerView : MonoBehaviour
{
    /// <summary>
    /// 設定の値を表示するラベル
    /// </summary>
    [SerializeField]
    private CLTextView _currentValueLabel = null;

    /// <summary>
    /// 真数の値を表示する際等に使用するパラメーター
    /// </summary>
    protected float _convertValue;

    /// <summary>
    /// 設定できる値の最大値
    /// </summary>
    protected float _maxValue;

    /// <summary>
    /// 設定できる値の最小値
    /// </summary>
    protected float _minValue;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// ビューを初期化
    /// </summary>
    /// <param name="convertValue"> 真数の値を表示する際等に使用するパラメーター </param>
    /// <param name="maxValue"> 設定できる値の最大値 </param>
    /// <param name="minValue"> 設定できる値の最小値 </param>
    protected void Setup(float convertValue, float maxValue, float minValue)
    {
        // With no label, the step and range stay 0 and the container's buttons do nothing useful.
        if (_currentValueLabel == null)
        {
            return;
        }
        // Subclasses read these in their button handlers, so Setup must run before any press.
        _convertValue = convertValue;
        _maxValue = maxValue;
        _minValue = minValue;
    }

    /// <summary>
    /// 設定の値を表示するラベルを更新する
    /// </summary>
    /// <param name="text"> 表示する文字列 </param>
    protected void UpdateLabel(string text)
    {
        _currentValueLabel.SetText(text);
    }
}
