/*
 * Settings toggle for the note-color-change flag. The toggle starts in the stored state, and each
 * click plays a sound, logs, then inverts the flag.
 */
using UnityEngine;

public class OptionIsColorChange : MonoBehaviour
{
　　
　　private UIToggle _toggle;
　　
	private void Start ()
	{
	　　_toggle = GetComponent<UIToggle>();
	　　_toggle.startsActive = DataManager.IsNoteColorChangeFlag;
	}
	
	public void OnClickRecordButtonCallBack()
	{
	　　MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
	// Logs the value before it is flipped, so a click that enables the option reports false.
	　　DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickToggle", "Enable = " + DataManager.IsNoteColorChangeFlag);
	　　DataManager.IsNoteColorChangeFlag = !DataManager.IsNoteColorChangeFlag;
	}
}
