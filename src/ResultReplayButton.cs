/*
 * Hides itself at start when recording is off; a tap plays the last Everyplay recording, logs a
 * replay event and stops the background music.
 */
using UnityEngine;

public class ResultReplayButton : MonoBehaviour 
{
	void Start()
	{
		if(!DataManager.RecordFlag)
		{
			gameObject.SetActive(false);
		}
	}

	public void OnClickResultResultButtonCallBack()
	{
		Everyplay.PlayLastRecording();
		
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.RESULT_SCENE, "OnClickButton", "Replay", 1);
		MusicPlayer.Instance.StopBgm();
	}
}
