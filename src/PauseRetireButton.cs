/*
 * Asks for confirmation in a localized selection alert before retiring; only a confirmed Retire
 * stops all audio and fades to the result scene.
 */
using System;
using UnityEngine;

public class PauseRetireButton : MonoBehaviour
{
	public PauseRetireButton()
	{
	}

	public void OnClickRetireButtonCallBack()
	{
		if (!PausePanelView.s_canPushPauseButtons)
		{
			return;
		}
		AlertController.CreateSelectionAlert(Localization.Get("LOCALIZATION_CHALLENGE_RETIRE"), new Action(this.Retire));
	}

	private void Retire()
	{
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.GAME_SCENE, "OnClickButton", "Retire", (long)1);
		// The flag is cleared only after confirmation, so cancelling the alert leaves the other
		// pause buttons usable.
		PausePanelView.s_canPushPauseButtons = false;
		MusicPlayer.Instance.StopMusic();
		MusicPlayer.Instance.StopSe();
		MusicPlayer.Instance.StopClap();
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
		FadeSceneManager.s_instance.LoadScene(SceneNameConstants.RESULT_SCENE, 0.5f);
	}
}
