/*
 * Shows the score the current character is predicted to reach on a chart. Setup stores the level
 * and difficulty in the rank gauge, and SetData computes the prediction from the character's
 * parameters and that stored level and writes it to the gauge. For guests the gauge is hidden and
 * nothing is computed.
 */
using UnityEngine;

public class STPredictionScoreGaugeView : MonoBehaviour
{
	public void Setup(int musicLevel, Difficulty difficulty)
	{
		if (STPlayer.instance.isGuestUser)
		{
			base.gameObject.SetActive(false);
			return;
		}
		this._scoreRankGauge.Setup(musicLevel, difficulty);
		this.SetData();
	}

	public void OnChangeCharacter()
	{
		this.SetData();
	}

	private void SetData()
	{
		STCharacterParameter currentCharacterParameter = STModelManager<STCharacterManager>.instance.GetCurrentCharacterParameter();
		// Without a current character parameter the gauge keeps whatever it showed before.
		if (currentCharacterParameter == null)
		{
			return;
		}
		float predictionScore = STGameUtility.GetPredictionScore(currentCharacterParameter, this._scoreRankGauge.musicLevel);
		int scoreC;
		int scoreB;
		int scoreA;
		int scoreS;
		int scoreSS;
		// The rank thresholds are fetched only to be written to the debug log.
		STUserScore.GetNecessaryScore(this._scoreRankGauge.musicLevel, this._scoreRankGauge.difficulty, out scoreC, out scoreB, out scoreA, out scoreS, out scoreSS);
		this._scoreRankGauge.Setup(this._scoreRankGauge.musicLevel, this._scoreRankGauge.difficulty);
		// The prediction is cut to an int, e.g. 812345.9 becomes 812345.
		this._scoreRankGauge.SetScore((int)predictionScore);
		Debug.LogFormat("[STPredictionScoreGaugeView::Setup] C = {0}, B = {1}, A = {2}, S = {3}, SS = {4}", new object[]
		{
			scoreC,
			scoreB,
			scoreA,
			scoreS,
			scoreSS
		});
		Debug.LogFormat("[STPredictionScoreGaugeView::Setup] min = {0}, max = {1}, value = {2}", new object[]
		{
			0,
			scoreS,
			predictionScore
		});
	}

	[SerializeField]
	private STScoreRankGaugeView _scoreRankGauge;
}
