/*
 * Shows or hides the cover sprites by toggling the UI2DSprite on each object in _targetObjects;
 * every entry needs that component.
 */
using UnityEngine;

public class ListBackgroundCoverImage : MonoBehaviour
{

	TweenAlpha _tweenAlpha;

    [SerializeField]
    GameObject[] _targetObjects;
    public void ShowTween()
    {
        foreach(var gObject in _targetObjects)
        {
            gObject.GetComponent<UI2DSprite>().enabled = true;
        }
    }

    

    public void HideTween()
    {
        foreach (var gObject in _targetObjects)
        {
            gObject.GetComponent<UI2DSprite>().enabled = false;
        }
    }

	/// <summary>
	/// Fetches the TweenAlpha once and caches it.
	/// </summary>
	public TweenAlpha tweenAlpha {
		get {
			if (_tweenAlpha == null) {
				_tweenAlpha = GetComponent<TweenAlpha>();
			}
			
			return _tweenAlpha;
		}
	}

	/// <summary>
	/// Fades from the widget's current alpha, so an interrupted fade resumes where it stopped.
	/// </summary>
	void PlayTweenAlpha(float toValue, float duration = 1, float delay = 0 ){
		tweenAlpha.to = toValue;
		tweenAlpha.from = GetComponent<UIWidget>().alpha;
		tweenAlpha.duration = 0.2f;
		tweenAlpha.delay = delay;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.enabled = true;
	}
}
