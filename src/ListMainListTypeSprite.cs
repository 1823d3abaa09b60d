/*
 * Icon inside a list-type label. Selecting fades it in and spins it, and unselecting fades it out;
 * both tweens run for one second from the current values, with components fetched once and cached.
 */
using UnityEngine;

[RequireComponent (typeof(TweenAlpha))]
[RequireComponent (typeof(TweenRotation))]
public class ListMainListTypeSprite : MonoBehaviour
{

	TweenAlpha _tweenAlpha;
	TweenRotation _tweenRotation;

	public TweenAlpha tweenAlpha {
		get {
			if (_tweenAlpha == null) {
				_tweenAlpha = GetComponent<TweenAlpha> ();
			}
			
			return _tweenAlpha;
		}
	}

	public TweenRotation tweenRotation {
		get {
			if (_tweenRotation == null) {
				_tweenRotation = GetComponent<TweenRotation> ();
			}
			
			return _tweenRotation;
		}
	}

	public void SelectState (float tweenDelay = 0)
	{
		PlayTweenAlpha (1, tweenDelay);
		// eulerAngles returns 0–360, so a sprite resting at Z 0 turns one full turn backwards and
		// ends at the same visible angle. That lets every select spin again.
		PlayTweenRotation (new Vector3 (0, 0, -360f));
	}

	public void UnSelectState ()
	{
		PlayTweenAlpha (0, 0);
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

	void PlayTweenRotation (Vector3 toValue)
	{
		tweenRotation.to = toValue;
		tweenRotation.from = transform.localRotation.eulerAngles;
		tweenRotation.duration = 1.0f;
		tweenRotation.delay = 0;
		tweenRotation.ResetToBeginning ();
		tweenRotation.enabled = true;
	}




}
