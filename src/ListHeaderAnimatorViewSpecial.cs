/*
 * Fades the header's composer label in or out over half a second. Both fades start from the
 * label's current alpha, so reversing mid-fade continues without a jump. SetupTween rewinds the
 * label's TweenAlpha, and the caller then enables it to start playback.
 */
using UnityEngine;

public class ListHeaderAnimatorViewSpecial : MonoBehaviour
{

	[SerializeField] private GameObject m_composerLabel;


	public void FadeoutHeaderView(){
        float composerValue       = m_composerLabel.GetComponent<UILabel>().alpha;

		float toValue   = 0f;
		float duration  = 0.5f;
		float delay     = 0f;

		TweenAlpha composerTA   = SetupTween(m_composerLabel, composerValue, toValue, duration, delay);

		composerTA.enabled = true;

	}

	public void FadeinHeaderView()
	{
        float composerValue       = m_composerLabel.GetComponent<UILabel>().alpha;
        
        float toValue   = 1f;
        float duration  = 0.5f;
        float delay     = 0f;

        TweenAlpha composerTA           = SetupTween(m_composerLabel, composerValue, toValue, duration, delay);

		composerTA.enabled = true;

	}

	private TweenAlpha SetupTween(GameObject obj, float fromValue, float toValue, float duration, float delay){
		TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
		tweenAlpha.from = fromValue;
		tweenAlpha.to   = toValue;
		tweenAlpha.duration = duration;
		tweenAlpha.delay = delay;
		tweenAlpha.ResetToBeginning();

		return tweenAlpha;
	}
}
