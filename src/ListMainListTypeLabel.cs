/*
 * One entry of the list-type switcher, moved between three looks. Selected is opaque, full size,
 * at (0,5,0); waiting is half alpha, 70% scale, at (27,-21); unselected is hidden at the waiting
 * size and place. Each change plays alpha, scale and position tweens for one second from the
 * current values, so a change mid-tween continues from where it is.
 */
using UnityEngine;

[RequireComponent (typeof(TweenScale))]
[RequireComponent (typeof(TweenAlpha))]
[RequireComponent (typeof(TweenPosition))]
public class ListMainListTypeLabel : MonoBehaviour
{

	/// <summary>
	/// Matched against a list type to find the label for that type.
	/// </summary>
	public DataManager.ListType listType;
	TweenAlpha _tweenAlpha;
	TweenScale _tweenScale;
	TweenPosition _tweenPosition;
	[SerializeField] ListMainListTypeSprite _listMainListTypeButton;


	

	/// <summary>
	/// Each of these getters fetches its required tween component on first use and caches it.
	/// </summary>
	public TweenAlpha tweenAlpha {
		get {
			if (_tweenAlpha == null) {
				_tweenAlpha = GetComponent<TweenAlpha>();
			}
			
			return _tweenAlpha;
		}
	}
	public TweenScale tweenScale {
		get {
			if (_tweenScale == null) {
				_tweenScale = GetComponent<TweenScale>();
			}
			
			return _tweenScale;
		}
	}

	public TweenPosition tweenPosition {
		get {
			if (_tweenPosition == null) {
				_tweenPosition = GetComponent<TweenPosition>();
			}
			
			return _tweenPosition;
		}
	}

	public void SelectState (float tweenDelay = 0)
	{
		_listMainListTypeButton.SelectState (tweenDelay);
		// Only the alpha fade honours the delay; scale and position start at once.
		PlayTweenAlpha (1, tweenDelay);
		PlayTweenScale (new Vector3 (1, 1, 1));
		PlayTweenPosition(new Vector3(0,5,0));
	}

	public void WaitState (float tweenDelay = 0)
	{
		PlayTweenAlpha (0.5f, tweenDelay);
		PlayTweenScale (new Vector3 (0.7f, 0.7f, 1));
		PlayTweenPosition (new Vector3 (27.0f, -21.0f, 0.0f));
	}

	public void UnSelectState ()
	{
		_listMainListTypeButton.UnSelectState ();
		// Hides at once, with no delay, and also hides the inner sprite.
		PlayTweenAlpha (0, 0);
		PlayTweenScale (new Vector3 (0.7f, 0.7f, 1));
		PlayTweenPosition (new Vector3 (27.0f, -21.0f, 0.0f));
	}

	void PlayTweenAlpha (float toValue, float delay = 0)
	{
		tweenAlpha.to = toValue;
		tweenAlpha.from = GetComponent<UIWidget> ().alpha;
		tweenAlpha.duration = 1;
		tweenAlpha.delay = delay;
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.enabled = true;
	}

	void PlayTweenScale (Vector3 toValue)
	{
		tweenScale.to = toValue;
		tweenScale.from = transform.localScale;
		tweenScale.duration = 1;
		tweenScale.delay = 0;
		tweenScale.ResetToBeginning ();        
		tweenScale.enabled = true;
	}

	void PlayTweenPosition (Vector3 toValue)
	{
		tweenPosition.to = toValue;
		tweenPosition.from = transform.localPosition;
		tweenPosition.duration = 1.0f;
		tweenPosition.delay = 0;
		tweenPosition.ResetToBeginning ();
		tweenPosition.enabled = true;
	}

}
