using UnityEngine;

/// <summary>
/// 演奏設定画面の表示を担当する。
/// </summary>
public class STPlaySettingDialogView : MonoBehaviour
{
    /// <summary>
    /// ハイスピード設定。
    /// </summary>
    [SerializeField]
    private STHispeedSettingContainerView _hispeedSettingView = null;

    /// <summary>
    /// キャリブレーション設定
    /// </summary>
    [SerializeField]
    private STCalibrationContainerView _calibrationSettingView = null;

    /// <summary>
    /// フィーバー設定。
    /// </summary>
    [SerializeField]
    private STFeverSettingContainerView _feverSettingView = null;

    /// <summary>
    /// 画質設定。
    /// </summary>
    [SerializeField]
    private STGraphicSettingContainerView _graphicSettingView = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 演奏設定画面のセットアップをします。
    /// </summary>
    public void Setup()
    {
        // Each container sets its step and range before drawing its label.
        _hispeedSettingView.Setup();
        _calibrationSettingView.Setup();
        _feverSettingView.Setup();
        _graphicSettingView.Setup();
    }
}
