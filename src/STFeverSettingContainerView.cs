/// <summary>
/// フィーバー状態の設定を表示するView。
/// </summary>
public class STFeverSettingContainerView : STSuperSettingContainerView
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
        // Arguments are step 1, maximum 1 and minimum 0. The arrow handlers below set the fever
        // type directly and do not read these values.
        Setup(1.0f, 1.0f, 0.0f);
        UpdateFeverLabel();
    }

    /// <summary>
    /// 左矢印ボタンが押された時に呼ばれる
    /// </summary>
    public void OnClickLeftButton()
    {
        // TYPE_COUNT is not a real setting, so neither arrow changes it. Pressing left while the
        // type is HIGH switches it straight to LOW.
        if (DataManager.fevertype == DataManager.FeverType.LOW
            || DataManager.fevertype == DataManager.FeverType.TYPE_COUNT)
        {
            return;
        }
        DataManager.fevertype = DataManager.FeverType.LOW;
        UpdateFeverLabel();
    }

    /// <summary>
    /// 右矢印ボタンが押された時に呼ばれる
    /// </summary>
    public void OnClickRightButton()
    {
        // Pressing right while the type is LOW switches it straight to HIGH.
        if (DataManager.fevertype == DataManager.FeverType.HIGH
            || DataManager.fevertype == DataManager.FeverType.TYPE_COUNT)
        {
            return;
        }
        DataManager.fevertype = DataManager.FeverType.HIGH;
        UpdateFeverLabel();
    }

    /// <summary>
    /// フィーバーの状態を示すラベルを更新する
    /// </summary>
    private void UpdateFeverLabel()
    {
        // Any fever type other than HIGH or LOW, including TYPE_COUNT, is shown as "---".
        switch (DataManager.fevertype)
        {
            case DataManager.FeverType.HIGH:
                UpdateLabel("High");
                break;
            case DataManager.FeverType.LOW:
                UpdateLabel("Low");
                break;
            default:
                UpdateLabel("---");
                break;
        }
    }
}
