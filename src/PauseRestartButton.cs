/*
 * Restarts the current song by reloading the active scene with a 0.5 s fade, after ending any
 * Everyplay recording and stopping the music. Like the other pause buttons it does nothing once
 * the shared flag is cleared, so only the first press counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseRestartButton : MonoBehaviour
{
	public PauseRestartButton()
	{
	}

	public void OnClickRestartButtonCallBack()
	{
		if (!PausePanelView.s_canPushPauseButtons)
		{
			return;
		}
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.GAME_SCENE, "OnClickButton", "Restart", (long)1);
		PausePanelView.s_canPushPauseButtons = false;
		if (Everyplay.IsRecording())
		{
			Everyplay.StopRecording();
		}
		MusicPlayer.Instance.StopMusic();
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
		FadeSceneManager.s_instance.LoadScene(SceneManager.GetActiveScene().name, 0.5f);
	}
}
