/// <summary>
/// キャリブレーション量の設定を表示するView。
/// </summary>
public class STCalibrationContainerView : STSuperSettingContainerView
{
    /// <summary>
    /// 表示を更新
    /// </summary>
    public void Setup()
    {
        // Arguments are the step (0.01), the maximum (0.5) and the minimum (-0.5), in that order.
        Setup(0.01f, 0.5f, -0.5f);
        UpdateLabel(string.Format("{0:0.000}", STOptionHelper.GetCalibrationValue()));
    }

    /// <summary>
    /// 「-」のボタンが押された時に呼ばれる。
    /// </summary>
    public void OnPressMinusButton()
    {
        // The limit checks run before the step, so a value of 0.49 may still rise once to 0.50,
        // and after that further presses are refused. The label always shows three decimals, for
        // example "0.490".
        if (STOptionHelper.GetCalibrationValue() <= _minValue)
        {
            return;
        }
        STOptionHelper.SetCalibrationValue(STOptionHelper.GetCalibrationValue() - _convertValue);
        UpdateLabel(string.Format("{0:0.000}", STOptionHelper.GetCalibrationValue()));
    }

    /// <summary>
    /// 「+」のボタンが押された時に呼ばれる。
    /// </summary>
    public void OnPressPlusButton()
    {
        if (STOptionHelper.GetCalibrationValue() >= _maxValue)
        {
            return;
        }
        STOptionHelper.SetCalibrationValue(STOptionHelper.GetCalibrationValue() + _convertValue);
        UpdateLabel(string.Format("{0:0.000}", STOptionHelper.GetCalibrationValue()));
    }
}
