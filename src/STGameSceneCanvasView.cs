using UnityEngine;

/// <summary>
/// ゲーム中の各初期設定、アニメーションのハンドリングなどを受け持ちます。
/// </summary>
public class STGameSceneCanvasView : MonoBehaviour
{
    [SerializeField]
    /// <summary>
    /// ゲーム中のポーズ画面
    /// </summary>
    private STGamePauseMenuView _pauseView = null;

    [SerializeField]
    /// <summary>
    /// ゲーム開始時の曲の情報を表示するView
    /// </summary>
    private STGameStartMusicInfoView _musicInfoView = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 復帰アニメーションが終了した時に呼ばれます
    /// </summary>
    public void OnResumeAnimationFinish()
    {
        // Called from the end of the resume animation; this is the step that restores music and
        // time scale.
        _pauseView.Resume();
    }

    /// <summary>
    /// 失敗アニメーションが終了した時に呼ばれます
    /// </summary>
    public void OnFailedAnimationFinish()
    {
        // Game-over handling waits for the failed animation to finish.
        GameSceneManager.Instance.EndGameOnFailed();
    }

    /// <summary>
    /// ゲームスタート時の曲情報の表示アニメーションが終了した時に呼ばれます
    /// </summary>
    public void OnGameStartMusicInfoAnimationFinish()
    {
        _musicInfoView.OnAnimationFinish();
    }

    /// <summary>
    /// 成功アニメーションが終了した時に呼ばれます
    /// </summary>
    public void OnGameFinishAnimationFinish()
    {
        // The result screen only opens after the success animation ends.
        GameSceneManager.Instance.MoveToResult();
    }
}
