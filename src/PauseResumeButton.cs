/*
 * Resumes play in two stages: the click only records the choice, locks the pause buttons and plays
 * the back sound. The actual unpause of music, clap and time scale happens when this object is
 * destroyed; ActiveResumeContainer separately shows the resume container.
 */
using UnityEngine;

public class PauseResumeButton : MonoBehaviour
{
	[SerializeField]
	private GameObject _resumeContainer;

	private bool _isPushedResumeButton;

	public PauseResumeButton()
	{
	}

	public void ActiveResumeContainer()
	{
		this._resumeContainer.SetActive(true);
	}

	public void OnClickResumeButtonCallBack()
	{
		if (!PausePanelView.s_canPushPauseButtons)
		{
			return;
		}
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.GAME_SCENE, "OnClickButton", "Resume", (long)1);
		this._isPushedResumeButton = true;
		PausePanelView.s_canPushPauseButtons = false;
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
	}

	private void OnDestroy()
	{
		// Skipped when the panel goes away without Resume being pressed, such as when another
		// pause button leaves the scene, so those paths do not restart music or time.
		if (!this._isPushedResumeButton)
		{
			return;
		}
		GameSceneConstants.isDisplayedPauseContainer = false;
		MusicPlayer.Instance.ResumeMusic();
		MusicPlayer.Instance.ResumeClap();
		UnityEngine.Time.timeScale = 1f;
	}
}
