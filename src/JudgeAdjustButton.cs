/*
 * Shows the stored music latency and, on click, leaves the list scene for the judge adjust scene.
 */
using UnityEngine;

public class JudgeAdjustButton : MonoBehaviour
{
    [SerializeField]UILabel _valueLabel;

    void Start(){
        // "F3" keeps three decimals, so a latency of 0.05 reads "0.050".
        _valueLabel.text = DataManager.MusicLatencySecond.ToString ("F3");
    }

    public void OnClickJudgeAdjustButtonCallBack(){
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "JudgeAdjust", 1);
        // Every playing source is stopped before the button sound, so only the click is heard
        // during the half-second scene fade.
        MusicPlayer.Instance.StopBgm ();
        MusicPlayer.Instance.StopMusic();
        MusicPlayer.Instance.StopMusicSample();
        MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
        FadeSceneManager.s_instance.LoadScene (SceneNameConstants.JUDGE_ADJUST_SCENE, 0.5f);
    }
}
