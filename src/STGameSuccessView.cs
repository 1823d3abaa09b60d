using UnityEngine;
using CLViews;

/// <summary>
/// ゲーム成功時の演出を表示を制御します。
/// </summary>
public class STGameSuccessView : MonoBehaviour
{
    /// <summary>
    /// 演出の動きを制御するアニメーター
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 成功時の演出を再生する
    /// </summary>
    public void PlayGameSuccessAnimation()
    {
        // Restarts the success clip from its start on layer 0.
        _animator.Play("GameSuccess", 0, 0f);
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_GAME_SUCCESS);
    }
}
