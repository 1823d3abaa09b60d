/*
 * Shows and changes the hi-speed multiplier during play. Start copies DataManager.HiSpeed into a
 * local value. Each button then moves that value by 0.5, clamps it to the range 1 to 10, shows it
 * and writes it back to DataManager.HiSpeed. STHispeedSettingContainerView edits the same setting.
 */
using UnityEngine;

using CLViews;

/// <summary>
/// ゲーム画面下部の固定倍率の表示と変更を受け持ちます。
/// </summary>
public class SpeedChangeContainerView : CLUIComponentView
{
    /// <summary>
    /// 倍率のラベル表示
    /// </summary>
    [SerializeField]
    private CLTextView _SpeedLabel = null;

    /// <summary>
    /// 倍率変更用ボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _UpButton = null;

    /// <summary>
    /// 倍率変更用ボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _DownButton = null;

    /// <summary>
    /// 倍率
    /// </summary>
    private float _speed;

    /// <summary>
    /// This property and the two below give read and write access to the serialized label and
    /// buttons.
    /// </summary>
    public CLTextView SpeedLabel
    {
        get { return _SpeedLabel; }
        set { _SpeedLabel = value; }
    }

    public CLButtonView UpButton
    {
        get { return _UpButton; }
        set { _UpButton = value; }
    }

    public CLButtonView DownButton
    {
        get { return _DownButton; }
        set { _DownButton = value; }
    }

    // Use this for initialization
    void Start ()
    {
        // A setting outside 1 to 10 is shown as it is here. It is clamped only on the first button
        // press.
        _speed = DataManager.HiSpeed;
        _SpeedLabel.text.text = _speed.ToString();
    }

    /// <summary>
    /// 倍率をあげるボタンを押した時に呼ばれるコールバック
    /// </summary>
    public void OnClickSpeedPlusButtonCallBack()
    {
		// The sound plays even when the clamp leaves the value unchanged.
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
        _speed += 0.5f;
        // For example, 10 + 0.5 = 10.5 is clamped back to 10. The label uses default formatting,
        // so it shows "10" or "1.5" rather than a fixed number of decimals.
        _speed = Mathf.Clamp(_speed, 1, 10);
        _SpeedLabel.text.text = _speed.ToString();
        DataManager.HiSpeed = _speed;
    }

    /// <summary>
    /// 倍率をさげるボタンを押した時に呼ばれるコールバック
    /// </summary>
    public void OnClickSpeedMinusButtonCallBack()
    {
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
        _speed -= 0.5f;
        // For example, 1 - 0.5 = 0.5 is clamped back up to 1.
        _speed = Mathf.Clamp(_speed, 1, 10);
        _SpeedLabel.text.text = _speed.ToString();
        DataManager.HiSpeed = _speed;
    }
}
