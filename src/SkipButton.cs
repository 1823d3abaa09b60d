/*
 * Handles the pause menu's skip press. It logs an analytics event, blocks further pause-button
 * presses, stops the music, plays the back sound and ends the tutorial through TutorialManager.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {


	/// <summary>
	/// ポーズの「スキップ」と「再生に戻る」の判定をする
	/// </summary>
	public void OnClickSkipButtonCallBack()
	{
		DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.GAME_SCENE,"OnClickButton","Menu",(long)1);
		PausePanelView.s_canPushPauseButtons=false;
		STMusicPlayer.Instance.StopMusic();
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
		Debug.Log("check is first tutorial : " + DataManager.IsFirstTutorial);
		Debug.Log("check is playData : " + STPlayDataManager.instance.currentPlayData);
		TutorialManager.Instance.FinishTutorial();
	}
}
