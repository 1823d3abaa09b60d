/*
 * Leaves the paused game for the list scene: stops the music, plays the back sound and fades over
 * 0.5 s. It clears the shared pause-button flag first, so no other pause button responds while the
 * scene changes.
 */
using UnityEngine;

public class PauseMenuButton : MonoBehaviour
{
	public PauseMenuButton()
	{
	}

	public void OnClickMenuButtonCallBack()
	{
		if (!PausePanelView.s_canPushPauseButtons)
		{
			return;
		}
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.GAME_SCENE, "OnClickButton", "Menu", (long)1);
		PausePanelView.s_canPushPauseButtons = false;
		MusicPlayer.Instance.StopMusic();
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
		FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE, 0.5f);
	}
}
