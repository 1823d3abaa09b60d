/*
 * Shows progress toward the next event-point reward. Setup sorts the rewards by required points
 * and takes the first one the current points have not reached. It then either switches on the
 * completed container, or fills the not-completed container with the remaining points and that
 * reward's first item. The item's name and count come from the item masters, chosen by item kind.
 */
using UnityEngine;
using System.Collections.Generic;
using CLViews;

public class STNextEventRewardView : MonoBehaviour {
    [SerializeField] private CLTextView _requiredPointLabel;
    [SerializeField] private STAssetBundleImageView _eventPointImage;
    [SerializeField] private GameObject _notCompletedContainer;
    [SerializeField] private GameObject _completedContainer;

    [SerializeField] private STItemView _rewardItemView;
    [SerializeField] private CLTextView _nameAndCountLabel;

	public void Setup(STAssetBundleImageModel imageModel, int currentPoint, List<STEventPointReward> rewardList) {
        //Setup event point image
        if (_eventPointImage != null) {
            _eventPointImage.Setup(imageModel);
        }

        //Sort list by asc
        rewardList.Sort(delegate (STEventPointReward a, STEventPointReward b) {
            // The sort happens in place, so the caller's list is reordered too; ascending order
            // makes the first unreached entry the nearest one.
            return a.requiredPoint - b.requiredPoint;
        });

        //Next reward finder
        bool allRewardsEarned = true;
        STEventPointReward nextReward = null;
        int nextRewardPoint = -1;
        // Example: rewards at 100, 300 and 500 with 250 points skip 100, stop at 300 and give 50
        // remaining. With 500 points or an empty list, no entry is left and allRewardsEarned stays
        // true.
        foreach (STEventPointReward reward in rewardList) {
            if (reward.requiredPoint <= currentPoint) {
                continue;
            }

            allRewardsEarned = false;
            nextReward = reward;
            nextRewardPoint = reward.requiredPoint - currentPoint;
            break;
        }

        //Show completed or not completed container
        if (allRewardsEarned) {
            _completedContainer.SetActive(true);
        } else {
            _notCompletedContainer.SetActive(true);

            //Setup the next reward data
            SetupNotCompletedContainer(nextReward, nextRewardPoint);
        }
	}

    private void SetupNotCompletedContainer(STEventPointReward reward, int point) {
        // A reward with no items returns before any label or item view is set.
        if (reward.rewardItemList.Count <= 0) {
            return;
        }

        if (_requiredPointLabel != null) {
            _requiredPointLabel.SetText(point.ToString());
        }

        // Only the first item of the reward is shown.
        STItemKind kind = reward.rewardItemList[0].itemKind;
        int id = reward.rewardItemList[0].itemId;

        if (_rewardItemView != null) {
            _rewardItemView.Setup(kind, id);
        }

        if (_nameAndCountLabel != null) {
            string text = this.GetRewardNameAndCount(kind, id);
            Debug.Log("check GetRewardNameAndCount: " + text);
            _nameAndCountLabel.SetText(text);
        }
    }

    private string GetRewardNameAndCount(STItemKind itemKind, int itemId) {
        // The localized template gets the count as its first format argument and the item name as
        // its second.
        string localizeTemplate = "LOCALIZATION_ITEM_COUNT_TYPE_A";    
        localizeTemplate = CLLanguageManager.Instance.GetLocalizedText(localizeTemplate);
        string text = string.Empty;

        switch (itemKind) {
        case STItemKind.ICONS:
            STIcon iconData = STModelManager<STIconMaster>.instance.FindIconById(itemId);
            // Icons, honorary titles and skins always use a count of 1.
            text = string.Format(localizeTemplate, "1", iconData.name);
            break;

        case STItemKind.HONORARY_TITLES:
            STHonorary honoData = STModelManager<STHonoraryMaster>.instance.FindHonoraryById(itemId);
            text = string.Format(localizeTemplate, "1", honoData.name);
            break;

        case STItemKind.CONSUMPTION_ITEMS:
            // For consumption items the reward id names a count record: its itemId gives the item
            // whose name is shown, and its itemCount gives the number.
            STConsumptionItemCount itemCount = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById(itemId);
            STItem itemData = STModelManager<STItemMaster>.instance.FindItemById(itemCount.itemId);
            text = string.Format(localizeTemplate, itemCount.itemCount.ToString(), itemData.name);
            break;

        case STItemKind.SKIN:
            STCharacterSkin skinData = STModelManager<STSkinMaster>.instance.FindCharacterSkinById(itemId);
            text = string.Format(localizeTemplate, "1", skinData.name);
            break;

        // Equipment, super and event-point rewards return an empty string.
        case STItemKind.EQUIPMENTS:
            break;

        case STItemKind.SUPER:
            break;

        case STItemKind.EVENT_POINT:
            break;
        }

        return text;
    }
}
