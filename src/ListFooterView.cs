using UnityEngine;

public class ListFooterView : MonoBehaviour
{

	[SerializeField]
	UIPlayTween _playTween;

	/// <summary>
	/// Raises the click footer button call back event.
	/// </summary>
	public void OnClickFooterButtonCallBack ()
	{
		// Forward opens the footer panel; OnClickPanelCloseButtonCallBack plays the same tween in
		// reverse to close it.
		_playTween.Play (true);
	}

	public void OnClickPanelCloseButtonCallBack ()
	{
		_playTween.Play (false);
	}
}
