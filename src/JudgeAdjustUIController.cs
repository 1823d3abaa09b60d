/*
 * Drives the adjustment scene's UI: it fades out the cover sprites, plays the opening animation,
 * and shows the timing distance of each touch in a label that fades. When the opening animation
 * ends, OnFinishedUIAnimation notifies the guide effects and the manager, and the manager then
 * starts the note loop.
 */
using UnityEngine;

public class JudgeAdjustUIController : MonoBehaviour
{
	[SerializeField]
	private GameObject blackSprite;

	[SerializeField]
	private GameObject loadSprite;

	[SerializeField]
	private UILabel _touchDitanceLabel;

	private TweenAlpha _touchDitanceLabelTween;

	void Start ()
	{
		_touchDitanceLabelTween = _touchDitanceLabel.GetComponent<TweenAlpha> ();
	}

	public void HideCoverBlackPanel (EventDelegate.Callback del)
	{
		// The load sprite's fade is 0.5 s shorter than the black sprite's, so it clears first;
		// only the black fade runs the callback.
		TweenAlpha hideTween = TweenAlpha.Begin(blackSprite, GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime - 0.5f, 0.0f);
		hideTween.delay = 0.0f;
		hideTween.SetOnFinished(del);
		TweenAlpha hideTween2 = TweenAlpha.Begin(loadSprite, GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime - 1.0f, 0.0f);
		hideTween2.delay = 0.0f;
	}

	public void ShowUIPanel ()
	{
		GetComponent<UIWidget> ().alpha = 1.0f;
		GetComponent<Animator> ().Play ("JudgeAdjustSceneStartAnimation");
	}

	public void OnFinishedUIAnimation ()
	{
		GuidEffectManager.s_instance.OnFinishedGuidEffectAnimation ();
		JudgeAdjustManager.Instance.FinishedShowUIPanel ();
	}

	/// <summary>
	/// Rounds to hundredths and adds "+" only when positive: 0.034 gives "+0.030", -0.006 gives
	/// "-0.010", and zero gives "0.000".
	/// </summary>
	public void PlayJudgeText(float distance)
	{
		string numString = string.Empty;
		distance = Mathf.Round(distance * 100) / 100f;

		if(distance > 0) {
			numString = "+" + distance.ToString("F3");
		} else {
			numString = distance.ToString("F3");
		}

		_touchDitanceLabel.text = numString;
		// Restarts the fade from its start on each touch, so a fast series of touches shows the
		// latest value at full opacity.
		_touchDitanceLabelTween.ResetToBeginning ();
		_touchDitanceLabelTween.enabled = true;
	}
}
