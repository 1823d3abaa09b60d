/*
 * Runs the in-game pause menu. Pausing stops music, claps and Time.timeScale. Resume, restart,
 * home and retire each leave the pause in their own way. The _buttonEnable flag is set only when
 * the player opens the menu. Each menu button checks it first and clears it, so only one button
 * press is accepted per pause. Resuming takes three steps: OnResumeClicked plays the hide
 * animation, PlayResumeAnimation plays "Resume", and Resume, called by STGameSceneCanvasView when
 * that animation ends, restores audio and time. Every exit path goes through OnExitGameScene,
 * which sets timeScale back to 1 before a scene move.
 */
using CLViews;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ゲーム中のポーズメニュー画面の
/// 表示、挙動などの制御を受け持ちます。
/// </summary>
public class STGamePauseMenuView : MonoBehaviour
{
    /// <summary>
    /// ポーズメニューオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _pauseMenu = null;

    /// <summary>
    /// 復帰ボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _resumeButton = null;

    /// <summary>
    /// リスタートボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _restartButton = null;

    /// <summary>
    /// ホームボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _homeButton = null;

    /// <summary>
    /// 諦めるボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _retireButton = null;

    /// <summary>
    /// ポーズメニュー動作アニメーション
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    /// <summary>
    /// ボタン入力可能かどうか
    /// </summary>
    private bool _buttonEnable;

    // Use this for initialization
    void Start()
    {
        Setup();
    }

    /// <summary>
    /// ボタンのセットアップを行います。
    /// </summary>
    private void Setup()
    {
        // In challenge mode the restart button is hidden. In every other mode the retire button is
        // hidden.
        if (DataManager.GetInstance().playMode == PlayMode.CHALLENGE)
        {
            _restartButton.gameObject.SetActive(false);
            _restartButton.gameObject.SetActive(false);
        }
        else
        {
            _retireButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ポーズボタンが押された時に呼ばれます。
    /// </summary>
    public void OnPauseButtonClicked()
    {
        // Pausing is refused once the game has finished or is over.
        if (GameSceneScoreManager.s_instance.IsFinishedGame())
        {
            return;
        }
        if (GameSceneManager.Instance.isGameOver)
        {
            return;
        }
        // Only this path enables the buttons. OnGameOver leaves _buttonEnable unchanged.
        _buttonEnable = true;
        GameSceneConstants.isDisplayedPauseContainer = true;
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
        _pauseMenu.SetActive(true);
        _animator.Play("PauseMenuShow", 0);


        // 音楽一時停止
        STMusicPlayer.Instance.PauseMusic();
        // Music and claps are paused, not stopped, so Resume can continue them from the same
        // point.
        STMusicPlayer.Instance.PauseClap();

        // ゲーム一時停止
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// ゲーム終了時に呼ばれます
    /// </summary>
    public void OnGameOver()
    {
        // Opens the same menu with its own animation and pauses the game in the same way as
        // OnPauseButtonClicked.
        GameSceneConstants.isDisplayedPauseContainer = true;
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
        _pauseMenu.SetActive(true);
        _animator.Play("OnGameOver", 0, 0f);


        // 音楽一時停止
        STMusicPlayer.Instance.PauseMusic();
        STMusicPlayer.Instance.PauseClap();

        // ゲーム一時停止
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// 戻るボタンが押された時に呼ばれます。
    /// </summary>
    public void OnResumeClicked()
    {
        if (!_buttonEnable)
        {
            return;
        }
        // Cleared at once so that a second press during the hide animation is ignored.
        _buttonEnable = false;
        DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.GAME_SCENE, "OnClickButton", "Resume", 1);
        _animator.Play("PauseMenuHide", 0, 0);
    }

    /// <summary>
    /// 戻りアニメーションを再生します。
    /// </summary>
    public void PlayResumeAnimation()
    {
        _animator.Play("Resume", 0, 0f);
    }

    /// <summary>
    /// ゲームを復帰します。
    /// </summary>
    public void Resume()
    {
        // Runs after the resume animation. It clears the pause flag, restarts audio and sets
        // timeScale back to 1.
        GameSceneConstants.isDisplayedPauseContainer = false;

        // 音楽再生
        STMusicPlayer.Instance.ResumeMusic();
        STMusicPlayer.Instance.ResumeClap();

        // ゲーム再開
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// リスタートボタンが押された時に呼ばれます。
    /// </summary>
    public void OnRestartClicked()
    {
        if (!_buttonEnable)
        {
            return;
        }
        // The game is stopped and time restored before the game scene is reloaded.
        OnExitGameScene();
        DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.GAME_SCENE, "OnClickButton", "Restart", 1);
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveGameScene();
    }

    /// <summary>
    /// ホームに戻るボタンが押された時に呼ばれます。
    /// </summary>
    public void OnHomeClicked()
    {
        if (!_buttonEnable)
        {
            return;
        }

        OnExitGameScene();
        DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.GAME_SCENE, "OnClickButton", "Menu", 1);
        // Unlike restart, going home throws away the detailed play data before leaving the scene.
        STDetailPlayDataManager.instance.DestroyDetailPlayData();
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.BackFromGameScene();
    }

    /// <summary>
    /// リタイアボタンが押された時に呼ばれます。
    /// </summary>
    public void OnRetireClicked()
    {
        if (!_buttonEnable)
        {
            return;
        }
        // The button flag stays set while the dialog is open. Retire runs only from the dialog's
        // first action; the other action has no callback.
        CLDialogController.Instance.ShowOkCancelDialog("Challenge", "LOCALIZATION_CHALLENGE_RETIRE",
            new UnityAction(Retire), null);
    }

    /// <summary>
    /// リタイアします
    /// </summary>
    private void Retire()
    {
        OnExitGameScene();

        DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.GAME_SCENE, "OnClickButton", "Retire", 1);

        // After leaving the scene state, the challenge result is sent through GameSceneManager.
        GameSceneManager.Instance.SendChallengeData();
    }

    /// <summary>
    /// ゲーム中のシーンから抜ける処理を行います。
    /// </summary>
    private void OnExitGameScene()
    {
        _buttonEnable = false;
        // A running Everyplay recording is stopped before the scene is left.
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }

        // 音楽停止
        STMusicPlayer.Instance.StopMusic();
        STMusicPlayer.Instance.StopClap();

        // ゲーム再開
        Time.timeScale = 1.0f;
    }
}
