/*
 * Keeps the static game clock that notes and touches read. Before the music plays, it adds frame
 * time. Once the music plays, the clock is rebuilt from the music position plus
 * startMusicDelayTime and the latency offsets, so note start times line up with the audio.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour 
{

    static private float _timer = 0;
    static public float timer
    {
        get
        {
            return _timer;
        }
    }
    
    // Use this for initialization
    void Start () 
    {
        ResetTimer();
    }
    
    // Update is called once per frame
    void Update () 
    {
        // 楽曲開始前はDeltaTimeで時間を計る
        if(!MusicPlayer.Instance.IsPlayMusic)
        {
            _timer += Time.deltaTime;
            Debug.Log("Timer  : " + _timer);
        }
        else
        {
            _timer = MusicPlayer.Instance.MusicTime + GameSceneConstants.startMusicDelayTime + DataManager.MusicLatencySecond - GameSceneConstants.songLatency;
            Debug.Log("Player  : " + _timer);
        }
    }
    
    public static void ResetTimer()
    {
        _timer = 0;
    }
    
    public static void ResetTimer(float time)
    {
        _timer = time;
    }
}
