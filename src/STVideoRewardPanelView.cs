/*
 * Body of the video reward dialog. Setup picks which reward to show, fills the item view and
 * computes when it becomes available; a coroutine then counts down once per second and enables the
 * receive button when that time passes. The receive button first plays an ad. When the ad
 * completes, the same button is rewired to send the receive request, whose success adds the items
 * and lowers the home video reward badge by one. SetReceiveButton and SetCloseButton hand in the
 * dialog's buttons.
 */
using UnityEngine;
using BestHTTP;
using LitJson;
using CLViews;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class STVideoRewardPanelView : MonoBehaviour
{
    /// <summary>
    /// MaxValue keeps the countdown from reading as past until Setup sets a real target.
    /// </summary>
    private DateTime _targetTime = DateTime.MaxValue;

    private STUserVideoReward _userVideoReward;
    private STVideoReward _masterVideoReward;

    /// <summary>
    /// Set only when Setup reaches its display path; until then UpdateTimeLabels returns false and
    /// the coroutine keeps polling.
    /// </summary>
    private bool _setup;

    [SerializeField]
    private STBaseRewardItemView _rewardItemView;
    [SerializeField]
    private CLTextView _canReceiveAtText;
    [SerializeField]
    private CLTextView _canReceiveTimeText;
    [SerializeField]
    private CLTextView _canReceiveText;
    [SerializeField]
    private CLTextView _noRewardText;

    [SerializeField]
    private GameObject _nextContainer;

    [SerializeField]
    private CLTimeLabelView _nextTimeText;

    [SerializeField]
    private STAdGenerationListener _ads;

    // 閉じるボタンと貰うボタン
    private CLButtonView _closeButton;
    private CLButtonView _receiveButton;

    /// <summary>
    /// Set by OnAdsComp; OnAdsFinish grants the reward only if this was set first.
    /// </summary>
    private bool _adsComp = false;

    // Use this for initialization
    void Start()
    {
        Setup();

        StartCoroutine(UpdateTime());
    }

    /// <summary>
    /// The receive button starts disabled if it is already set. When no later slot exists, the
    /// earliest slot is taken as a next-day reward. If the current reward is missing or already
    /// received, that next reward is shown instead, and if it came from the wrap-around its target
    /// moves one day later. Missing master data or an empty item list returns early with _setup
    /// false, and a missing item hides the whole panel. Only the first item id is displayed.
    /// </summary>
    public void Setup()
    {
        if (_receiveButton)
        {
            _receiveButton.SetEnable(false);
        }
        bool isNext = false;
        bool overDay = false;
        STUserVideoReward nextReward = null;
        nextReward = STModelManager<STUserRewardManager>.instance.FindNextVideoReward();

        if (nextReward == null)
        {
            isNext = true;

            nextReward = STModelManager<STUserRewardManager>.instance.FindEarliestVideoReward();
        }

        _userVideoReward = STModelManager<STUserRewardManager>.instance.FindCurrentVideoReward();
        if (_userVideoReward == null || _userVideoReward.isReceived)
        {
            _userVideoReward = nextReward;

            if (isNext)
            {
                overDay = true;
            }
        }

        if (_userVideoReward == null)
        {
            return;
        }

        // The next-time label uses the next reward's own time, without the one-day shift applied
        // below.
        STVideoReward nextMasterReward = STModelManager<STRewardMaster>.instance.FindVideoReward(nextReward.videoRewardId);
        if (nextMasterReward != null)
        {
            _nextContainer.SetActive(true);
            _nextTimeText.SetTime(STUserVideoReward.GetTargetTime(nextMasterReward.time));
        }

        _masterVideoReward = STModelManager<STRewardMaster>.instance.FindVideoReward(_userVideoReward.videoRewardId);
        if (_masterVideoReward == null) // ご褒美情報が無い
        {
            Debug.LogError("Invalid data ( _userVideoReward id = " + _userVideoReward.videoRewardId + ")");
            return;
        }

        if (_userVideoReward.rewardItemIdList.Count == 0) // 受け取るアイテムがない
        {
            Debug.Log("There is no item data ( _masterVideoReward id = " + _masterVideoReward.id + ")");
            return;
        }

        STConsumptionItemCount reward = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById(_userVideoReward.rewardItemIdList[0]);

        STItem item = STModelManager<STItemMaster>.instance.FindItemById(reward.itemId);
        if (item == null) // アイテムが無い
        {
            Debug.LogError("item data (id = " + reward.itemId + ") is Null !!!" + " ( itemCountId = " + reward.id + ")");
            this.gameObject.SetActive(false);
            return;
        }

        // 次に受け取り可能になる時間を計算する
        int masterTime = _masterVideoReward.time;
        // Example: if GetTargetTime returns 18:00 today and the reward came from the wrap-around,
        // the target becomes 18:00 tomorrow.
        _targetTime = STUserVideoReward.GetTargetTime(masterTime);

        if (overDay)
        {
            _targetTime = _targetTime.AddDays(1);
        }

        _noRewardText.gameObject.SetActive(false);
        _rewardItemView.gameObject.SetActive(true);
        _rewardItemView.Setup(item, reward.itemCount, _userVideoReward.isReceived, false);

        // An already received reward shows the received text and no countdown labels; _setup is
        // still set, so UpdateTimeLabels reports true once the target time passes.
        if (_userVideoReward.isReceived)
        {
            _canReceiveText.gameObject.SetActive(true);
            _canReceiveText.SetText("LOCALIZATION_MAIL_RECEIVED");
            _setup = true;
            return;
        }

        _canReceiveAtText.gameObject.SetActive(true);
        _canReceiveTimeText.gameObject.SetActive(true);

        _setup = true;
    }

    /// <summary>
    /// Each pass calls UpdateTimeLabels. On false it waits one second and starts a fresh coroutine,
    /// so one instance runs at a time. The chain stops at the first true, which marks the reward
    /// receivable, swaps the countdown for the ready text and enables the receive button if it has
    /// been set.
    /// </summary>
    IEnumerator UpdateTime()
    {
        bool update = UpdateTimeLabels();
        if (update == true)
        {
            _userVideoReward.canReceive = true;
            _canReceiveAtText.gameObject.SetActive(false);
            _canReceiveTimeText.gameObject.SetActive(false);
            _canReceiveText.gameObject.SetActive(true);

            if (_receiveButton)
            {
                _receiveButton.SetEnable(true);
                _rewardItemView.SetCanReceived(true);
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);

            StartCoroutine(UpdateTime());
        }
    }

    /// <summary>
    /// Returns true when the reward is already receivable or the target time is past; otherwise it
    /// refreshes the remaining-time text and returns false. Missing setup or data also gives false,
    /// which keeps the coroutine polling.
    /// </summary>
    bool UpdateTimeLabels()
    {
        if (_setup == false)
        {
            return false;
        }

        if (_userVideoReward == null || _masterVideoReward == null)
        {
            Debug.Log("UpdateTimeLabels reward data is invalid");
            return false;
        }

        // 受け取り可能状態なら不要
        if (_userVideoReward.canReceive)
        {
            Debug.Log("UpdateTimeLabels already can receive");
            return true;
        }

        Debug.Log("UpdateTimeLabels target = " + _targetTime);

        if (STTimeHelper.IsPast(_targetTime))
        {
            return true;
        }

        _canReceiveTimeText.SetText(STTimeHelper.GetLimitDateTimeString(_targetTime));

        return false;
    }

    /// <summary>
    /// Replacing the listener with an empty event drops the dialog's own callback, so a press only
    /// starts the ad.
    /// </summary>
    public void SetReceiveButton(CLButtonView button)
    {
        _receiveButton = button;
        _receiveButton.SetOnClickListener(new Button.ButtonClickedEvent()); // 現在のコールバック削除
        _receiveButton.AddOnClickListener(LoadAds); // 動画再生
        _receiveButton.SetJustOnce(false);
    }

    public void SetCloseButton(CLButtonView button)
    {
        _closeButton = button;
    }

    /// <summary>
    /// Both buttons are disabled while the ad plays, so the dialog cannot be closed and the ad
    /// cannot be started again; OnAdsFinish re-enables only the receive button.
    /// </summary>
    private void LoadAds()
    {
        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_VIDEO_REWARD_START);

        _ads.ShowAd();
        _closeButton.SetEnable(false);
        _receiveButton.SetEnable(false);
    }

    public void OnAdsComp()
    {
        _adsComp = true;
    }

    /// <summary>
    /// Without a prior OnAdsComp, an error dialog is shown and the current dialog closed. Otherwise
    /// the receive button is re-enabled, relabelled and rewired to ReseiveRewardRequest, the reward
    /// is marked receivable, and the close button is hidden, leaving receive as the only button.
    /// </summary>
    public void OnAdsFinish()
    {
        if (_adsComp == false)
        {
            CLDialogController.Instance.ShowOkDialog("LOCALIZATION_UNEXPECTED_ERROR_MESSAGE", "LOCALAZATION_CONNECTION_ERROR_ATTENTION", null);
            CLDialogController.Instance.CloseCurrentDialog();
            return;
        }

        if (_receiveButton)
        {
            _receiveButton.SetEnable(true);  // ボタンを活性化
            _receiveButton.SetButtonActive(true);
            _receiveButton.SetButtonText("LOCALIZATION_REWARD_RECEIVE");
            _receiveButton.SetOnClickListener(new Button.ButtonClickedEvent());
            _receiveButton.AddOnClickListener(ReseiveRewardRequest); // コールバック適応
            _userVideoReward.canReceive = true;
        }

        if (_closeButton)
        {
            _closeButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the current dialog and shows the generic connection error.
    /// </summary>
    public void OnAdsError()
    {
        CLDialogController.Instance.CloseCurrentDialog();
        CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
    }

    void ReseiveRewardRequest()
    {
        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_VIDEO_REWARD_RECEIVE);

        SendReceiveEachTimeVideoRewardRequest(_userVideoReward.videoRewardId);
    }

    #region
    /// <summary>
    /// The dialog is closed before the request is sent, and the request does not retry.
    /// </summary>
    public void SendReceiveEachTimeVideoRewardRequest(int rewardId)
    {
        CLDialogController.Instance.CloseCurrentDialog();

        CLHttpRequest request = HttpRequestCreator.ReceiveEachTimeVideoRewardRequest(rewardId, SendReceiveEachTimeVideoRewardRequestSuccess, SendReceiveEachTimeVideoRewardRequestError);
        request.SetIsRetry(false);
        request.send();
    }

    /// <summary>
    /// Only receive_reward_status RE200 adds the reward's items and takes one off the home video
    /// reward badge through the home scene singleton; any other value shows the connection error.
    /// </summary>
    void SendReceiveEachTimeVideoRewardRequestSuccess(JsonData jd)
    {
        string result = STJsonHelper.getString(jd, "receive_reward_status", string.Empty);
        if (result.Equals("RE200"))
        {
            STModelManager<STItemManager>.instance.AddItemByItemCountIdList(_userVideoReward.rewardItemIdList, true);

            // バッチカウントを一つ減らす
            STHomeBadgeController badge = SingletonMonoBehaviour<STHomeSceneManager>.Instance.badgeController;
            badge.AddVideoRewardBadgeCount(-1);
        }
        else
        {
            CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
            CLDialogController.Instance.CloseCurrentDialog();
        }
    }

    /// <summary>
    /// A transport failure only closes the current dialog.
    /// </summary>
    static void SendReceiveEachTimeVideoRewardRequestError(HTTPRequest request, HTTPResponse response)
    {
        CLDialogController.Instance.CloseCurrentDialog();
    }
    #endregion
}
