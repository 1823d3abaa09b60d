/*
 * Retry button on the result scene. It is hidden during a daily challenge; otherwise a click fades
 * back into the game scene over one second.
 */
using UnityEngine;

public class ResultAgainButton : MonoBehaviour
{

    private const float FADE_TIME = 1f;

    private bool _isOnClickAgainButton = false;

	public void SetUp(){
		if (DataManager.GetInstance ().playData.isDailyChallenge) {
			this.gameObject.SetActive (false);

		}
	}

    public void OnClickResultAgainButtonCallBack()
    {
        // Clicks are ignored while a fade is running, so a double tap cannot start a second scene
        // load.
        if (FadeSceneManager.isFading)
        {
            return;
        }
        _isOnClickAgainButton = true;

		DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, "OnClickButton", "Again", 1);

		// Marks the start of a new play before the scene changes.
		PlayerActivity.instance.SetStart ();

        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        FadeSceneManager.s_instance.LoadScene(SceneNameConstants.GAME_SCENE, FADE_TIME);
    }

}
