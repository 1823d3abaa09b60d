/*
 * Builds reward rows for the event reward screen. STEventPointRewardCellItemView shows a point
 * threshold, the first reward item's name and count, and one icon marked complete once the
 * player's points reach the threshold. STEventRewardCellItemView shows an icon and a name line for
 * every item in a reward. STEventRankingRewardCellItemView extends it with a single rank or a rank
 * range, using medal objects for ranks 1 to 3. Both name lookups map an item kind and id through
 * the matching master to a localized count-and-name string.
 */
using UnityEngine;
using CLViews;

public class STEventPointRewardCellItemView : MonoBehaviour
{
    [SerializeField]
    CLTextView _pointLabel;

    [SerializeField]
    CLTextView _nameAndCountLabel;

    [SerializeField]
    STRewardIconView _rewardItemIcon;

    STEventPointReward _rewardModel;

    public void Setup(STEventPointReward model, int eventId)
    {
        _rewardModel = model;

        // An empty reward list leaves every label and icon in its prefab state. Otherwise only
        // item 0 is shown.
        if(_rewardModel.rewardItemList.Count <= 0) return;

        STItemKind itemKind = _rewardModel.rewardItemList[0].itemKind;
        int itemId          = _rewardModel.rewardItemList[0].itemId;

        if(_pointLabel != null)
        {
            // For example, requiredPoint 500 shows "500 P".
            _pointLabel.SetText(model.requiredPoint.ToString() + " P");
        }

        if(_nameAndCountLabel != null)
        {
            _nameAndCountLabel.SetText(GetRewardNameAndCount(itemKind, itemId));
        }
        // The reward is complete when requiredPoint <= currentUserPoint. With 500 required, 500
        // points marks it done and 499 does not; if the event is not found, it stays incomplete.
        STPointEvent eventModel = STModelManager<STEventMaster>.instance.FindPointEventById(eventId);
        bool isComplete = false;
        if(eventModel != null)
        {
            if(model.requiredPoint <= eventModel.currentUserPoint)
            {
                isComplete = true;
            }
        }

        if(_rewardItemIcon != null)
        {
            _rewardItemIcon.Setup(itemKind, itemId, isComplete);
        }
    }

