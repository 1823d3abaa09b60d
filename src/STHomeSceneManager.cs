/*
 * Drives the home screen as a singleton scene controller. Start builds the screen from local model
 * data: side and game-mode buttons, event buttons, active banners, the character image and the
 * login reward dialog. It then sends badge-count requests, while guest users get only the guest
 * game button and disabled side buttons. Click handlers either move to other scenes through
 * STRootSceneManager or open reward dialogs. The play and video reward dialogs open only after a
 * server check succeeds, with a system guide first if it has not been shown. Badge counts go into
 * the shared STHomeBadgeController, which other views reach through badgeController.
 */
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using CLViews;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class STHomeSceneManager : STSceneController<STHomeSceneManager>
{
    /// <summary>
    /// Values index _gameModeButtons, so the inspector array must follow this order;
    /// ShowGuestModeButton reads the GUEST slot, index 4.
    /// </summary>
    private enum GameButtonType
    {
        FREE,
        RATING,
        CHALLENGE,
        RANDOM,
        GUEST,
        MAX_GAME_BUTTON_TYPE_COUNT

    }

    /// <summary>
    /// Values index _sideButtons in this order, as SetSideButtonVisible does with NEWS at index 0.
    /// </summary>
    private enum SideButtonType
    {
        NEWS,
        MAIL,
        MISSION,
        REWARD,
        MAX_SIDE_BUTTON_TYPE_COUNT

    }

    /// <summary>
    /// Reward menu list toggled by OnClickRewardButton; it must carry a CanvasGroup, whose alpha is
    /// set before each enter or exit animation.
    /// </summary>
    [SerializeField]
    private GameObject _rewardButtonHorizontalList;

    /// <summary>
    /// Dialog body prefabs for the login bonus, play reward and video reward dialogs; each must
    /// carry the panel view component that the matching method fetches with GetExtensionData.
    /// </summary>
    [SerializeField]
    private GameObject _loginBounusBodyPrefab;

    [SerializeField]
    private GameObject _playRewardBodyPrefab;

    [SerializeField]
    private GameObject _adsRewardBodyPrefab;

    [SerializeField]
    private STCharacterView _characterView;
    public STCharacterView characterView
    {
        get { return _characterView; }
    }

    [SerializeField]
    private STHomeBadgeController _badgeController;
    public STHomeBadgeController badgeController
    {
        get { return _badgeController; }
    }

    /// <summary>
    /// Side menu buttons ordered as SideButtonType.
    /// </summary>
    [SerializeField]
    private CLButtonView[] _sideButtons;

    /// <summary>
    /// Game mode buttons ordered as GameButtonType; each needs an STGameModeButtonView component,
    /// which OnSceneEnable fetches.
    /// </summary>
    [SerializeField]
    private CLButtonView[] _gameModeButtons;

    [SerializeField]
    private STSlideBannerView _banner;

    /// <summary>
    /// Start adds one instance of _eventButtonPrefab to this container for each point event.
    /// </summary>
    [SerializeField]
    private CLHorizontalListView _eventButtonContainer;

    [SerializeField]
    private GameObject _eventButtonPrefab;

    [SerializeField]
    private Animator _homeSceneAnimator;

    /// <summary>
    /// A second instance removes only this component (Destroy(this), not the GameObject) and skips
    /// base.Awake; only the surviving instance starts Game Center authentication.
    /// </summary>
    public override void Awake()
    {
        if (this != SingletonMonoBehaviour<STHomeSceneManager>.Instance)
        {
            Destroy(this);
            return;
        }

        base.Awake();

        GameCenterUtils.Authenticate();
    }

    /// <summary>
    /// Runs on resume (pauseStatus false) to refresh the home badge counts; guests are skipped, and
    /// so is any time another scene is active.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // 起動した時
            if (STPlayer.instance.isGuestUser)
            {
                return;
            }

            if (SceneManager.GetActiveScene().name == GetSceneName())
            {
                SendCheckHomeSceneUpdateCountRequest();
            }
        }
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STHOME_SCENE;
    }

    /// <summary>
    /// Shows the main menu, turns off the back button on the home screen, and forwards the enable
    /// event to every game mode button view.
    /// </summary>
    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false); // ホーム画面ではBack有効にしない

        for (int i = 0; i < _gameModeButtons.Length; i++)
        {
            _gameModeButtons[i].GetComponent<STGameModeButtonView>().OnSceneEnable();
        }
    }

    // Use this for initialization
    private void Start()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.PlayMainBgParticle();
        STSystemGuideManager.instance.ShowGuideIfNotShown(
            STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_HOME);

        // ゲストユーザーの場合、ボタンの制御を行う
        if (STPlayer.instance.isGuestUser)
        {
            // For guests, side buttons stay visible but disabled and only the guest game button
            // remains; the return skips analytics, user info, events, banners, the login dialog
            // and every request below.
            SetSideButtonDisable();
            ShowGuestModeButton();
            return;
        }

        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_HOME);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetupUserInformation();

        // The news side button is hidden unless the server config flag is true; a missing flag
        // counts as false.
        bool activeNewsButton = STServerConfigManager.instance.GetBool(STServerConfigConstants.SIDEMENU_NEWS_BUTTON_VISIBLE, false);
        SetSideButtonVisible(SideButtonType.NEWS, activeNewsButton);

        // イベントボタンの設定
        if (STModelManager<STEventMaster>.instance.pointEventDataMap.Count > 0)
        {
            // One event button per point event, in the order the map's Values yields; each click
            // passes the event id to OnClickEventButton.
            List<STPointEvent> eventList = STModelManager<STEventMaster>.instance.pointEventDataMap.Values.ToList();
            for (int i = 0; i < eventList.Count; i++)
            {
                GameObject button = (GameObject)Instantiate(_eventButtonPrefab);
                STEventButtonView view = button.GetComponent<STEventButtonView>();
                view.Setup(eventList[i], OnClickEventButton);

                _eventButtonContainer.AddChild(button);
            }
        }

        SetupBanner();
        // The flag is cleared before the dialog opens, so the animated login reward dialog appears
        // once per time the flag is set.
        if (STModelManager<STUserRewardManager>.instance.showLoginRewardDialog)
        {
            STModelManager<STUserRewardManager>.instance.showLoginRewardDialog = false;
            ShowLoginBounusDialog(true);
        }
        UpdateCharacterImage();

        // Both badge requests run without retry and ignore failures.
        SendCheckHomeSceneUpdateCountRequest();
        SendFriendGetApplyCountRequest();
    }

    /// <summary>
    /// The footer's friend badge: the friend applications received and not yet answered.
    /// </summary>
    void SendFriendGetApplyCountRequest()
    {
        // The apply_count field of the reply becomes the footer friend badge; the error handler is
        // the shared no-op, so a failed request leaves the badge as it was.
        var request = HttpRequestCreator.FriendGetApplyForCount(
            (jd) => SingletonMonoBehaviour<STRootSceneManager>.Instance.SetFriendBadgeCount(STJsonHelper.getInt(jd, "apply_count")),
            SendCheckHomeSceneUpdateCountRequestError);
        request.SetIsRetry(false);
        request.send();
    }

    /// <summary>
    /// Fetches the home badge counts, and NetworkDataParser writes the reply straight into
    /// _badgeController; sent from Start and again on each resume while the home scene is active.
    /// </summary>
    void SendCheckHomeSceneUpdateCountRequest()
    {
        var request = HttpRequestCreator.CheckHomeSceneUpdateCountRequest
            (/*success*/SendCheckHomeSceneUpdateCountRequestSuccess,
             /*error*/ SendCheckHomeSceneUpdateCountRequestError
            );
        request.SetIsRetry(false);
        request.send();
    }

    void SendCheckHomeSceneUpdateCountRequestSuccess(JsonData jd)
    {
        NetworkDataParser.ParseHomeSceneUpdateCount(jd, _badgeController);
    }

    /// <summary>
    /// Shared error handler for both badge requests, so badges keep their last values.
    /// </summary>
    void SendCheckHomeSceneUpdateCountRequestError(HTTPRequest request, HTTPResponse response)
    {
        // 何もしない
    }

    /// <summary>
    /// Opens the login reward dialog with a single OK button that has no action, and closing by
    /// outside tap is turned off. isAnimate goes to the panel view: true from Start, false from the
    /// reward menu.
    /// </summary>
    public void ShowLoginBounusDialog(bool isAnimate)
    {
        Dictionary<string, UnityAction> actionMap = new Dictionary<string, UnityAction>();
        actionMap.Add("OK", null);
        GameObject dialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_LOGIN_REWARD", _loginBounusBodyPrefab, actionMap);
        dialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);

        STLoginBounusPanelView view = CLDialogView.GetExtensionData<STLoginBounusPanelView>(dialog);
        view.Setup(isAnimate);
    }

    /// <summary>
    /// Keeps banners whose window holds now, with start inclusive and end exclusive: a banner
    /// ending at exactly the current time is dropped. The time is read again for each banner, and
    /// an empty list is still passed to the banner view.
    /// </summary>
    public void SetupBanner()
    {
        List<STBannerItem> activeBannerList = new List<STBannerItem>();
        foreach (STBannerItem banner in STModelManager<STUserMaster>.instance.bannerMap.Values)
        {
            System.DateTime now = STTimeHelper.GetNow();
            if (banner.startDate <= now && now < banner.endDate)
            {
                activeBannerList.Add(banner);
            }
        }

        _banner.Setup(activeBannerList);
    }

    public void OnClickNewsButton()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveNewsScene();
    }

    /// <summary>
    /// Moves to the mail scene and then syncs the footer button highlight; the mission and event
    /// handlers do the same after their scene change.
    /// </summary>
    public void OnClickGiftButton()
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveMailScene(null);
        SingletonMonoBehaviour<STRootSceneManager>.instance.SetCurrentFooterButtonActive();
    }

    public void OnClickMissionButton()
    {
        // OnBackFromMission is handed to the scene move, so the mission badge can be recounted
        // from the updated models.
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveMissionScene(OnBackFromMission);

        SingletonMonoBehaviour<STRootSceneManager>.instance.SetCurrentFooterButtonActive();
    }

    /// <summary>
    /// Recounts the mission badge from local models alone. A normal mission group counts when its
    /// completed progress exceeds its received progress, and a daily mission counts when its status
    /// is COMPLETED or NOTHING. Example: groups at 3/2 and 2/2 give 1; adding one COMPLETED and one
    /// NOTHING daily mission gives a badge of 3.
    /// </summary>
    public void OnBackFromMission(STIntent intent)
    {
        int achivedNormalMissionCount = 0;
        foreach (STUserNormalMissionGroup userMissionGroup in STModelManager<STUserNormalMissionManager>.instance.userNormalMissionGroupMap.Values)
        {
            if (userMissionGroup.completeProgressCount > userMissionGroup.receivedProgressCount)
            {
                achivedNormalMissionCount++;
            }
        }

        int canSelectDailyMissionCount = 0;
        foreach (STUserDailyMission userMission in STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap.Values)
        {
            // 達成したか、何も未達成を起こしていない
            if (userMission.status == MissionState.COMPLETED ||
                userMission.status == MissionState.NOTHING)
            {
                canSelectDailyMissionCount++;
            }
        }

        {
            Debug.Log("check badge count | achivedNormalMissionCount:" + achivedNormalMissionCount + " / canSelectDailyMissionCount:" + canSelectDailyMissionCount);
            int badgeCount = achivedNormalMissionCount + canSelectDailyMissionCount;
            _badgeController.SetMissionBadgeCount(badgeCount);
        }
    }

    /// <summary>
    /// Flips the reward menu according to whether the list is currently active in the hierarchy.
    /// </summary>
    public void OnClickRewardButton()
    {
        RewardMenuListVisible(!_rewardButtonHorizontalList.activeInHierarchy);
    }

    /// <summary>
    /// Showing activates the list at alpha 0 and plays the enter animation. Hiding sets alpha 1 and
    /// plays the exit animation but leaves the list active, because deactivation is left to
    /// RewardAnimationCallBack.
    /// </summary>
    void RewardMenuListVisible(bool visivle)
    {
        if (visivle)
        {
            _rewardButtonHorizontalList.SetActive(true);
            _rewardButtonHorizontalList.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _homeSceneAnimator.Play(ResourceNameConstants.RESOURCES_HOME_PRESENT_ICON_LIST_ENTER_ANIMAITON);

        }
        else
        {
            _rewardButtonHorizontalList.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            _homeSceneAnimator.Play(ResourceNameConstants.RESOURCES_HOME_PRESENT_ICON_LIST_EXIT_ANIMAITON);
        }

    }

    /// <summary>
    /// Flips the list's active state instead of setting it, so each call reverses the previous one;
    /// STHomeSceneView calls it when the reward button animation finishes.
    /// </summary>
    public void RewardAnimationCallBack()
    {
        _rewardButtonHorizontalList.SetActive(!_rewardButtonHorizontalList.activeInHierarchy);
    }

    /// <summary>
    /// Closes the reward menu before opening the login reward dialog without its animation.
    /// </summary>
    public void OnClickLoginRewardButton()
    {
        RewardMenuListVisible(false);
        ShowLoginBounusDialog(false);
    }

    /// <summary>
    /// The progress request is sent at once when the play reward guide has already been shown;
    /// otherwise the guide is shown first and the request is sent from its completion callback.
    /// </summary>
    public void OnClickPlayRewardButton()
    {
        RewardMenuListVisible(false);
        if (STSystemGuideManager.instance.IsShownGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_PLAY_REWARD))
        {
            GetPlayRewardProgressRequest();
            return;
        }

        STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_PLAY_REWARD, () => 
        {
            GetPlayRewardProgressRequest();
            
        });
    }

    public void OnClickEventButton(int eventId)
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveEventScene(eventId);
        SingletonMonoBehaviour<STRootSceneManager>.instance.SetCurrentFooterButtonActive();
    }

    /// <summary>
    /// Called from OnGetPlayRewardProgressSuccess once the reply parses; it shows a single-OK
    /// dialog whose body lists the user's play rewards.
    /// </summary>
    private void SetupPlayReward()
    {
        Dictionary<string, UnityAction> actionMap = new Dictionary<string, UnityAction>();
        actionMap.Add("OK", null);
        GameObject dialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_PLAY_REWARD", _playRewardBodyPrefab, actionMap);
        dialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);

        STPlayRewardBodyView view = CLDialogView.GetExtensionData<STPlayRewardBodyView>(dialog);
        List<STUserPlayReward> userPlayReward = STModelManager<STUserRewardManager>.instance.GetUserPlayRewardList();
        view.Setup(userPlayReward);
    }

    void GetPlayRewardProgressRequest()
    {
        // Unlike the badge requests, SetIsRetry is left at its default here.
        CLHttpRequest httpRequest = HttpRequestCreator.CheckPlayRewardRequest(OnGetPlayRewardProgressSuccess, OnGetPlayRewardProgressError);
        httpRequest.send();
    }

    /// <summary>
    /// The dialog opens only when check_reward_status is exactly RE200 and parsing succeeds. A
    /// missing status reads as an empty string, and that or any other value shows the generic
    /// connection error dialog.
    /// </summary>
    void OnGetPlayRewardProgressSuccess(JsonData jd)
    {
        string result = STJsonHelper.getString(jd, "check_reward_status", string.Empty);
        if (result == "RE200")
        {
            bool success = NetworkDataParser.ParseUserPlayRewardData(jd);
            if (success)
            {
                SetupPlayReward();
            }
            else
            {
                CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
            }
        }
        else
        {
            CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
        }
    }

    void OnGetPlayRewardProgressError(HTTPRequest request, HTTPResponse response)
    {
        // 何もしない
    }

    /// <summary>
    /// Same flow as OnClickPlayRewardButton, with the video reward guide and the video reward check
    /// request.
    /// </summary>
    public void OnClickAdsRewardButton()
    {
        RewardMenuListVisible(false);

        if (STSystemGuideManager.instance.IsShownGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_VIDEO_REWARD))
        {
            SendCheckEachTimeVideoRewardRequest();
            return;
        }

        STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_VIDEO_REWARD, () => {

            SendCheckEachTimeVideoRewardRequest();
        });
        
    }

    /// <summary>
    /// Builds a two-button dialog where list order fixes the indexes: 0 is close (NORMAL) and 1 is
    /// play video (POSITIVE). Both start with no action, and the panel view receives them and
    /// rewires the receive button. Each lookup uses Unity's null test, so a missing button is
    /// simply not handed over.
    /// </summary>
    private void SetupVideoReward()
    {
        List<CLDialogButtonInfo> buttonInfoList = new List<CLDialogButtonInfo>();
        buttonInfoList.Add(new CLDialogButtonInfo("LOCALIZATION_ALERT_CLOSE", null, CLDialogButtonType.NORMAL));
        buttonInfoList.Add(new CLDialogButtonInfo("LOCALIZATION_PLAY_ADS_VIDEO", null, CLDialogButtonType.POSITIVE));

        GameObject dialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_ADS_REWARD", _adsRewardBodyPrefab, buttonInfoList);
        CLDialogView dialogView = dialog.GetComponent<CLDialogView>();
        dialogView.SetCloseByOutsideTapEnable(false);

        STVideoRewardPanelView view = CLDialogView.GetExtensionData<STVideoRewardPanelView>(dialog);

        CLButtonView buttonView = dialogView.GetDialogButtonByIndex(1);
        if (buttonView)
        {
            view.SetReceiveButton(buttonView);
        }

        CLButtonView closeButtonView = dialogView.GetDialogButtonByIndex(0);
        if (closeButtonView)
        {
            view.SetCloseButton(closeButtonView);
        }
    }

    void SendCheckEachTimeVideoRewardRequest()
    {
        CLHttpRequest httpRequest = HttpRequestCreator.CheckEachTimeVideoRewardRequest(SendCheckEachTimeVideoRewardRequestSuccess, SendCheckEachTimeVideoRewardRequestError);
        httpRequest.send();
    }

    /// <summary>
    /// Same status and parse checks as the play reward reply, ending in SetupVideoReward on
    /// success.
    /// </summary>
    void SendCheckEachTimeVideoRewardRequestSuccess(JsonData jd)
    {
        string result = STJsonHelper.getString(jd, "check_reward_status", string.Empty);
        if (result == "RE200")
        {
            bool success = NetworkDataParser.ParseUserVideoRewardData(jd);
            if (success)
            {
                SetupVideoReward();
            }
            else
            {
                CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
            }
        }
        else
        {
            CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
        }
    }

    void SendCheckEachTimeVideoRewardRequestError(HTTPRequest request, HTTPResponse response)
    {
        // 何もしない
    }

    /// <summary>
    /// キャラクターの画像を更新
    /// </summary>
    public void UpdateCharacterImage()
    {
        // The stored character id is cast straight to CharacterType, so ids must match the enum's
        // numeric values.
        int characterId = STPlayer.instance.playerData.currentCharacterId;
        _characterView.characterType = (CharacterType)characterId;
    }

    /// <summary>
    /// Hides or shows the whole button object; SetSideButtonDisable instead keeps buttons visible
    /// but disabled.
    /// </summary>
    void SetSideButtonVisible(SideButtonType sideButton, bool visible)
    {
        _sideButtons[((int)sideButton)].gameObject.SetActive(visible);
    }

    public void SetSideButtonDisable()
    {
        for (int i = 0; i < _sideButtons.Length; i++)
        {
            _sideButtons[i].SetEnable(false);
        }
    }

    /// <summary>
    /// Hides every game mode button, then shows the GUEST slot, so the array needs at least five
    /// entries.
    /// </summary>
    public void ShowGuestModeButton()
    {
        for (int i = 0; i < _gameModeButtons.Length; i++)
        {
            _gameModeButtons[i].gameObject.SetActive(false);
        }

        _gameModeButtons[((int)GameButtonType.GUEST)].gameObject.SetActive(true);
    }
}
