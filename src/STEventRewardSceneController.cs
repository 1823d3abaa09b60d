/*
 * Fills the event reward screen for the event chosen in the event scene. Point rewards are listed
 * by ascending required points and ranking rewards by ascending maxRank. Each row is created from
 * its prefab and set up through its cell view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CLViews;

public class STEventRewardSceneController : STSceneController<STEventRewardSceneController>
{
    [SerializeField]
    GameObject _pointRewardViewPrefab;

    [SerializeField]
    GameObject _rankingRewardViewPrefab;

    [SerializeField]
    CLVerticalListView _pointLayout;

    [SerializeField]
    CLVerticalListView _rankingLayout;

    public override void Awake()
    {
        if(this != SingletonMonoBehaviour<STEventRewardSceneController>.Instance)
        {
            Destroy(this);
            return;
        }

        base.Awake();
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STEVENT_REWARD_SCENE;
    }

    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
    }
    void Start ()
    {
        Setup();
    }

    public void Setup()
    {
        // Reads the id from the STEventSceneController singleton. Point cells also receive it so
        // they can look up the player's points.
        int eventId = SingletonMonoBehaviour<STEventSceneController>.instance.eventId;
        STPointEvent eventModel = STModelManager<STEventMaster>.instance.FindPointEventById(eventId);

        List<STEventPointReward> pointRewardList = eventModel.pointRewardList;
        // Sorts the event model's own lists in place, so the loops below and any later reader see
        // the sorted order. Points 300, 100, 200 become 100, 200, 300.
        pointRewardList.Sort((a, b) => {return (a.requiredPoint - b.requiredPoint);});

        List<STEventRankingReward> rankingRewardList = eventModel.rankingRewardList;
        // Ranking rewards are ordered by their upper bound, so ranges 4-10 and 1-1 become 1-1 then
        // 4-10.
        rankingRewardList.Sort((a, b) =>{return (a.maxRank - b.maxRank);});

        foreach(STEventPointReward pointReward in eventModel.pointRewardList)
        {
            _pointLayout.AddChild(InstantiatePointRewardView(pointReward, eventId), false);
        }

        foreach(STEventRankingReward rankingReward in eventModel.rankingRewardList)
        {
            _rankingLayout.AddChild(InstantiateRankingRewardView(rankingReward), false);
        }
    }

    /// <summary>
    /// The prefab root must carry STEventPointRewardCellItemView, and the ranking prefab likewise
    /// needs STEventRankingRewardCellItemView.
    /// </summary>
    GameObject InstantiatePointRewardView(STEventPointReward reward, int eventId)
    {
        GameObject rewardView = Instantiate(_pointRewardViewPrefab);

        rewardView.GetComponent<STEventPointRewardCellItemView>().Setup(reward, eventId);

        return rewardView;
    }

    GameObject InstantiateRankingRewardView(STEventRankingReward reward)
    {
        GameObject rewardView = Instantiate(_rankingRewardViewPrefab);

        rewardView.GetComponent<STEventRankingRewardCellItemView>().Setup(reward);

        return rewardView;
    }
}
