/// <summary>
/// 画質余度の設定を表示するView。
/// </summary>
public class STGraphicSettingContainerView : STSuperSettingContainerView
{
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 表示を更新
    /// </summary>
    public void Setup()
    {
        // Arguments are step 1, maximum 2 and minimum 0. The arrow handlers below step through the
        // enum values and do not read these numbers.
        Setup(1.0f, 2.0f, 0.0f);
        UpdateLabel();
    }

    /// <summary>
    /// 右矢印ボタンが押された時に呼ばれる
    /// </summary>
    public void OnClickRightButton()
    {
        // Right is refused at HIGH and at TYPE_COUNT. Otherwise the level moves to the EffectType
        // whose integer value is one higher.
        if (STOptionHelper.GetEffectLevel() == DataManager.EffectType.HIGH
            || STOptionHelper.GetEffectLevel() == DataManager.EffectType.TYPE_COUNT)
        {
            return;
        }
        STOptionHelper.SetEffectLevel((DataManager.EffectType)((int)STOptionHelper.GetEffectLevel() + 1));
        UpdateLabel();
    }

    /// <summary>
    ///左矢印ボタンが押された時に呼ばれる
    /// </summary>
    public void OnClickLeftButton()
    {
        // Left is refused at None and at TYPE_COUNT. Otherwise the level moves to the EffectType
        // whose integer value is one lower.
        if ((int)STOptionHelper.GetEffectLevel() == (int)DataManager.EffectType.None
            || STOptionHelper.GetEffectLevel() == DataManager.EffectType.TYPE_COUNT)
        {
            return;
        }
        STOptionHelper.SetEffectLevel((DataManager.EffectType)((int)STOptionHelper.GetEffectLevel() - 1));
        UpdateLabel();
    }

    /// <summary>
    /// 現在の設定に合わせてラベルを更新します
    /// </summary>
    private void UpdateLabel()
    {
        // Any level other than None, MIDDLE or HIGH is shown as "---".
        switch (STOptionHelper.GetEffectLevel())
        {
            case DataManager.EffectType.None:
                UpdateLabel("None");
                break;
            case DataManager.EffectType.MIDDLE:
                UpdateLabel("Middle");
                break;
            case DataManager.EffectType.HIGH:
                UpdateLabel("High");
                break;
            default:
                UpdateLabel("---");
                break;
        }

    }
}
