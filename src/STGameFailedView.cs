using UnityEngine;
using CLViews;

/// <summary>
/// ゲームが失敗した時に表示する演出の挙動を管理します。
/// </summary>
public class STGameFailedView : MonoBehaviour
{
    /// <summary>
    /// GAME FAILEDの演出アニメーション
    /// </summary>
    [SerializeField]
    private Animator _uiAnimator = null;

    /// <summary>
    /// カメラのブラーの演出アニメーション
    /// </summary>
    [SerializeField]
    private Animator _cameraAnimator = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 失敗時の演出を再生する
    /// </summary>
    public void PlayGameFailedAnimation()
    {
        // Plays the UI clip from its start; the camera blur starts on its default layer.
        _uiAnimator.Play("GameFailed", 0, 0f);
        _cameraAnimator.Play("BlurOn");
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_GAME_FAIL);
    }
}
