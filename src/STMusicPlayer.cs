/*
 * Owns the CRI audio sources in one object: a looping BGM source, a shared SE source, a gameplay
 * music source, a separate preview source and a growing pool of clap sources. Instance finds or
 * instantiates the object, and Awake removes duplicates and runs init once. init creates the
 * sources and applies saved volumes from DataManager, so it must run before any play, stop or
 * volume call. Clap sources are handed out by stopped status, and hold claps are also tied to an
 * object name until StopClapHold frees them. Previews loop on a coroutine until stopped or
 * replaced.
 */
using System.Collections;
using System.Collections.Generic;
using CriMana;
using UnityEngine;

/// <summary>
/// 楽曲の再生するクラス
/// </summary>
public class STMusicPlayer : MonoBehaviour
{
    //            静的変数            //
    private readonly int _clapAtomSourcesLength = 20;
    private static STMusicPlayer _instance;

    //    リスト・クラス変数
    private CriAtomSource _bgmAtomSource;

    private CriAtomSource
        _seAtomSources;

    private CriAtomSource
        _musicAtomSource;

    private List<CriAtomSource> _clapSeAtomSource;

    /// <summary>
    /// Maps an object name to the clap source held for it by the hold methods; entries leave only
    /// through StopClapHold.
    /// </summary>
    private Dictionary<string, CriAtomSource> _useClapList;

    private CriAtomSource
        _musicSampleAtomSource;

    /// <summary>
    /// Cue of the current preview; PlayMusicSample compares against it to decide whether to stop
    /// the running loop.
    /// </summary>
    private string _playingName;

    /// <summary>
    /// True while a preview loop is meant to run; PlayMusicSample ignores repeat requests for the
    /// same cue while it is set.
    /// </summary>
    private bool _isSamplePlaying;

    /// <summary>
    /// Handle to the running preview loop, kept so StopMusicSample can end it.
    /// </summary>
    private Coroutine coroutine;

    /// <summary>
    /// Makes init run only once, whether reached through Awake or a direct call.
    /// </summary>
    private bool isInit;

    public STMusicPlayer()
    {
    }

    public bool IsPlayMusic
    {
        get { return _musicAtomSource.status == CriAtomSource.Status.Playing; }
    }

    public float MusicTime
    {
        // CRI time is in milliseconds, and this returns seconds, so 2500 becomes 2.5.
        get { return _musicAtomSource.time / 1000.0f; }
    }

