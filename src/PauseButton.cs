/*
 * Opens the pause menu through the scene manager singleton, then logs a "Pause" button event to
 * analytics.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public PauseButton()
	{
	}

	public void OnClicPauseButtonCallBack()
	{
		AbstractGameSceneManager.s_instance.OnCkickPauseButtonCallBack();
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.GAME_SCENE, "OnClickButton", "Pause", (long)1);
	}
}
