/*
 * Continue button on the result scene. It fades back to the song list over one second and ignores
 * clicks made while a fade is already running.
 */
using UnityEngine;

public class ResultNextButton : MonoBehaviour
{

	private const float FADE_TIME = 1f;

	private bool _isOnClickNextButton = false;

	public void OnClickResultNextButtonCallBack()
	{
        if (FadeSceneManager.isFading)
        {
            return;
        }
		_isOnClickNextButton = true;

		DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, "OnClickButton", "Next", 1);

		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE, FADE_TIME);
    }
}
