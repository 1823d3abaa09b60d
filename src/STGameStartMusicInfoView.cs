/*
 * Shows the song, difficulty and, in rating mode, the target percentage at the start of a game. It
 * then destroys itself once its show animation ends. STGameSceneCanvasView forwards the
 * animation-end event to OnAnimationFinish.
 */
using CLViews;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム開始時に表示する曲の情報のViewです。
/// </summary>
public class STGameStartMusicInfoView : STMusicWithDifficultyView
{
	/// <summary>
	/// 目標達成率を表示するラベル
	/// </summary>
	[SerializeField]
	private CLTextView _targetPercentageLabel = null;

	/// <summary>
	/// アニメーター
	/// </summary>
	[SerializeField]
	private Animator _animator = null;

	/// <summary>
	/// MusicInfoの初期化
	/// </summary>
	private void Start()
	{
		var playData = STPlayDataManager.instance.currentPlayData;
		// Without current play data, the song view is left as it is, but the target label is still
		// handled below.
		if (playData != null)
		{
			Setup(playData.music, playData.score.difficulty);
		}
        if (DataManager.GetInstance().playMode == PlayMode.RATING)
        {
            var localizeString = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_TARGET_PERCENTAGE");
		    // The target is shown with one decimal, for example 85 gives "<localized text> :
		    // 85.0%".
		    _targetPercentageLabel.SetText(localizeString + " : " + DataManager.targetPercentage.ToString("f1") + "%");
        }
        else
        {
			_targetPercentageLabel.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// アニメーションを再生します
    /// </summary>
    public void PlayShowAnimation()
    {
        // Restarts "MusicInfoShow" on layer 4 from its first frame.
        _animator.Play("MusicInfoShow", 4, 0f);
    }

    /// <summary>
    /// アニメーションが表示し終えた時に呼ばれます
    /// </summary>
    public void OnAnimationFinish()
    {
        // The whole GameObject is removed, so this view cannot be shown again in the same scene.
        Destroy(gameObject);
    }
}
