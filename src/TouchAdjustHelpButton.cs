/*
 * Shows the help alert for the adjustment scene. Scaled time and the music are paused while the
 * alert is open and resume when it is closed. helperText is also used for the first-visit alert in
 * JudgeAdjustManager.
 */
using UnityEngine;

public class TouchAdjustHelpButton : MonoBehaviour
{
	public static string helperText {
		get {
			return Localization.Get ("LOCALAZATION_JUDGEADJUST_HELP");
		}
	}

	private GameObject _helpAlert;

	public void OnClickHelpButtonCallBack ()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		CreateHelpAlert ();
	}

	private void CreateHelpAlert()
	{
		// Ignores clicks while an alert is already open; DestroyHelpAlert clears the reference
		// when it closes.
		if(_helpAlert != null) {
			return;
		}

		Time.timeScale = 0.0f;
		MusicPlayer.Instance.PauseMusic();
		_helpAlert = AlertController.CreateConsentAlert(helperText, DestroyHelpAlert, true);

	}

	private void DestroyHelpAlert()
	{
		Time.timeScale = 1.0f;
		MusicPlayer.Instance.ResumeMusic();
		_helpAlert = null;
	}
}
