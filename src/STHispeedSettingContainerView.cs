/// <summary>
/// ハイスピードの設定を表示するView。
/// </summary>
public class STHispeedSettingContainerView : STSuperSettingContainerView
{
    /// <summary>
    /// 表示を更新します
    /// </summary>
    public void Setup()
    {
        // Arguments are step 0.5, maximum 10 and minimum 1. DataManager.HiSpeed is shared with
        // SpeedChangeContainerView, which changes it in the game scene.
        Setup(0.5f, 10.0f, 1.0f);
        UpdateLabel(string.Format("{0:0.0}", DataManager.HiSpeed));
    }

    /// <summary>
    /// 「-」のボタンが押された時に呼ばれる
    /// </summary>
    public void OnPressMinusButton()
    {
        // The check comes before the step. For example, 1.5 drops to 1.0, and a further press is
        // refused.
        if (DataManager.HiSpeed <= _minValue)
        {
            return;
        }
        DataManager.HiSpeed -= _convertValue;
        UpdateLabel(string.Format("{0:0.0}", DataManager.HiSpeed));
    }

    /// <summary>
    /// 「＋」のボタンが押された時に呼ばれる
    /// </summary>
    public void OnPressPlusButton()
    {
        // For example, 9.5 rises to 10.0, which is shown as "10.0", and further presses are
        // refused.
        if (DataManager.HiSpeed >= _maxValue)
        {
            return;
        }
        DataManager.HiSpeed += _convertValue;
        UpdateLabel(string.Format("{0:0.0}", DataManager.HiSpeed));
    }
}
