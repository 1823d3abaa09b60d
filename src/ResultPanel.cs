/*
 * SetUp hands the play data to the background, music and score views and the retry button. A
 * single tap skips the intro: it finishes the score count-up, jumps every child tween to its end
 * value and stops the recording.
 */
using UnityEngine;

/**
 * リザルト画面全体を管理するクラス
 **/
public class ResultPanel : MonoBehaviour 
{
	[SerializeField]
	private ResultBackgroundView _resultBackgroundView;
	[SerializeField]
	private ResultMusicView _resultMusicView;
	[SerializeField]
	private ResultScoreView _resultScoreView;
	[SerializeField]
	private ResultAgainButton _resultAgainButton;
	
	private bool _isSkip = false;
	
	public void SetUp(PlayData data)
	{
		_resultBackgroundView.SetUp(data);
		_resultMusicView.SetUp(data);
		_resultScoreView.SetUp(data);
		_resultAgainButton.SetUp();
	}

	public void OnClick()
	{
		// Only the first tap acts; later taps return at once.
		if(_isSkip) return;
		_isSkip = true;
		_resultScoreView.SkipCountUpLabel();
		SkipTweenAnimation();
		StopRecording();
	}

	private void SkipTweenAnimation()
	{
		// Each tween is disabled first so it can't overwrite the end value on a later frame. Alpha
		// tweens set the widget's alpha to the tween's "to" value and keep its color.
		TweenAlpha[] tweenAlphas = GetComponentsInChildren<TweenAlpha>();
		TweenScale[] tweenScales = GetComponentsInChildren<TweenScale>();
		TweenPosition[] tweenPositions = GetComponentsInChildren<TweenPosition>();

		for(int i = 0; i < tweenAlphas.Length; i++)
		{
			tweenAlphas[i].enabled = false;
			Color color = tweenAlphas[i].GetComponent<UIWidget>().color;
			tweenAlphas[i].GetComponent<UIWidget>().color = new Color(color.r, color.g, color.b, tweenAlphas[i].to);
		}

		for(int i = 0; i < tweenScales.Length; i++)
		{
			tweenScales[i].enabled = false;
			tweenScales[i].transform.localScale = tweenScales[i].to;
		}

		for(int i = 0; i < tweenPositions.Length; i++)
		{
			tweenPositions[i].enabled = false;
			tweenPositions[i].transform.localPosition = tweenPositions[i].to;
		}
	}

    public void StopRecording()
    {
        ResultSceneController.StopRecord();
    }
}