    public static STMusicPlayer Instance
    {
        get
        {
            if (_instance == null)
            {
                // Prefers an object already in the scene; only when none exists is the prefab
                // loaded from Resources and instantiated, and the prefab is expected to carry this
                // component.
                _instance = FindObjectOfType<STMusicPlayer>();
                if (_instance == null)
                {
                    GameObject obj = Instantiate(Resources.Load("Prefabs/Utility/CRIMusicInstances")) as GameObject;
                    _instance = obj.GetComponent<STMusicPlayer>();
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // Reading Instance here registers the first object to awaken, and any later copy destroys
        // itself before creating sources.
        if(this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        _instance.init();
    }

    /// <summary>
    /// AtomSourceを作成
    /// </summary>
    /// <returns>作成したAtomSource</returns>
    /// <param name="cueName">Cue名</param>
    private CriAtomSource AddCriAtomSource(string cueName)
    {
        CriAtomSource source = gameObject.AddComponent<CriAtomSource>();
        source.cueSheet = cueName;
        source.use3dPositioning = false;
        return source;
    }

    /// <summary>
    /// Attaches a fader, so playback ramps in over fadeInMs on start and out over fadeOutMs on
    /// stop.
    /// </summary>
    private CriAtomSource AddCriAtomSource(string cueName, int fadeInMs, int fadeOutMs)
    {
        CriAtomSource source = gameObject.AddComponent<CriAtomSource>();
        source.player.ResetParameters();
        source.cueSheet = cueName;
        source.use3dPositioning = false;
        source.player.AttachFader();
        source.player.SetFadeInTime(fadeInMs);
        source.player.SetFadeOutTime(fadeOutMs);
        return source;
    }

    public void init()
    {
        if(isInit)
        {
            return;
        }
        _bgmAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_BGM, 1000, 1000);
        _bgmAtomSource.loop = true;
        _bgmAtomSource.player.SetVoicePriority(255);
        _seAtomSources = AddCriAtomSource(ResourceNameConstants.CUENAME_SE);
        _musicAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_MUSIC);
        _musicAtomSource.player.SetVoicePriority(255);
        _musicAtomSource.androidUseLowLatencyVoicePool = true;
        _musicAtomSource.player.SetSamplingRate(44100);
        // Uses the music cue sheet like gameplay music but with one-second fades, so previews ease
        // in and out.
        _musicSampleAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_MUSIC, 1000, 1000);
        _musicSampleAtomSource.player.SetVoicePriority(255);
        _clapSeAtomSource = new List<CriAtomSource>();
        _useClapList = new Dictionary<string, CriAtomSource>();
        // Twenty pooled clap sources are made up front, each fading out over 200 ms with no fade
        // in; more are added later when all are busy.
        for (int atomCount = 0; atomCount < _clapAtomSourcesLength; atomCount++)
        {
            CriAtomSource clapSource = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP, 0, 200);
            clapSource.androidUseLowLatencyVoicePool = true;
            clapSource.player.SetSamplingRate(44100);
            _clapSeAtomSource.Add(clapSource);
        }
        //読み込んだセーブ情報をセット
        SetBGMSound(DataManager.BGMVolume);
        SetSESound(DataManager.SEVolume);
        SetClapSound(DataManager.ClapSoundVolume);

        isInit = true;
    }

    public static string GetRankSe(ScoreRank rank)
    {
        string result = string.Empty;

        switch (rank)
        {
            case ScoreRank.SS:
                result = ResourceNameConstants.RANKSS;
                break;
            case ScoreRank.S:
                result = ResourceNameConstants.RANKS;
                break;
            case ScoreRank.A:
                result = ResourceNameConstants.RANKA;
                break;
            case ScoreRank.B:
                result = ResourceNameConstants.RANKB;
                break;
            case ScoreRank.C:
                result = ResourceNameConstants.RANKC;
                break;
            // NONE reuses the C sound, and any rank outside these cases returns an empty string.
            case ScoreRank.NONE:
                result = ResourceNameConstants.RANKC;
                break;
        }
        return result;
    }

    public void PlayBgm(int _bgmID)
    {
        _bgmAtomSource.startTime = 0;
        _bgmAtomSource.Play(_bgmID);
    }

    public void PlayBgm(string _cueName)
    {
        _bgmAtomSource.startTime = 0;
        _bgmAtomSource.Play(_cueName);
    }

    public void StopBgm()
    {
        _bgmAtomSource.Stop();
    }

    public void PlaySe(int _seID)
    {
        _seAtomSources.Play(_seID);
    }

    public void PlaySe(string cueName)
    {
        _seAtomSources.Play(cueName);
    }

    public void PlaySe(string cueName, float volume)
    {
        // The volume stays on the shared SE source, so later PlaySe calls without a volume use it
        // until SetSESound resets it.
        _seAtomSources.volume = volume;
        _seAtomSources.Play(cueName);
    }

    public CriAtomSource.Status GetSEStatus()
    {
        return _seAtomSources.status;
    }

    public void StopSe()
    {
        _seAtomSources.Stop();
    }

    public void PlayMusic(int _musicID)
    {
        _musicAtomSource.startTime = 0;
        _musicAtomSource.Play(_musicID);
    }

    public void PlayMusic(string _musicName)
    {
        _musicAtomSource.startTime = 0;
        _musicAtomSource.Play(_musicName);
    }

    public void PlayMusicLate(int _musicID, int _time)
    {
        _musicAtomSource.startTime = _time;
        _musicAtomSource.Play(_musicID);
    }

