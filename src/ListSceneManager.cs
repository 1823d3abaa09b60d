/*
 * Runs the song list scene. On load it sets frame rate, orientation, audio and time scale, reads
 * play stats from the database and fills the main, side, header and background views for the
 * selected music. It also drives the challenge calendar: it requests monthly results, stores them
 * on DataManager and pushes the calendar panel onto the PanelManager stack. Other tasks are
 * opening the play panel for the chosen song, showing download progress and registering a
 * push-notification device token. Other scripts reach it through s_instance.
 */
using System;
using System.Collections;
using UnityEngine;

using BestHTTP;
using LitJson;

using CLTime;

/// <summary>
/// リストシーンを管理するクラス。
/// </summary>
public class ListSceneManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when empty; OnDestroy always clears it.
    /// </summary>
    private static ListSceneManager _instance = null;

    /// <summary>
    /// ListSceneで開いたViewを管理しているクラス
    /// </summary>
    [SerializeField] private PanelManager _panelManager;
    // Viewを立ち上げる時のPrefab
    [SerializeField] private GameObject _playViewPrefab;
    [SerializeField] private GameObject _challengeCalendarPrefab;
    [SerializeField] private GameObject _alertPrefab;

    /// <summary>
    /// Download alert, created and pushed on the first AlertSetUp call and reused for later
    /// progress messages.
    /// </summary>
    private GameObject _alertObj;

    [SerializeField] private GameObject _screenCollider;
    [SerializeField] private ListMainView _listMainView;
    [SerializeField] private ListSideView _listSideView;
    [SerializeField] private ListHeaderView _listHeaderView;
    [SerializeField] private ListFooterView _listFooterView;
    [SerializeField] private ListBackgroundView _listBackgroundView;

    private Music _selectMusic = null;
    private EventMusicModel _selectEventMusic = null;

    /// <summary>
    /// Filled in SetUp from the database. If a query throws, the counts not yet read keep their
    /// previous values.
    /// </summary>
    private StatsData _statsDataStruct;

    public static ListSceneManager s_instance
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public PanelManager panelManager
    {
        get { return _panelManager; }
    }

    public Music selectMusic
    {
        get { return _selectMusic; }
        set { _selectMusic = value; }
    }

    public EventMusicModel selectEventMusic
    {
        get { return _selectEventMusic; }
        // Setting the event music also replaces selectMusic with the music it refers to. A null
        // value throws when its musicID is read.
        set
        {
            _selectEventMusic = value;
            _selectMusic = Music.GetDataWithId(_selectEventMusic.musicID);
        }
    }

    public StatsData statsDataStruct
    {
        get { return _statsDataStruct; }
    }

    #region CallMethod
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        UserModel userModel = DataManager.GetInstance().UserData;

        // Syncs to every refresh with a 60 fps target. Time scale is set back to 1 so tweens and
        // timed coroutines run at normal speed in this scene.
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;

        DataUtility.SetOrientation(true, true);

        GameSceneConstants.isDisplayedPauseContainer = false;

        MusicPlayer.Instance.StopBgm();
        MusicPlayer.Instance.StopMusic();
        MusicPlayer.Instance.StopMusicSample();
        MusicPlayer.Instance.StopSe();
        MusicPlayer.Instance.StopClap();
        Time.timeScale = 1f;

        SetUp();

        RegistDeviceToken();

        GameCenterUtils.Authenticate();
    }

    private void OnDestroy()
    {
        _instance = null;
    }
    #endregion

    #region SetUpMethod
    /// <summary>
    /// ListSceneを設定するメソッド。
    /// </summary>
    private void SetUp()
    {
        Everyplay.StopRecording();
        
        // Music 1 is the selection until the player picks another.
        _selectMusic = Music.GetDataWithId(1);

        // The counts are read in order. An exception is only logged, so the scene still finishes
        // setting up.
        try
        {
            _statsDataStruct.ranksCount = DatabaseManager.GetInstance().GetSRankCount();
            _statsDataStruct.fullcomboCount = DatabaseManager.GetInstance().GetFullComboCount();
            _statsDataStruct.allperfectCount = DatabaseManager.GetInstance().GetAllPerfectCount();
            _statsDataStruct.totalScore = DatabaseManager.GetInstance().GetTotalScore();
        }
        catch (Exception e)
        {
            Debug.Log("e : " + e);
        }

        // ChallengePanel
        ChallengePanelSetUp();

        ListSetUp();

        OnUpdateListView();

        BillingInductionAlertSetUp();
    }

    /// <summary>
    /// Listシーンを設定するメソッド
    /// </summary>
    public void ListSetUp()
    {
        // Main
        _listMainView.SetUp();
    }

    private void ChallengePanelSetUp()
    {
        if (DataManager.GetInstance().playData == null)
        {
            return;
        }

        // Coming back from the tutorial or the judge-adjust scene skips the challenge restore.
        if(FadeSceneManager.s_instance.beforeLoadSceneName == SceneNameConstants.TUTORIAL_SCENE || FadeSceneManager.s_instance.beforeLoadSceneName == SceneNameConstants.JUDGE_ADJUST_SCENE)
        {
            return;
        }

        // After a daily challenge play, the difficulty and list type saved by ChallengeDayMainView
        // are restored. The footer is then opened and the calendar requested again.
        if (DataManager.GetInstance().playData.isDailyChallenge)
        {
            Debug.Log("DataManager.GetInstance().playData.isDailyChallenge : " + DataManager.GetInstance().playData.isDailyChallenge);
            DataManager.difficultyType = ChallengeDayMainView.beforeDifficultyType;
            DataManager.listType = ChallengeDayMainView.beforeListType;
        }

        if (DataManager.GetInstance().playData.isDailyChallenge)
        {
            _listFooterView.OnClickFooterButtonCallBack();
            OnClickChallengeCalendarButton();

            return;
        }
    }

    /// <summary>
    /// Shows the purchase prompt only when returning from the result scene, ad hiding has not been
    /// bought and an ad has played. The played flag is then reset, so one ad leads to one prompt.
    /// </summary>
    private void BillingInductionAlertSetUp()
    {
        if (FadeSceneManager.s_instance.beforeLoadSceneName != SceneNameConstants.RESULT_SCENE)
        {
            return;
        }

        if (UnityAdsManager.IsPayedAdsHide())
        {
            return;
        }

        if (UnityAdsManager.playedAds)
        {
            IAPManager.s_instance.CreateBillingInductionAlert(null);
            UnityAdsManager.playedAds = false;
        }
    }
    #endregion

    #region PublicMethods
    /// <summary>
    /// First half of a list switch, fading out list, header and side views.
    /// CallBackListChangeFadeOutAnimation is the second half: it rebuilds the list and fades the
    /// views back in.
    /// </summary>
    public void CallChangeListAnimationFadeOut()
    {
        _listMainView.FadeInFlareAnimation();
        _listMainView.FadeOutMusicList();

        _listHeaderView.FadeOutHeaderView();
        _listSideView.FadeOutSideView();
        _listSideView.ColorChangeScorePanel();
        _listBackgroundView.RotateAnimation();
    }

    public void CallBackListChangeFadeOutAnimation()
    {
        // Main
        ListSetUp();

        OnUpdateListView();

        _listMainView.FadeOutFlareAnimation();

        _listHeaderView.FadeInHeaderView();
        _listSideView.FadeInSideView();

        _listMainView.FadeInMusicList();
    }

    /// <summary>
    /// Rank effect sprites are cached before the side view is set up. The all-perfect particle is
    /// turned on only if the score for the current difficulty was all-perfect.
    /// </summary>
    public void OnUpdateListView()
    {
        // Side
        _listSideView.CacheRankEffectSprites();

        _listSideView.SetUp(_selectMusic);

        // Header
        _listHeaderView.SetUp(_selectMusic);

        _listBackgroundView.SetUp(_selectMusic);

        ListSceneParticleManager.s_instance.PlayAllPerfectParticle();
    }

    /// <summary>
    /// Same as OnUpdateListView minus the sprite cache, background and particle.
    /// </summary>
    public void OnUpdateListViewExcepetAllPerfectParticle()
    {
        _listSideView.SetUp(_selectMusic);
        _listHeaderView.SetUp(_selectMusic);
    }

    public void OnUpdateListViewWithAnimation()
    {
        _listSideView.SetUpWithAnimation(_selectMusic);
    }

    #endregion

    #region CallBackMethod
    /// <summary>
    /// ListMainScrollIconを押した時に呼ばれる
    /// </summary>
    public void OnClickListMainScrollIconCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        // The play panel is added under "UI Root" directly, not pushed onto the PanelManager
        // stack.
        GameObject playPanel = NGUITools.AddChild(GameObject.Find("UI Root"), _playViewPrefab);

        // For the event list, the selected event music is stored in playData before the panel is
        // set up.
        if (DataManager.listType == DataManager.ListType.Event)
        {
            DataManager.GetInstance().playData.eventMusic = _selectEventMusic;
        }

        playPanel.GetComponent<PlayPanelView>().SetUp(_selectMusic);

        ListSceneParticleManager.s_instance.PlayAllPerfectParticle(false);
        ListSceneParticleManager.s_instance.PlayBackGroundParticle(false);
        ListSceneParticleManager.s_instance.PlayPlayPanelParticle(true);
    }

    /// <summary>
    /// FooterのColseButtonを押した時に呼ばれる。
    /// </summary>
    public void OnClickFooterColseButtonCallBack()
    {
        // Does nothing while two or more panels are stacked. With one or none it restarts the
        // all-perfect particle and closes the footer.
        if(_panelManager.getCount() >= 2)
        {
            return;
        }

        ListSceneParticleManager.s_instance.PlayAllPerfectParticle();
        _listFooterView.OnClickPanelCloseButtonCallBack();
    }

    public void OnClickChallengeCalendarButton()
    {
        SendChallengeMonthlyInfomationRequest();
    }

    /// <summary>
    /// Both outcomes clear the two challenge button locks: success does it directly, and an error
    /// does it when its alert is closed.
    /// </summary>
    private void SendChallengeMonthlyInfomationRequest()
    {
        CLHttpRequest request = DailyMissionConnector.GetDailyMissionResultRequest(GetDailyMissionResultRequestSuccess, GetDailyMissionResultRequestError);
        request.send();
    }

    private void GetDailyMissionResultRequestSuccess(JsonData jd)
    {
        // A null model and a missing calendarList are both treated as a connection error.
        DailyChallengeResultListModel dailyChallengeResultListModel = DailyChallengeResultListModel.Deserialize(jd.ToJson());

        if (dailyChallengeResultListModel == null)
        {
            ChallengeCalendarConnectionError();
            return;
        }

        if (dailyChallengeResultListModel.calendarList == null)
        {
            ChallengeCalendarConnectionError();
            return;
        }

        DataManager.GetInstance().dailyChallengeResultListModel = dailyChallengeResultListModel;

        OpenChallengeCalenderPanel();

        ChallengeCalendarButton.s_isOpenedButton = false;
        ChallengeButton.s_isOpenedButton = false;
    }

    private void GetDailyMissionResultRequestError(HTTPRequest request, HTTPResponse response)
    {
        ChallengeCalendarConnectionError();
    }

    private void ChallengeCalendarConnectionError()
    {
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR"), () =>
        {
            // Closes the footer only when at most one panel is stacked, the same limit
            // OnClickFooterColseButtonCallBack applies.
            if(panelManager.getCount() <= 1)
            {
                OnClickFooterColseButtonCallBack();
            }
            ChallengeCalendarButton.s_isOpenedButton = false;
            ChallengeButton.s_isOpenedButton = false;
        }, true);
    }

    private void OpenChallengeCalenderPanel()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        // Enabled here and switched off by PanelManager.DisplayNextPanel once the pushed panel is
        // shown.
        OnScreenCollider();

        GameObject changeListPanel = NGUITools.AddChild(GameObject.Find("UI Root"), _challengeCalendarPrefab);
        panelManager.Push(changeListPanel);
    }

    public void CenterOnMusicWithMusicId(DataManager.ListType listType, int musicId)
    {
        _listMainView.CenterOnMusicWithMusicId(listType, musicId);
    }

    /// <summary>
    /// ライフ回復でダウンロードした時のアラート
    /// </summary>
    /// <param name="data"></param>
    public void AlertSetUp(ScoreJsonFile data)
    {
        // The first call creates and pushes the alert; later calls only update its label text.
        if (_alertObj == null)
        {
            _alertObj = NGUITools.AddChild(GameObject.Find("UI Root"), _alertPrefab);
            panelManager.Push(_alertObj);
        }
        _alertObj.transform.GetChild(0).GetComponent<UILabel>().text = data.music_id + data.difficulty + " Loading..";
        // When the file matches the last id and difficulty stored in PlayerPrefs (defaults 1 and
        // "H"), downloading is marked finished, the alert is popped and the footer closed.
        if (data.music_id == PlayerPrefs.GetInt(DownloadScoreModelController.LASTDATAID, 1)
            &&
            data.difficulty == Score.GetDifficulty(PlayerPrefs.GetString(DownloadScoreModelController.LASTDATADIFF, "H")))
        {
            DownloadScoreModelController.s_isDownLoading = false;
            panelManager.Pop();

            // 上に出ているパネルを閉じ下部ボタンを元に戻す
            OnClickFooterColseButtonCallBack();
        }
    }

    public void OnScreenCollider()
    {
        _screenCollider.SetActive(true);
    }

    public void OffScreenCollider()
    {
        _screenCollider.SetActive(false);
    }

    public void RegistDeviceToken()
    {
        // Permission is asked and the token check started only when the IS_FIRST_PLAY preference
        // is true.
        if (PlayerPrefsUtils.GetBool(ListSceneConstants.IS_FIRST_PLAY, false))
        {
            ClNativeCode.AskNotificationPermission ();
            Debug.Log("pass here AskNotificationPermission");
            StartCoroutine(CheckDeviceToken());
        }
    }

    private IEnumerator CheckDeviceToken()
    {
        // Checks permission five seconds after asking. If it is not granted by then, nothing is
        // sent and no later check is made.
        yield return new WaitForSeconds(5);

        Debug.Log("ClNativeCode.IsNotificationPermitted() : " + ClNativeCode.IsNotificationPermitted());

        if (ClNativeCode.IsNotificationPermitted())
        {
            string deviceToken = ClNativeCode.GetDeviceToken();
            if (deviceToken != null)
            {
                Debug.Log("GetDeviceToken : " + deviceToken);
                CLHttpRequest request = HttpRequestConnector.ResisitDeviceTokenRequest(deviceToken, RegistToken, RegistTokenError);
                request.send();
            }
            else
            {
                Debug.Log("deviceToken is NULL!");                
            }
        }
    }

    private void RegistToken(JsonData jd)
    {

        Debug.Log("--------Path Device Token--------");

        // Success is recorded in PlayerPrefs. The error callback only logs, so the flag stays
        // unset on failure.
        PlayerPrefs.SetInt(ListSceneConstants.IS_RESIST_DEVICE_TOKEN, 1);
    }


    private void RegistTokenError(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("--------get Device Token--------");
    }
    #endregion
}
