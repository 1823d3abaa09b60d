/*
 * Keeps the auto-adjust flag in step with a UI toggle: it sets the toggle's starting state from
 * the flag and flips the flag on each click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIToggle))]
public class TouchAdjustAutoToggle : MonoBehaviour
{
	private UIToggle _toggle;

	void Start ()
	{
		_toggle = GetComponent< UIToggle>();
		_toggle.startsActive = DataManager.IsAutoAdjust;
	}

	public void OnClickAutoAdjustButtonCallBack ()
	{
		ChangeFlag ();
	}

	private void ChangeFlag ()
	{
		// Logs the value from before the flip, since the toggle happens on the next line.
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.JUDGE_ADJUST_SCENE, "OnClickToggle", "Enable = " + DataManager.IsAutoAdjust, 1);
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
		DataManager.IsAutoAdjust = !DataManager.IsAutoAdjust;
	}
}
