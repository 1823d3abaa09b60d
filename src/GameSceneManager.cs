/*
 * Runs a play session. Awake resets score data, sets orientation, registers the singleton and
 * fills HP. Start then begins the music after the start delay plus latency. Each judged note
 * passes through NoteTouchedAction, which updates score, labels, header, HP on a miss, the judge
 * image and combo effects. After the last note it may show the full-combo banner, then enables the
 * end manager, which calls CallFinishedGameAnimation to run FinishedGame. Results go either to ST
 * play data through MoveToResult or to the older result scene through LoadResultScene.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Collections.Generic;
using BestHTTP;
using System.IO;

public class GameSceneManager : AbstractGameSceneManager
{
    private bool m_isPlayFinishAnimation = false;

    /// <summary>
    /// Enabled only in NoteTouchedAction once scoring reports the game finished; it then waits for
    /// the song to end.
    /// </summary>
    [SerializeField]
    private GameSceneEndManager m_gameSceneEndManager;

    // HP (STのゲーム画面)
    public STGameHpManager hpManager;

    // HPが尽きて失敗したか (STのゲーム画面)
    public bool isGameOver = false;

    // STのゲーム画面のヘッダー (スコア、コンボ、HP) と判定画像
    [SerializeField]
    private STGameSceneHeaderView _headerView;
    [SerializeField]
    private STJudgeImageView _judgeImageView;

    public static GameSceneManager Instance
    {
        // Casts the base class's static instance, which is null after OnDestroy.
        get { return (GameSceneManager)s_instance; }
    }

    void Awake()
    {
        // Score data is reset before any other setup, so a new play never starts with leftover
        // counts.
        DataManager.GetInstance().playData.ResetScoreData();
        DataUtility.SetOrientation();
        // The singleton is assigned before base.Awake runs.
        AbstractGameSceneManager.s_instance = this;
        // ST: HPは最大から (ヘッダーのゲージがStartで読む)
        hpManager.Setup();
        base.Awake();
    }

    IEnumerator Start()
    {
        // Latency is copied into the shared constant and later passed in milliseconds: 0.12 s
        // becomes 120, with the fraction truncated by the int cast.
        GameSceneConstants.songLatency = DataManager.GetInstance().playData.SongLatency;
        GameSceneMenuManager.s_instance.UpdateScoreLabel();
        // ゲームスタート
        float delay = GameSceneConstants.startMusicDelayTime + DataManager.MusicLatencySecond;
        yield return new WaitForSeconds(delay);
        MusicPlayer.Instance.PlayMusicLate(DataManager.GetInstance().playData.music.filename,(int)(GameSceneConstants.songLatency*1000));
    }

    public override void SetClapCueNameAndSound()
    {
        // Ids 55 and 57 and the default case all pick DefaultSeModel, so every song gets the same
        // sound model.
        switch (DataManager.GetInstance().playData.music.id)
        {
            case 55:
            case 57:
                gameSceneSeModel = new DefaultSeModel();
                break;
            default:
                gameSceneSeModel = new DefaultSeModel();
                break;
        }
    }

    public void CallFinishedGameAnimation()
    {
        // Started by name, so it can also be stopped by name.
        StartCoroutine("FinishedGame");
    }

    /// <summary>
    /// Stops the guide and background effects, waits 1 s, then plays the finish UI.
    /// </summary>
    IEnumerator FinishedGame()
    {
        GuidEffectManager.s_instance.OnFinishedGame();
        GameSceneEffectManager.s_instance.StopBackGroundParticles();
        yield return new WaitForSeconds(1);
        // ST: the finish clip's event (STGameSceneCanvasView.OnGameFinishAnimationFinish) moves on to STResultScene
        GameSceneMenuManager.s_instance.GameFinishedAnimation();
    }

    void PlayAds()
    {
        // The pause button stays usable while the ad plays; LoadResultScene disables it again.
        Instance.canPushPauseButton = true;
        // Finished, skipped and failed ads all lead to the result scene.
        UnityAdsManager.ShowRewardedAd(
             new UnityAdsManager.FinishedEvent(() => {
                 // 広告再生完了時の処理
                 LoadResultScene();
             }),
             new UnityAdsManager.SkippedEvent(() => {
                 // 広告スキップ時の処理
                 LoadResultScene();
             }),
             new UnityAdsManager.FailedEvent(() => {
                 // 広告再生失敗時の処理
                 LoadResultScene();
             })
         );
      }

    void LoadResultScene()
    {
        Instance.canPushPauseButton = false;
        // Play data is built before the scene load starts, so the result scene finds it ready.
        GameSceneScoreManager.s_instance.CreatePlayData();
        FadeSceneManager.s_instance.LoadScene(SceneNameConstants.RESULT_SCENE, 0.5f);
    }

    /// <summary>
    /// 失敗演出が終わった時 (ST): ゲームオーバーのプレイとして結果へ
    /// </summary>
    public void EndGameOnFailed()
    {
        isGameOver = true;
        // The flag is set only when ST play data exists; without it, MoveToResult falls back to
        // the old result scene.
        if (STPlayDataManager.instance.currentPlayData != null) STPlayDataManager.instance.currentPlayData.isGameOver = true;
        MoveToResult();
    }

    /// <summary>
    /// 成功演出が終わった時 (ST): 判定の集計をSTのプレイデータに移してSTResultSceneへ
    /// </summary>
    public void MoveToResult()
    {
        // a play started from the old song list has no ST play data (nor ST root): it ends in the old ResultScene
        if (STPlayDataManager.instance.currentPlayData == null)
        {
            LoadResultScene();
            return;
        }
        Instance.canPushPauseButton = false;
        // Runs before the copy so the counts read below are final.
        GameSceneScoreManager.s_instance.CreatePlayData();
        PlayData playData = DataManager.GetInstance().playData;
        STPlayData stPlayData = STPlayDataManager.instance.currentPlayData;
        stPlayData.playScore = playData.playScore;
        stPlayData.perfectCount = playData.perfectCount;
        stPlayData.greatCount = playData.greatCount;
        stPlayData.missCount = playData.missCount;
        stPlayData.comboCount = playData.comboCount;
        // Flags go through setters rather than fields, copied from the old play data's getters.
        stPlayData.SetIsFullCombo(playData.GetIsFullCombo());
        stPlayData.SetIsAllPerfect(playData.GetIsAllPerfect());
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveResultScene();
    }

    /// <summary>
    /// チャレンジのリタイア (ST): スコア0を送ってホームへ (強制終了と同じ扱い)
    /// </summary>
    public void SendChallengeData()
    {
        // Pausing is blocked while the request is in flight.
        Instance.canPushPauseButton = false;
        CLHttpRequest request = HttpRequestCreator.SendDailyMissionScoreRequest(
            STModelManager<STChallengeManager>.instance.dailyChallengeData.dailyMissionID,
            0,
            (jd) => {
                // Success and failure both return home, so a network error never leaves the player
                // stuck.
                SingletonMonoBehaviour<STRootSceneManager>.Instance.BackFromGameScene();
            },
            (req, res) => {
                SingletonMonoBehaviour<STRootSceneManager>.Instance.BackFromGameScene();
            });
        request.send();
    }

    void FullComboAnimation()
    {
        MusicPlayer.Instance.PlaySe(gameSceneSeModel.FULLCOMBO);
        UnityEngine.GameObject prefab = Resources.Load("Prefabs/GameScene/UI/FullComboContainer") as UnityEngine.GameObject;
        UnityEngine.GameObject ui_root = UnityEngine.GameObject.Find("UI Root");
        UnityEngine.GameObject container = NGUITools.AddChild(ui_root, prefab);
        bool isOverMaxScore = false;

        // Only an exact MAX_SCORE counts; any lower score passes false.
        if (GameSceneScoreManager.s_instance.GetScore() == GameSceneConstants.MAX_SCORE)
        {
            isOverMaxScore = true;
        }

        container.GetComponent<FullComboSpriteView>().SetUp(isOverMaxScore);
    }

    public override void NoteTouchedAction(JudgeInfo judgeInfo, int guidPosition, GameObject note)
    {
        // Score is updated before the labels and header that display it.
        GameSceneScoreManager.s_instance.UpdateScore((int)judgeInfo.judgeType);
        GameSceneMenuManager.s_instance.UpdateScoreLabel();
        GameSceneMenuManager.s_instance.UpdateComboLabel();
        // ST: ヘッダーのスコアとコンボ、ミスでHPが減る、判定画像
        _headerView.UpdateScore();
        _headerView.UpdateCombo();
        if (judgeInfo.judgeType == GameSceneConstants.JudgeType.MISS)
        {
            bool isChangedHp;
            // The header HP is redrawn only when the damage actually changed the value.
            hpManager.Damage(STGameHpManager.MISS_DAMANGE, out isChangedHp);
            if (isChangedHp) _headerView.UpdateHp();
        }
        _judgeImageView.PlayJudgeTextAnimation((int)judgeInfo.judgeType);
        // Base handling runs after all ST header and judge updates.
        base.NoteTouchedAction(judgeInfo, guidPosition, note);
        GameSceneEffectManager.s_instance.PlayComboCountUpEffect();
        // Later notes return here until scoring reports the last one done.
        if (!(GameSceneScoreManager.s_instance.IsFinishedGame())) return;

        if (GameSceneScoreManager.s_instance.IsFullCombo())
        {
            FullComboAnimation();
        }

        // The end manager still waits for the song length before finishing.
        m_gameSceneEndManager.enabled = true;
    }

    IEnumerator ReleaseResouces()
    {
        string filePath = Application.persistentDataPath + "/dlc.unity3d";
        // Downloads the bundle into persistent storage only when no file exists there yet, polling
        // once per frame until done.
        if (!File.Exists(filePath))
        {
            string url = "http://example.com/dlc.unity3d";
            using (WWW www = new WWW(url))
            {
                while (!www.isDone)
                {
                    yield return 0;
                }

                File.WriteAllBytes(filePath, www.bytes);
            }
        }
    }

    public override void CallUIAnimation()
    {
        GameSceneMenuManager.s_instance.OnFinishedBGResourceAnimation();
    }


    public void RecordStart()
    {
        // A recording already running is stopped first, so each start begins a fresh one.
        if(Everyplay.IsRecording()) Everyplay.StopRecording();
        Everyplay.StartRecording();
    }

    void OnDestroy()
    {
        AbstractGameSceneManager.s_instance = null;
    }

    void OnApplicationQuit()
    {
        // For a daily challenge quit mid-play, DataManager records that a challenge was in
        // progress, with its model as JSON and score 0, before the request is sent.
        if (DataManager.GetInstance().playData.isDailyChallenge) {
            try
            {
				Debug.Log("pass here SendDailyChallengeResult");
                DataManager.IsPlayDailyChallenge = true;
                string dcJson = DataManager.GetInstance().dailyChallengeModel.ToJson();
                DataManager.DaillyChallengeModelJson = dcJson;
                DataManager.DailyChallengeScore = 0;  //強制終了したのでスコアは0固定
                CLHttpRequest req = DailyMissionConnector.SendDailyMissionScoreRequest(
                     DataManager.GetInstance().dailyChallengeModel.dailyMissionID,
                     0,              //強制終了したのでスコアは0固定
                    (data) =>
                    {
                    },
                    (req2, res) =>
                    {
                    });
                //非同期だとゲームオーバーシーンへ行く前にApplicationQuit されて通信前に終了してしまう場合がある
                //通信を終了するまで待つ必要がある
                req.send();
            }
            catch (System.Exception)
            {

            }
        }
    }

}