    /// <summary>
    /// The localized format gets the count as argument 0 and the name as argument 1. Icons, titles
    /// and skins always count 1. A consumption id names a count record whose itemId gives the item,
    /// so a record with itemCount 3 passes "3". Equipment, super and event-point kinds return an
    /// empty string.
    /// </summary>
    string GetRewardNameAndCount(STItemKind itemKind, int itemId)
    {
        string format = "LOCALIZATION_ITEM_COUNT_TYPE_A";
        format = CLLanguageManager.Instance.GetLocalizedText(format);
        string text = string.Empty;

        switch(itemKind)
        {
            case STItemKind.ICONS:
                {
                    STIcon iconModel = STModelManager<STIconMaster>.instance.FindIconById(itemId);
                    text = string.Format(format, 1.ToString(), iconModel.name);
                } break;
            case STItemKind.HONORARY_TITLES:
                {
                    STHonorary honoraryModel = STModelManager<STHonoraryMaster>.instance.FindHonoraryById(itemId);
                    text = string.Format(format, 1.ToString(), honoraryModel.name);
                } break;
            case STItemKind.CONSUMPTION_ITEMS:
                {
                    STConsumptionItemCount consumptionItemCountModel
                        = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById(itemId);
                    STItem consumptionItemModel
                        = STModelManager<STItemMaster>.instance.FindItemById(consumptionItemCountModel.itemId);
                    text = string.Format(format, consumptionItemCountModel.itemCount.ToString(), consumptionItemModel.name);
                } break;
            case STItemKind.SKIN:
                {
                    STCharacterSkin characterSkinbModel = STModelManager<STSkinMaster>.instance.FindCharacterSkinById(itemId);
                    text = string.Format(format, 1.ToString(), characterSkinbModel.name);
                } break;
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

/// <summary>
/// Adds the rank display on top of the icons and name lines built by base.Setup.
/// </summary>
public class STEventRankingRewardCellItemView : STEventRewardCellItemView
{
    [SerializeField]
    GameObject _labelParent;

    [SerializeField]
    CLTextView _minRankLabel;

    [SerializeField]
    CLTextView _maxRankLabel;

    [SerializeField]
    CLTextView _onlyRankLabel;

    [SerializeField]
    GameObject _first;
    [SerializeField]
    GameObject _second;
    [SerializeField]
    GameObject _third;

    public void Setup(STEventRankingReward model)
    {
        base.Setup(model);

        // Equal bounds mean a single rank. The range labels' parent is hidden, ranks 1 to 3 switch
        // on a medal and hide the rank text, and higher ranks read like "7th".
        if(model.minRank == model.maxRank)
        {
                if(_labelParent != null)
                {
                    _labelParent.SetActive(false);
                }
            if(model.minRank == 1)
            {
                _first.SetActive(true);
                _onlyRankLabel.gameObject.SetActive(false);
            }
            else if(model.minRank == 2)
            {
                _second.SetActive(true);
                _onlyRankLabel.gameObject.SetActive(false);
            }
            else if(model.minRank == 3)
            {
                _third.SetActive(true);
                _onlyRankLabel.gameObject.SetActive(false);
            }
            else
            {
                _onlyRankLabel.SetText(model.maxRank.ToString() + "th");
            }
        }
        else
        {
            // A range such as minRank 4 to maxRank 10 hides the single-rank label and shows "4th"
            // and "10th". Both range labels must be assigned for either to be written.
            if(_onlyRankLabel != null)
            {
                _onlyRankLabel.gameObject.SetActive(false);
            }
            if(_minRankLabel != null && _maxRankLabel != null)
            {
                _minRankLabel.SetText(model.minRank.ToString() + "th");
                _maxRankLabel.SetText(model.maxRank.ToString() + "th");
            }
        }
    }
}

/// <summary>
/// Shows every item of a reward: one icon per item, never marked complete, plus one name line per
/// item.
/// </summary>
public class STEventRewardCellItemView : MonoBehaviour
{
    [SerializeField]
    GameObject _rewardItemIconPrefab;

    [SerializeField]
    CLHorizontalListView _rewardListView;

    [SerializeField]
    CLTextView _nameAndCountLabel;

    STBaseEventReward _eventRewardModel;

    public void Setup(STBaseEventReward rewardModel)
    {
        _eventRewardModel = rewardModel;

        // With no items nothing is instantiated, and the name label keeps its prefab text.
        if(_eventRewardModel.rewardItemList.Count <= 0) return;

        string nameAndCountText = string.Empty;
        for(int i = 0; i < _eventRewardModel.rewardItemList.Count; i++)
        {
            GameObject iconObj = Instantiate(_rewardItemIconPrefab);
            iconObj.GetComponent<STRewardIconView>().Setup(_eventRewardModel.rewardItemList[i].itemKind,
                                                           _eventRewardModel.rewardItemList[i].itemId,
                                                           false);
            _rewardListView.AddChild(iconObj, false);
            // A newline goes only between items, so two items give "A\nB" with no trailing break.
            if(i > 0) nameAndCountText += "\n";
            nameAndCountText += GetRewardNameAndCount(_eventRewardModel.rewardItemList[i].itemKind,
                                                    _eventRewardModel.rewardItemList[i].itemId);
        }

        if(_nameAndCountLabel != null)
        {
            _nameAndCountLabel.SetText(nameAndCountText);
        }
    }

    /// <summary>
    /// Uses the same kind-to-master mapping as the point cell. Icons, titles and skins count 1,
    /// consumption items use the record's itemCount, and every other kind gives an empty string.
    /// </summary>
    string GetRewardNameAndCount(STItemKind itemKind, int itemId)
    {
        string format = "LOCALIZATION_ITEM_COUNT_TYPE_A";
        format = CLLanguageManager.Instance.GetLocalizedText(format);
        string text = string.Empty;

        switch(itemKind)
        {
            case STItemKind.ICONS:
                {
                    STIcon iconModel = STModelManager<STIconMaster>.instance.FindIconById(itemId);
                    text = string.Format(format, 1.ToString(), iconModel.name);
                } break;
            case STItemKind.HONORARY_TITLES:
                {
                    STHonorary honoraryModel = STModelManager<STHonoraryMaster>.instance.FindHonoraryById(itemId);
                    text = string.Format(format, 1.ToString(), honoraryModel.name);
                } break;
            case STItemKind.CONSUMPTION_ITEMS:
                {
                    STConsumptionItemCount consumptionItemCountModel
                        = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById(itemId);
                    STItem consumptionItemModel
                        = STModelManager<STItemMaster>.instance.FindItemById(consumptionItemCountModel.itemId);
                    text = string.Format(format, consumptionItemCountModel.itemCount.ToString(), consumptionItemModel.name);
                } break;
            case STItemKind.SKIN:
                {
                    STCharacterSkin characterSkinbModel = STModelManager<STSkinMaster>.instance.FindCharacterSkinById(itemId);
                    text = string.Format(format, 1.ToString(), characterSkinbModel.name);
                } break;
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
