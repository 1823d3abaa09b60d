/*
 * Once playback time exceeds song length plus start delay and scoring reports the game finished,
 * starts the finish animation and disables itself.
 */
using UnityEngine;

public class GameSceneEndManager : MonoBehaviour
{
    void Update()
    {
        if (Time.timeSinceLevelLoad < (DataManager.GetInstance().playData.music.length + GameSceneConstants.startMusicDelayTime))
        {
            return;
        }
        if (!(GameSceneScoreManager.s_instance.IsFinishedGame())) return;
        GameSceneManager.Instance.CallFinishedGameAnimation();
        enabled = false;
    }
}
