/*
 * Adds a level label to the song and difficulty view. Setup takes the difficulty from the score
 * record and writes its level, prefixed with the word Level when the title is requested.
 */
using UnityEngine;

/// <summary>
/// 楽曲+スコア表示ビューコンポーネント
/// </summary>
public class STMusicWithScoreInfoView : STMusicWithDifficultyView {

	/// <summary>
	/// 難易度テキストビュー
	/// </summary>
	[SerializeField]
	private CLViews.CLTextView _levelText;
	/// <summary>
	///  レベルタイトルの表示・非表示の状態
	/// </summary>
	private bool _levelTitleVisible = false;

	/// <summary>
	/// 難易度テキストビューの取得
	/// </summary>
	/// <value>難易度テキストビュー</value>
	public CLViews.CLTextView levelText {
		get {
			return this._levelText;
		}
	}

	/// <summary>
	///  レベルタイトルの表示・非表示の状態
	/// </summary>
	public bool levelTitleVisible {
		get {
			return this._levelTitleVisible;
		}
		set {
			this._levelTitleVisible = value;
		}
	}

	/// <summary>
	/// 楽曲マスタと楽曲上級データを指定して、楽曲+スコア表示ビューのセットアップを行う
	/// </summary>
	/// <param name="music">楽曲マスタ</param>
	/// <param name="score">楽曲上級データ</param>
	public void Setup(STMusic music, STScore score, bool levelTitleVisible = true) {
		// A missing song or score stops setup and shows an error dialog that cannot be closed by
		// tapping outside; its OK button goes back to the previous scene.
		if (music == null || score == null) {
			CLDialogView dialog = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_ERROR", "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE", () => {
				SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
			}).GetComponent<CLDialogView>();
			dialog.SetCloseByOutsideTapEnable(false);
			return;
		}
		base.Setup(music, score.difficulty);

		this._levelTitleVisible = levelTitleVisible;

		if (this._levelText) {
			if (this._levelTitleVisible) {
				// With level 12 this shows "Level 12"; the other branch shows "12".
				this._levelText.SetText("Level " + score.level);
			}
			else {
				this._levelText.SetText(score.level.ToString());
			}
		}
	}
}
