/*
 * Sets up a score gauge for one song level and difficulty. Setup stores both, asks STUserScore for
 * the rank thresholds and scales the gauge from 0 to the maximum score; SetScore then moves the
 * gauge within that range.
 */
using UnityEngine;

/// <summary>
/// スコア,ランクゲージビューコンポーネント
/// </summary>
public class STScoreRankGaugeView : MonoBehaviour {

	/// <summary>
	/// ゲージコンポーネント
	/// </summary>
	[SerializeField]
	private CLViews.CLGaugeView _gauge;

	/// <summary>
	/// Kept only for the read-only properties.
	/// </summary>
	private Difficulty _difficulty;

	private int _musicLevel;

	/// <summary>
	/// 難易度の取得
	/// </summary>
	/// <value>難易度</value>
	public Difficulty difficulty {
		get {
			return _difficulty;
		}
	}

	/// <summary>
	/// 楽曲レベルの取得
	/// </summary>
	/// <value>楽曲レベル</value>
	public int musicLevel {
		get {
			return _musicLevel;
		}
	}

	/// <summary>
	/// 楽曲レベル、難易度を指定してランクゲージビュー内の表示を行う
	/// </summary>
	/// <param name="musicLevel">楽曲レベル</param>
	/// <param name="difficulty">難易度</param>
	public void Setup(int musicLevel, Difficulty difficulty) {
		_difficulty = difficulty;
		_musicLevel = musicLevel;
		Setup();
	}

	private void Setup() {
		int scoreC 		= 0;
		int scoreB			= 0;
		int scoreA			= 0;
		int scoreS			= 0;
		int perfectMax	= 0;

		// Only perfectMax sets the gauge; the rank thresholds are just logged.
		STUserScore.GetNecessaryScore(_musicLevel, _difficulty, out scoreC, out scoreB, out scoreA, out scoreS, out perfectMax);
		_gauge.SetMin(0);
		_gauge.SetMax(perfectMax);

		Debug.LogFormat("[STPredictionScoreGaugeView::Setup] D = {0}, C = {1}, B = {2}, A = {3}, S = {4}", scoreC, scoreB, scoreA, scoreS, perfectMax);
	}

	/// <summary>
	/// ゲージに表示させるスコアを指定する
	/// </summary>
	/// <param name="score">ゲージに表示させるスコア</param>
	public void SetScore(int score) {
		// Call after Setup so that the gauge range is already set.
		_gauge.SetValue(score);
	}
}
