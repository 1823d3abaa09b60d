/*
 * Opens the tutorial from options. It clears the first-tutorial flag so Play no longer redirects
 * there, logs, stops all music and plays a click. It then marks Option as the source scene and
 * fades to the tutorial scene.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour
{
　　public void OnClickTutorialButtonCallBack()
　　{
　　　　if (DataManager.IsFirstTutorial)
　　　　{
　　　　　　DataManager.IsFirstTutorial = false;
　　　　}
　　　　
　　　　DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Tutorial");
　　　　MusicPlayer.Instance.StopBgm();
　　　　MusicPlayer.Instance.StopMusic();
　　　　MusicPlayer.Instance.StopMusicSample();
　　　　MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
　　　　TutorialConstants.s_fromScene = TutorialConstants.FromScene.Option;
　　　　FadeSceneManager.s_instance.LoadScene(SceneNameConstants.TUTORIAL_SCENE, 0.5f);
　　}
}
