/*
 * Body of the play reward panel: lists the player's play rewards as STPlayRewardItemView children
 * and claims them with one server request. OnClick picks, among the views that can be received,
 * the one with the highest required play count and sends its id. On status RE200 every receivable
 * view is granted and marked received, and its items are added through the item manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CLViews;
using CLNetworks;
using BestHTTP;
using LitJson;

public class STPlayRewardBodyView : MonoBehaviour {
    [SerializeField] private CLTextView _playCountLabel;
    [SerializeField] private CLHorizontalListView _itemViewParent;
    [SerializeField] private GameObject _rewardItemViewPrefab;
    [SerializeField] private CLTextView _noRewardMessage;

    /// <summary>
    /// Set while a claim request is in flight, so repeated taps send nothing.
    /// </summary>
    private bool _startConnecting;
    private List<STPlayRewardItemView> _rewardViews = new List<STPlayRewardItemView>();

    void Start() {
    }

    public void Setup(List<STUserPlayReward> dataList) {
        // With an empty list the no-reward message is left as it is.
        if( dataList.Count > 0 ) {
            _noRewardMessage.gameObject.SetActive(false);
        }

        UpdatePlayCountLabel();
        // Views are appended to _rewardViews without clearing it, so calling Setup again adds to
        // the earlier views.
        foreach(STUserPlayReward userPlayReward in dataList) {
            GameObject itemViewObject = GameObject.Instantiate(_rewardItemViewPrefab);
            STPlayRewardItemView itemView  = itemViewObject.GetComponent<STPlayRewardItemView>();

            itemView.Setup(userPlayReward);
            _rewardViews.Add(itemView);
            _itemViewParent.AddChild(itemViewObject, false);
        }
    }

    private void UpdatePlayCountLabel() {
        _playCountLabel.SetText("LOCALIZATION_PLAY_COUNT", STPlayer.instance.dailyPlayCount.ToString());
    }

    public void OnClick() {
        if( _rewardViews.Count == 0 ) {
            return;
        }
        if( _startConnecting ){
            return;
        }
		STPlayReward rewardCanObtain = null;
        // Example: 7 plays and unreceived rewards at 3, 5 and 10 plays; the 3 and 5 rewards
        // qualify and the id of the 5 reward is sent.
        foreach(STPlayRewardItemView view in _rewardViews ) {
            if( view.CheckCanReceive() ) {
                if( rewardCanObtain == null || rewardCanObtain.count < view.masterPlayReward.count) {
                    rewardCanObtain = view.masterPlayReward;
                }
            }
        }
        if( rewardCanObtain != null ) {
            _startConnecting = true;
            SendReceivePlayRewardRequest( rewardCanObtain.id );
        }
    }

    #region Request

    private void SendReceivePlayRewardRequest(int maxCountRewardId) {
        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience( STAnalyticsConstants.FIRST_TIME_EXPERIENCE_PLAY_REWARD_RECEIVE );
        var request = HttpRequestCreator.ReceivePlayRewardRequest(maxCountRewardId, SendReceivePlayRewardRequestSuccess, SendReceivePlayRewardRequestError);
        request.send();
    }

    void SendReceivePlayRewardRequestSuccess(JsonData jd) {
        var receiveRewardStatus = (string)jd["receive_reward_status"];
        // Only RE200 grants and returns, which leaves _startConnecting set so this body sends no
        // further claims. RE400 and any other status clear the flag and show the connection error.
        switch( receiveRewardStatus ){
            case "RE400":
                break;
            case "RE200":
                ReceiveReward(); 
                return;
        }
        _startConnecting = false;
        CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
    }

    /// <summary>
    /// 報酬の付与.
    /// </summary>
    private void ReceiveReward() {
        var itemCountIdList = new List<int>();
        // Every view that is still receivable is granted here, not only the one whose id was sent.
        // The ids are gathered before view.ReceiveReward marks each view received.
        foreach(STPlayRewardItemView view in _rewardViews ) {
            if( view.CheckCanReceive() ) {
                foreach(int itemCountId in view.masterPlayReward.itemCountIdList) {
                    itemCountIdList.Add(itemCountId);
                }
                view.ReceiveReward();
            }
        }

        if(itemCountIdList.Count == 0) {
            Debug.Log("[ReceivePlayReward] There are no reward items.");
            return;
        }

        STModelManager<STItemManager>.instance.AddItemByItemCountIdList(itemCountIdList, true);
    }

    void SendReceivePlayRewardRequestError(HTTPRequest request, HTTPResponse response) {
        // Clearing the flag lets the player tap again.
        _startConnecting = false;
    }

    #endregion
}
