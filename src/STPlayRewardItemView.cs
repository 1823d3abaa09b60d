/*
 * One play reward entry. Setup resolves the master reward and its first item from the master
 * managers, then fills the base view and the required-play-count label. CheckCanReceive decides
 * whether the entry can be claimed now, and ReceiveReward marks it received and lowers the home
 * badges.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STPlayRewardItemView : STBaseRewardItemView {
    [SerializeField] private CLTextView _playCountLabel;

    private STUserPlayReward _userPlayReward;
    private STPlayReward _masterPlayReward;
    private bool _setupSuccess;

    public STUserPlayReward userPlayReward{
        get{
            return _userPlayReward;
        }
    }

    public STPlayReward masterPlayReward{
        get{
            return _masterPlayReward;
        }
    }

    void Start () {
    }

    public void Setup(STUserPlayReward data) {
        _userPlayReward = data;
        _masterPlayReward = STModelManager<STRewardMaster>.instance.FindPlayReward( data.playRewardId );
        if( _masterPlayReward != null ) {
            // Only the first item count id is shown, although the body grants all of them.
            STConsumptionItemCount itemCount = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById( _masterPlayReward.itemCountIdList[0] );
            STItem item = STModelManager<STItemMaster>.instance.FindItemById( itemCount.itemId );
            if( item == null ) {
                Debug.LogError("item data (id = " + itemCount.itemId + ") is Null !!! ( itemCountId = " + itemCount.id + ")");
                // A missing item or master record hides the view and leaves _setupSuccess false,
                // so CheckCanReceive reports the entry as not receivable.
                this.gameObject.SetActive(false);
                return;
            }
            base.Setup(item, itemCount.itemCount, _userPlayReward.isReceived, _userPlayReward.canReceive);
            _playCountLabel.SetText("LOCALIZATION_PLAY_COUNT", _masterPlayReward.count.ToString());
            _setupSuccess = true;
        } else {
            Debug.LogError("STPlayReward data (id = " + data.playRewardId + ") is Null !!!");
            this.gameObject.SetActive(false);
        }
    }

    public bool CheckCanReceive() {
        if( !_setupSuccess ) {
           Debug.LogError("This view is invalid !!"); 
           return false;
        }
        if( _userPlayReward.isReceived ) {
            return false;
        }
        // The reward is receivable once the player's daily play count reaches the master count;
        // for example, 5 plays meets a count of 5.
        if( STPlayer.instance.dailyPlayCount < _masterPlayReward.count ) {
            return false;
        }
        return true;
    }

    public void ReceiveReward() {
        Received(true);
        _userPlayReward.isReceived = true;
        // Through AddPlayRewardBadgeCount this also lowers the summary reward badge by one.
        SingletonMonoBehaviour<STHomeSceneManager>.Instance.badgeController.AddPlayRewardBadgeCount(-1);
    }
}