    public void PlayMusicLate(string _musicName, int _time)
    {
        _musicAtomSource.startTime = _time;
        _musicAtomSource.Play(_musicName);
    }

    public void StopMusic()
    {
        // Clears any pause first, so the source is not left paused after stopping.
        this.ResumeMusic();
        _musicAtomSource.Stop();
    }

    public void PauseMusic()
    {
        _musicAtomSource.Pause(true);
    }

    public void ResumeMusic()
    {
        if (_musicAtomSource.IsPaused())
        {
            _musicAtomSource.Pause(false);
        }
    }

    public void PlayClap(int _clapSeID)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        GetClapSource().Play(_clapSeID);
    }

    public void PlayClap(string cueName)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        GetClapSource().Play(cueName);
    }

    /// <summary>
    /// 音量指定版
    /// </summary>
    /// <param name="_clapSeID">クラップ音のID</param>
    public void PlayClap(int _clapSeID, float volume)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        CriAtomSource source = GetClapSource();
        // The chosen pooled source keeps this volume for later plays until SetClapSound resets the
        // pool.
        source.volume = volume;
        source.Play(_clapSeID);
    }

    public void PlayClap(string cueName, float volume)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        CriAtomSource source = GetClapSource();
        source.volume = volume;
        // Clears a pause left by PauseClap before reusing the source.
        if (source.IsPaused())
        {
            source.Pause(false);
        }
        source.Play(cueName);
    }

    /// <summary>
    /// クラップ音を止める
    /// </summary>
    public void StopClap()
    {
        for (int i = 0; i < _clapSeAtomSource.Count; i++)
        {
            _clapSeAtomSource[i].Stop();
        }
    }

    /// <summary>
    /// クラップ音を一時停止する
    /// </summary>
    public void PauseClap()
    {
        for (int i = 0; i < _clapSeAtomSource.Count; i++)
        {
            _clapSeAtomSource[i].Pause(true);
        }
    }

    public void ResumeClap()
    {
        for (int i = 0; i < _clapSeAtomSource.Count; i++)
        {
            _clapSeAtomSource[i].Pause(false);
        }
    }

    private CriAtomSource GetClapSource()
    {
        // Returns the first source whose status is Stop or Removed, skipping playing or paused
        // ones. When none qualifies, a new source is added without a fader at the saved clap
        // volume, so the pool grows under load.
        for (int i = 0; i < _clapSeAtomSource.Count; i++)
        {
            if (_clapSeAtomSource[i].status == CriAtomSource.Status.Stop || _clapSeAtomSource[i].status == CriAtomSource.Status.Removed)
            {
                return _clapSeAtomSource[i];
            }
        }
        CriAtomSource addClap = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP);
        addClap.volume = DataManager.ClapSoundVolume;
        _clapSeAtomSource.Add(addClap);
        return addClap;
    }

    public void PlayClapHold(int _clapSeID, string objName)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        GetClapHoldSource(objName).Play(_clapSeID);
    }

    public void PlayClapHold(string cueName, string objName)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        GetClapHoldSource(objName).Play(cueName);
    }

    /// <summary>
    /// クラップ音を任意に再生する
    /// </summary>
    /// <param name="_clapSeID">クラップ音のID</param>
    /// <param name="objName"></param>
    public void PlayClapHold(int _clapSeID, float volume, string objName)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        CriAtomSource sorce = GetClapHoldSource(objName);
        if (sorce.IsPaused())
        {
            sorce.Pause(false);
        }
        sorce.volume = volume;
        sorce.Play(_clapSeID);
    }

    public void PlayClapHold(string cueName, float volume, string objName)
    {
        if (!DataManager.ClapFlag)
        {
            return;
        }
        CriAtomSource sorce = GetClapHoldSource(objName);
        if (sorce.IsPaused())
        {
            sorce.Pause(false);
        }
        sorce.volume = volume;
        sorce.Play(cueName);
    }

    public void StopClapHold(string objName)
    {
        if (_useClapList.ContainsKey(objName))
        {
            _useClapList[objName].Stop();
            // After removal the same name gets a fresh free source on its next hold request.
            _useClapList.Remove(objName);
        }
    }

    /// <summary>
    /// An unmapped name gets the first pooled source with Stop or Removed status. A name that is
    /// already mapped, or one with no free source, gets a new faded source that takes over the
    /// mapping; a replaced source stays in the pool.
    /// </summary>
    private CriAtomSource GetClapHoldSource(string key)
    {
        if (!_useClapList.ContainsKey(key))
        {
            for (int i = 0; i < _clapSeAtomSource.Count; i++)
            {
                if (_clapSeAtomSource[i].status == CriAtomSource.Status.Stop || _clapSeAtomSource[i].status == CriAtomSource.Status.Removed)
                {
                    _useClapList.Add(key, _clapSeAtomSource[i]);
                    return _clapSeAtomSource[i];
                }
            }
        }
        CriAtomSource addClap = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP, 0, 200);
        addClap.volume = DataManager.ClapSoundVolume;
        _useClapList[key] = addClap;
        _clapSeAtomSource.Add(addClap);
        return addClap;
    }

    public void PlayMusicSample(string _musicName, float _length, long _startTime)
    {
        // A different cue stops the running preview first, while the same cue during a running
        // preview is ignored, so repeated calls do not restart it.
        if (_playingName != _musicName)
        {
            StopMusicSample();
        }
        if (_isSamplePlaying)
        {
            return;
        }
        _playingName = _musicName;
        _isSamplePlaying = true;
        coroutine = StartCoroutine(StartSample(_startTime));
    }

    public string GetCurrentMusicName()
    {
        return _musicAtomSource.cueName;
    }

    /// <summary>
    /// Loops until stopped: play from _startTime, let it run 15 seconds, stop, wait one more frame
    /// if the fade-out is still running, then rest 1.5 seconds before replaying from the same
    /// offset.
    /// </summary>
    private IEnumerator StartSample(long _startTime)
    {
        _isSamplePlaying = true;
        while (true)
        {
            _musicSampleAtomSource.player.SetStartTime(_startTime);
            _musicSampleAtomSource.Play(_playingName);
            yield return new WaitForSeconds(15.0f);
            _musicSampleAtomSource.Stop();
            if (_musicSampleAtomSource.player.IsFading())
            {
                yield return 0;
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    public void StopMusicSample()
    {
        // Clearing the flag lets the next PlayMusicSample start a new loop even for the same cue.
        _isSamplePlaying = false;
        _musicSampleAtomSource.Stop();
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    /// <summary>
    /// BGMのボリュームを設定
    /// </summary>
    /// <param name="_volume"></param>
    public void SetBGMSound(float _volume)
    {
        // The BGM setting covers gameplay music and previews as well as BGM.
        _musicAtomSource.volume = _volume;
        _bgmAtomSource.volume = _volume;
        _musicSampleAtomSource.volume = _volume;
    }

    /// <summary>
    /// SEのボリュームを設定
    /// </summary>
    /// <param name="_volume"></param>
    public void SetSESound(float _volume)
    {
        _seAtomSources.volume = _volume;
    }

    /// <summary>
    /// ClapSEのボリュームを設定
    /// </summary>
    /// <param name="_volume"></param>
    public void SetClapSound(float _volume)
    {
        // Only sources already in the pool change; sources added later start at
        // DataManager.ClapSoundVolume.
        for (int i = 0; i < _clapSeAtomSource.Count; i++)
        {
            _clapSeAtomSource[i].volume = _volume;
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        PlayerPrefs.Save();

        // Only BGM and the preview follow the app pause state; gameplay music, SE and claps change
        // only through their own pause calls.
        _bgmAtomSource.Pause(pauseStatus);
        _musicSampleAtomSource.Pause(pauseStatus);
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }
}
